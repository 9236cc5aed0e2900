using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarmeNia
{
    /// <summary>
    /// pluginGUI.config: folders (relative to the config, "CURRENT" for its own) whose plugin
    /// files are allowed or denied; a file name "*" stands for every file.
    /// </summary>
    public class PluginLoaderConfig
    {
        public List<PluginDirectoryInfo> AllowedDirectories = new List<PluginDirectoryInfo>();

        public List<PluginDirectoryInfo> DeniedDirectories = new List<PluginDirectoryInfo>();
    }

    public class PluginDirectoryInfo
    {
        [XmlAttribute]
        public string DirectoryName = string.Empty;

        public List<PluginFileInfo> FileInfos = new List<PluginFileInfo>();
    }
}
