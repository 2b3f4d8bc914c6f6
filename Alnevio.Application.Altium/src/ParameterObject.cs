/*
 * A name-value pair stored as the XML attributes ParameterName and ParameterValue. The empty
 * constructor lets XmlSerializer create instances. AspectColumn1 and AspectColumn2 are get-only,
 * so XmlSerializer skips them; they expose the name and the value as two columns.
 */
using System.Xml.Serialization;

namespace Alnevio.Application.Altium
{
    public class ParameterObject
    {
        public ParameterObject()
        {
        }
        public ParameterObject(string parameterName, string parameterValue) : this()
        {
            this.parameterName = parameterName;
            this.parameterValue = parameterValue;
        }
        private string parameterName;
        [XmlAttribute("ParameterValue")]
        public string ParameterValue
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }
        private string parameterValue;
        [XmlAttribute("ParameterName")]
        public string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value; }
        }
    
        public string AspectColumn1
        {
            get { return ParameterName; }
        }
        public string AspectColumn2
        {
            get { return ParameterValue; }
        }
    }
}
