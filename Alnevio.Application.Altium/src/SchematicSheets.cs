/*
 * Holds the grouped components of the current design and saves them to, or reads them from,
 * SchematicBOMDump.xml in the local user data folder. Serialise writes this instance, LoadFromXML
 * builds a new instance from the file, and GetAsText returns the file's raw text. Errors while
 * saving or loading are reported as soft exceptions instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text;

using Alnevio.Platform.Core;
using Alnevio.Platform.Analyser;

namespace Alnevio.Application.Altium
{
	public class SchematicSheets
	{
        #region Class Attributes
        /// <summary>
        /// The list is serialised as a ComponentObjects element with one ComponentObject child per
        /// entry, and it is public so XmlSerializer includes it.
        /// </summary>
        [XmlArray("ComponentObjects")]
        [XmlArrayItem("ComponentObject")]
        public List<GroupedComponentObject> componentObjects = new List<GroupedComponentObject>();

        #region Static Attributes
        /// <summary>
        /// The path is recomputed on each read, so it follows any change to
        /// CoreGlobalLibrary.LocalUserDataFolder.
        /// </summary>
        public static string SchematicBOMDumpFileName
        {
            get
            {
                return Path.Combine(CoreGlobalLibrary.LocalUserDataFolder, "SchematicBOMDump.xml");
            }
        }
        #endregion Static Attributes

        #endregion Class Attributes
        

        #region Serialisation - Deserialisation
        /// <summary>
        /// By default the file is overwritten, so LoadFromXML reads one document back. Append adds
        /// another root document after the existing one, which LoadFromXML can't read.
        /// </summary>
        public void Serialise(FileMode fileMode = FileMode.Create)
        {
            try
            {
                //     methods to load/save the current design's schematic BOM cache to the hard disk
                XmlSerializer serializer = new XmlSerializer(GetType(), new Type[] { typeof(GroupedComponentObject), 
                                                                                                typeof(ComponentObject), 
                                                                                                typeof(ParameterObject),
                                                                                                typeof(FootprintObject)});

                // Only FileMode.Append opens the writer in append mode; every other mode,
                // including Open or Truncate, overwrites the file.
                using (StreamWriter writer = new StreamWriter(SchematicBOMDumpFileName, fileMode == FileMode.Append ? true : false, Encoding.UTF8))
                {
                    serializer.Serialize(writer, this);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_SCHEMATIC_OBJECT, associatedException = ex });
            }
        }

        /// <summary>
        /// Returns null when the file does not exist or deserialisation fails, so callers must
        /// check for null.
        /// </summary>
        internal static SchematicSheets LoadFromXML()
        {
            SchematicSheets schematicSheets = null;
            try
            {
                if (File.Exists(SchematicBOMDumpFileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SchematicSheets));
                    using (FileStream fileStream = new FileStream(SchematicBOMDumpFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        schematicSheets = (SchematicSheets)serializer.Deserialize(fileStream);
                        fileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_SCHEMATIC_OBJECT_FROM_XML, associatedException = ex });
            }

            return schematicSheets;
        }

        /// <summary>
        /// Reads the file rather than this instance, so the text reflects the last Serialise and
        /// not unsaved changes; it is null when no file exists.
        /// </summary>
        internal string GetAsText()
        {
            string text =  null;
            if (File.Exists(SchematicBOMDumpFileName))
            {
                text = File.ReadAllText(SchematicBOMDumpFileName);
            }
            return text;
        }

        #endregion Serialisation - Deserialisation

    }
}
