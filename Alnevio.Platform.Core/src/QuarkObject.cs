/*
 * Holds one attribute value of an AtomicObject as an original/current pair, plus lock copies that
 * keep the first non-null value written, and serializes the pair as XML attributes. Writes through
 * original and current update the lock fields, and a changed current calls the owner's
 * quarkAttributeUpdateHandler. Reads through original, current and the two immutable properties go
 * through TransferFunctionProcess, which can replace the stored value with one computed from the
 * owning AtomicObject. The XML properties and the __ accessors skip both the lock fields and the
 * transfer function and work on _original and _current directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using static Alnevio.Platform.Core.AlnevioUIElements;


namespace Alnevio.Platform.Core
    {
    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    [XmlType("QuarkObject")]
    public class QuarkObject
        {
        /// <summary>
        /// Computes a value from the owning object rather than from the stored one; the flag says
        /// whether the original or the current value is being read, and setting errorOccurred to
        /// true makes the caller fall back to the stored value.
        /// </summary>
        public delegate object CompositeTransferFunction     (AtomicObject associatedAtomicObject,
                                                              bool originalNotCurrent,
                                                              out bool errorOccurred);

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region loacl instance data
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        private object _originalLockAfterNotNullWrite;      // Only the first write that is not a null will set this value
        private object _currentLockAfterNotNullWrite;       // Only the first write that is not a null will set this value
        /// <summary>
        /// These two are what the XML properties read and write; the private lock fields have no
        /// public accessor, so XmlSerializer never writes them.
        /// </summary>
        private object _original;                           // core data
        private object _current;                            // core data

        //  these variables are not serialized
        [XmlIgnore]
        public int associatedFieldIndex;
        /// <summary>
        /// Passed to the transfer function and used for update dispatch; while it is null, reads
        /// return stored values unchanged and writes to current notify no one.
        /// </summary>
        [XmlIgnore]
        public AtomicObject associatedAtomicObject;
        [XmlIgnore]
        public CompositeTransferFunction compositeTransferFunction;
        [XmlIgnore]
        public E_UIType? controlType;
        [XmlIgnore]
        public string attributeName;
        [XmlIgnore]
        public string attributeFriendlyName;
        [XmlIgnore]
        public object associatedUIObject;

        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------


        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region constructors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public QuarkObject()
            {
            }
       
        /// <summary>
        /// String.Intern throws ArgumentNullException on a null argument, so both names must be
        /// non-null here; interning lets equal names share one string instance.
        /// </summary>
        public QuarkObject(AtomicObject initAssociatedAtomicObject,
                           int initAssociatedFieldIndex,
                           E_UIType? initControlType,
                           string initFieldName,
                           string initFieldFriendlyName,
                           CompositeTransferFunction initCompositeTransferFunction = null)
            {
            associatedAtomicObject = initAssociatedAtomicObject;
            associatedFieldIndex = initAssociatedFieldIndex;
            controlType = initControlType;
            attributeName = String.Intern(initFieldName);
            attributeFriendlyName = String.Intern(initFieldFriendlyName);
            compositeTransferFunction = initCompositeTransferFunction;
            }
        #endregion

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region accessors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        [XmlIgnore]
        public object immutableOriginal
            {
            get
                {
                // If a transfer function is set and succeeds, its result replaces the lock value,
                // so this returns the same as original; the first non-null original comes back
                // only when there is no function or the function fails.
                return TransferFunctionProcess(_originalLockAfterNotNullWrite, true);
                }
            }

        [XmlIgnore]
        public object immutableCurrent
            {
            get
                {
                return TransferFunctionProcess(_currentLockAfterNotNullWrite, false);
                }
            }

        [XmlIgnore]
        public Boolean IsVirgin
            {
            get
                {
                // Stays true until a non-null value has passed through the original or current
                // setter; the XML setters never touch the lock fields, so a deserialized object
                // that holds data still reports true.
                return ((_originalLockAfterNotNullWrite == null)
                        &&
                        (_currentLockAfterNotNullWrite == null)
                       );
                }
            }
            
        [XmlIgnore]
        public object __original
            {
            get
                {
                // Raw stored value, with no transfer function applied.
                return _original;
                }
            }

        [XmlIgnore]
        public object original
            {
            get
                {
                return TransferFunctionProcess(_original, true);
                }

            set
                {
                // the first write not equal to null will set the virgin immutable lock value
                if (_originalLockAfterNotNullWrite == null)
                    {
                    // Runs on every write while the lock is still null, so null writes keep it
                    // null and the first non-null value sticks: writes of null, 7 and 9 leave the
                    // lock at 7.
                    _originalLockAfterNotNullWrite = value;
                    }

                // The comparison on object is by reference, so a newly boxed 5 replacing a boxed 5
                // still counts as different.
                if (_original != value)
                    {
                    _original = value;
                    }
                }
            }

        [XmlIgnore]
        public object __current
            {
            get
                {
                return _current;
                }
            }

        [XmlIgnore]
        public object current
            {
            get
                {
                return TransferFunctionProcess(_current, false);
                }

            set
                {
                // the first write not equal to null will set the virgin immutable lock value
                if (_currentLockAfterNotNullWrite == null)
                    {
                    // Same lock rule as in the original setter.
                    _currentLockAfterNotNullWrite = value;
                    }

                // Again by reference: writing the same string instance raises nothing, while a
                // freshly boxed equal value calls the handler.
                if (_current != value)
                    {
                    _current = value;
                    // Called after the store, so the handler sees the new value when it reads this
                    // object.
                    AttributeUpdateDipatcher();
                    }
                }
            }
        #endregion

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region protected functions
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        void AttributeUpdateDipatcher()
            {
            // Both the owner and its handler are checked, so a detached value, or an owner without
            // a handler, takes writes silently.
            if (   (associatedAtomicObject != null)
                && (associatedAtomicObject.quarkAttributeUpdateHandler != null)
               )
                {
                associatedAtomicObject.quarkAttributeUpdateHandler(this);
                }
            }

        /// <summary>
        /// prior to delivery the data is transfer fuction to supply some external JIT transform
        /// to the data be it an pull side effect of state push side effect changes
        /// fall through is the original data is delivered unaltered if compositeTransferFunction is null
        /// </summary>
        /// <param name="sourceObject">original or current data nominated by originalNotCurrent</param>
        /// <param name="originalNotCurrent">True selects original otherwise current</param>
        /// <returns></returns>
        object TransferFunctionProcess(object sourceObject,
                                       bool originalNotCurrent)
            {
            // The function reads from associatedAtomicObject, not from sourceObject, so both
            // conditions must hold; otherwise the stored value passes through unchanged.
            if (   (compositeTransferFunction != null)
                && (associatedAtomicObject != null)
               )
                {
                bool errorOccurred;
                // originalNotCurrent is the only hint the function gets about which of the two
                // values is being read.
                object transformedObject = compositeTransferFunction(associatedAtomicObject, originalNotCurrent, out errorOccurred);

                if (!errorOccurred)
                    { // as long as it did not fail return the transferred data
                    return transformedObject;
                    }
                }

            return sourceObject;  // pass through
            }

        #endregion

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region public accessors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        [XmlAttribute("FieldName")]
        public string AttributeName
            {
            get
                {
                return attributeName.ToStringEx();
                }

            set
                {
                attributeName = value;
                }
            }

        [XmlAttribute("FieldFriendlyName")]
        public string AttributeFriendlyName
            {
            get
                {
                return attributeFriendlyName.ToStringEx();
                }

            set
                {
                attributeFriendlyName = value;
                }
            }

        [XmlAttribute("Original")]
        public string OriginalValue
            {
            get
                {
                if (_original != null)
                    {
                    // A generic collection such as List<int>, or a byte array, yields null here,
                    // so XmlSerializer leaves out the Original attribute; byte arrays go out
                    // through OriginalBinaryValue instead, while generic collections get neither
                    // attribute.
                    if (   (_original.GetType().IsGenericType
                            &&
                            (_original is System.Collections.IEnumerable)
                           )
                        ||
                        (_original.GetType() == typeof(byte[]))
                       )
                        { // bypas these data types in favor for there binary encoded versions
                        return null;
                        }
                    }

                if (_original != null)
                    {
                    return _original.ToStringEx();
                    }

                return null;
                }

            set
                {
                // Deserialization writes here: the value is stored as a string whatever its type
                // was, without setting the lock field or calling the update handler.
                _original = value;
                }
            }

        [XmlAttribute("Current")]
        public string CurrentValue
            {
            get
                {
                if (_current != null)
                    {
                    if (   (_current.GetType().IsGenericType
                            &&
                            (_current is System.Collections.IEnumerable)
                           )
                        ||
                        (_current.GetType() == typeof(byte[]))
                       )
                        { // bypas these data types in favor for there binary encoded versions
                        return null;
                        }
                    }

                if (_current != null)
                    {
                    return _current.ToStringEx();
                    }

                return null;
                }

            set
                {
                // Same as OriginalValue: a raw string store with no lock update and no handler
                // call.
                _current = value;
                }
            }

        [XmlAttribute("OriginalBinary")]
        public Byte[] OriginalBinaryValue
            {
            get
                {
                // Only a value whose runtime type is exactly byte[] is returned; any other type
                // gives null, so the attribute is omitted.
                if (   (_original != null)
                    && (_original.GetType() == typeof(Byte[]))
                   )
                    {
                    return (byte[])_original;
                    }

                return null;
                }

            set
                {
                _original = value;
                }
            }

        [XmlAttribute("CurrentBinary")]
        public Byte[] CurrentBinaryValue
            {
            get
                {
                if (   (_current != null)
                    && (_current.GetType() == typeof(Byte[]))
                   )
                    {
                    return (byte[])_current;
                    }

                return null;
                }

            set
                {
                _current = value;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region public methods
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public void Update(object newValue)
            {
            // original is written first, so when the current setter calls the owner's handler,
            // original already holds the new value; after both writes the two fields refer to the
            // same object, so HasChanges reports false unless a transfer function makes them
            // differ.
            this.original     = newValue;
            this.current      = newValue;
            }

        public Boolean HasChanges()
            {
            // A value comparison on the transformed values: two separately boxed equal values
            // count as unchanged.
            if (!Equals(this.original, this.current))
                {
                return true;
                }

            return false;
            }

        public string GetDisplayValue(DataSourceRendition dataSourceRendition,
                                      string decimalNumberFormatter = null)
            {
            string s;

            // Each use of current below goes through the getter again, so a transfer function runs
            // once per read.
            s = current.ToStringEx();
            // Only a value whose runtime type is exactly decimal gets the format string; an
            // invalid format throws FormatException, which the empty catch swallows, keeping the
            // ToStringEx text.
            if (   (decimalNumberFormatter != null)
                && (current != null)
                && (current.GetType() == typeof(decimal))
               )
                {
                try
                    {
                    s = ((decimal)current).ToString(decimalNumberFormatter);
                    }
                catch
                    {
                    }
                }

            // Checked after the decimal step, so a nested AtomicObject shows its own summary
            // instead.
            if (   (current != null)
                && (current.GetType().IsTypeDerivedFromType(typeof(AtomicObject)))
               )
                { // render atomic object data as selected by the atomic object itself
                s = ((AtomicObject)current).SummaryInformation();
                }

            // enum type renditions
            string enumValue = dataSourceRendition.GetEnumValue(current);
            // Runs last, so any result other than String.Empty overrides both earlier renditions.
            if (enumValue != String.Empty)
                { // overrule if enum type
                s = enumValue;
                }


            return s;
            }
        #endregion
        }
    }
