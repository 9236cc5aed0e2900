/*
 * Holds one file name, which XmlSerializer writes as an attribute rather than a child element.
 */
using System.Xml.Serialization;
 
namespace GarmeNia
{
    public class PluginFileInfo
    {
        [XmlAttribute]
        public string FileName;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; FileName starts empty, not null.
        /// </summary>
        public PluginFileInfo()
        {
            FileName = string.Empty;
        }

        public PluginFileInfo(string fileName)
        {
            FileName = fileName;
        }
    }
}
