namespace VelneZa.Info.Extension
{
    public class ExtensionInfo
    {
        public ExtensionInfo(VeltaBex.GUI.Extension.ExtensionInfo info)
        {
            ExtensionId = info.Id;
            Name = info.Name;
            ExtensionType = info.DisplayType;
            ExtensionConnectionType = info.ExtensionType.ToString();
            Status = info.Status;
            Description = info.Description;
        }

        public string ExtensionId { get; private set; }
        public string Name { get; private set; }
        public string ExtensionType { get; private set; }
        public string ExtensionConnectionType { get; private set; }
        public string Status { get; private set; }
        public string Description { get; private set; }
    }
}
