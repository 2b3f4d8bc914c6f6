/*
 * Holds the list of saved view configurations and writes it to a per-user XML file. The list field
 * is serialized as a ViewConfigurationObjects element with one ViewConfigurationObject element per
 * entry, and Serialise passes QuarkObject to the XmlSerializer as an extra known type. On success
 * Serialise returns true. If building the serializer, opening the file or writing throws an
 * exception, it reports a soft exception and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Xml.XPath;

namespace Alnevio.Platform.Core
    {
    public class ViewConfigurations
        {
        /// <summary>
        /// Renaming either XML name changes the file layout, so files written earlier would no
        /// longer map onto this list.
        /// </summary>
        [XmlArrayAttribute("ViewConfigurationObjects"), XmlArrayItem("ViewConfigurationObject")]
        public List<ViewConfigurationObject> viewConfigurationObjects = new List<ViewConfigurationObject>();

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region accessors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public static string ViewConfigurationSettingsFileName
            {
            // The path is combined again on each read, so it always follows the current value of
            // LocalUserDataFolder.
            get
                {
                // One settings file for each local user data folder.
                return (Path.Combine(CoreGlobalLibrary.LocalUserDataFolder, "ViewConfigurationSettings.xml"));
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region instance methodss
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public Boolean Serialise(FileMode fileMode = FileMode.Append)
            {
            // The StreamWriter is opened with append set to false, so each successful call
            // replaces the whole file with the current list.
            try
                {
                //serialization setup
                var x = new System.Xml.Serialization.XmlSerializer(this.GetType(), new Type[] { typeof(QuarkObject) });

                //open file stream
                using (var file = new System.IO.StreamWriter(ViewConfigurations.ViewConfigurationSettingsFileName, false, System.Text.Encoding.UTF8))
                    {
                    //serialize object to file
                    x.Serialize(file, this);
                    file.Close();
                    }
                // This is reached only after Serialize has finished and the writer has been
                // closed.
                return true;
                }

            catch (Exception e)
                {
                //raise exception
                ExceptionHandler.ReportSoftException(new ExceptionData()
                                                    {
                                                    exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_ATOMIC_OBJECT,
                                                    associatedException = e
                                                    });
                // Callers learn of a failure only through this false result, because the exception
                // itself goes to the handler.
                return false;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        }
    }
