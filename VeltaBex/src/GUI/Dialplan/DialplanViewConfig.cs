/*
 * Holds the view folder for dial plan pages and the models behind the extension and outside line
 * pickers. ExtensionSelectionModel groups extensions into categorized ExtensionSelectionItem
 * lists, while OutsideLineSelectionModel carries a flat list of lines. Both models start with
 * empty lists rather than null, plus a default selection id.
 */
using VeltaBex.GUI.Extension;
using System.Collections.Generic;
using System.Web;

namespace VeltaBex.GUI.Dialplan
{
    public class DialplanViewConfig
    {
        /// <summary>
        /// This is an app-relative path in the ASP.NET "~/" form. Because it is a mutable static
        /// field, any change to it applies process-wide.
        /// </summary>
        public static string BaseDir = "~/GUI/Views/DialPlan/";
    }

    public class ExtensionSelectionModel
    {
        public List<ExtensionSelectionItem> Extensions { get; set; }
        public string SelectedExtension { get; set; }
        public string SelectedExtensionType { get; set; }
        public string SelectionID { get; set; }
        public string SelectionIDPrefix { get; set; }
        public string AdditionalParameter { get; set; }
        public string VoiceMailBehaviour { get; set; }
        public ExtensionSelectionModel()
        {
            Extensions = new List<ExtensionSelectionItem>();
            SelectedExtension = string.Empty;
            SelectionID = "extensionSelect";
            SelectionIDPrefix = string.Empty;
        }
    }

    public class ExtensionSelectionItem
    {
        public string Category { get; set; }
        public List<ExtensionInfo> Extensions { get; private set; }

        public ExtensionSelectionItem(string category)
        {
            Category = category;
            Extensions = new List<ExtensionInfo>();
        }
    }

    public class OutsideLineSelectionModel
    {
        public List<ExtensionInfo> OutsideLines { get; set; }
        public string SelectedLine { get; set; }
        public string SelectionID { get; set; }
        public OutsideLineSelectionModel()
        {
            OutsideLines = new List<ExtensionInfo>();
            SelectedLine = string.Empty;
            SelectionID = "outsideLineSelect";
        }
    }
}
