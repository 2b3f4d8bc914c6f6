/*
 * Carries one value through validation: the raw data, a converted castData, and flags for whether
 * the value passed validation and whether data was written.
 */
using System;
using System.Xml.Serialization;

namespace Alnevio.Platform.Core
    {
        public class ValidationObject
        {
        public ValidationObject()
            {
            this._data         = null;
            this._castData     = null;
            this.validated     = false;
            this.dataWritten   = false;
            }

        public ValidationObject(object localData,
                                Boolean localValidated,
                                Boolean localDataWritten)

            {
            // This constructor leaves _castData at its default of null.
            this._data         = localData;
            this.validated     = localValidated;
            this.dataWritten   = localDataWritten;
            }

        public object data
            {
            get
                {
                return this._data;
                }

            set
                {
                this._data   = value;
                // Any write through data, including null, sets dataWritten; writes to castData and
                // the three-argument constructor leave the flag as it was given.
                dataWritten  = true;
                }
            }
        public object castData
            {
            get
                {
                return this._castData;
                }

            set
                {
                this._castData   = value;
                }
            }

        object _data;
        object _castData;
        public Boolean validated;
        public Boolean dataWritten;
        }
    }
