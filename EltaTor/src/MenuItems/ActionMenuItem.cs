namespace EltaTor.MenuItems
{
    /// <summary>
    /// Menu entry that opens a URL, placed under its parent and optionally next to a sibling.
    /// </summary>
    public class ActionMenuItem : IMenuItem
    {
        public string ParentID { get; set; }

        public string ID { get; set; }

        public string Header { get; set; }

        public string Url { get; set; }

        public string InsertRelativeToID { get; set; }

        public RelativeDirection RelativeDirection { get; set; }

        public bool IsSerparator { get; set; }

        public ActionMenuItem(string parentID, string id, string header, string url, RelativeDirection relativeDirection = RelativeDirection.After, string insertRelativeToID = null)
        {
            ParentID = parentID;
            ID = id;
            Header = header;
            Url = url;
            RelativeDirection = relativeDirection;
            InsertRelativeToID = insertRelativeToID;
        }
    }
}
