/*
 * Holds the list of saved filters that FilterConfigurator keeps, and writes it as UTF-8 XML to
 * FilterConfigurationSettings.xml in the local user data folder; LoadAllFilters reads that file
 * back into a new instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace Alnevio.Platform.Core
{
	public class FilterConfigurations
	{
        public static string FilterConfigurationSettingsFileName
        {
            get { return Path.Combine(CoreGlobalLibrary.LocalUserDataFolder, "FilterConfigurationSettings.xml"); }
        }

        /// <summary>
        /// The file is always written anew, whatever fileMode says.
        /// </summary>
        public Boolean Serialise(FileMode fileMode = FileMode.Append)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(GetType(), new[] { typeof(QuarkObject) });
                // append: false truncates or creates the file, which is why the fileMode argument
                // has no effect.
                using (StreamWriter streamWriter = new StreamWriter(FilterConfigurationSettingsFileName, false, Encoding.UTF8))
                {
                    xmlSerializer.Serialize(streamWriter, this);
                    streamWriter.Close();
                }
                return true;
            }
            catch (Exception exception)
            {
                // Failures are reported as soft exceptions, and the caller gets false.
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_ATOMIC_OBJECT,
                    associatedException = exception
                });
                return false;
            }
        }

		/// <summary>
		/// These attributes fix the XML element names of the list and its items, and a file written
		/// earlier must use the same names to be read back.
		/// </summary>
		[XmlArray("FilterConfigurationObjects")]
        [XmlArrayItem("FilterConfigurationObject")]
        public List<FilterConfigurationObject> filterConfigurationObjects = new List<FilterConfigurationObject>();
	}
}
