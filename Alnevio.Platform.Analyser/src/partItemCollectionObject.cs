using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using Alnevio.Platform.Core;

namespace Alnevio.Platform.Analyser
{
    public class PartItemCollectionObject
    {
        [XmlArray("ComponentObjects"), XmlArrayItem("ComponentObject")]
        public List<PartItemObject> partItemObjects = new List<PartItemObject>();


        /// <summary>
        /// Append is the only mode that keeps existing content; any other mode, the default
        /// included, overwrites the file. In append mode a second document is written after the
        /// first, which LoadFromXML will not read back as one document. Failures are reported as
        /// soft exceptions, not thrown.
        /// </summary>
        public void Serialise(string fileName, FileMode fileMode = FileMode.Create)
        {
            try
            {
                XmlSerializer x = new XmlSerializer(this.GetType(), new Type[] { typeof(PartItemObject) });
                using (StreamWriter file = new StreamWriter(fileName, fileMode == FileMode.Append,
                                                     System.Text.Encoding.UTF8))
                {
                    x.Serialize(file, this);
                    file.Close();
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_ATOMIC_OBJECT, associatedException = e });
            }
        }


        /// <summary>
        /// Returns null when the file is missing or cannot be deserialised; in the second case a
        /// soft exception is also reported.
        /// </summary>
        public static PartItemCollectionObject LoadFromXML(string fileName)
        {
            PartItemCollectionObject result = null;

            try
            {
                if (File.Exists(fileName))
                {
                    XmlSerializer x = new XmlSerializer(typeof(PartItemCollectionObject));
                    using (FileStream fs = new FileStream(fileName, FileMode.Open,
                    FileAccess.Read, FileShare.Read))
                    {
                        result = (PartItemCollectionObject)x.Deserialize(fs);
                        fs.Close();
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_CREATING_PART_ITEM_COLLECTION_OBJECT_FROM_XML, associatedException = e });
            }
          
            return result;
        }


    }
}
