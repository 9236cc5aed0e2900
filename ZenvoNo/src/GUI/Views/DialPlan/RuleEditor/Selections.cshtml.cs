namespace ZenvoNo.GUI.Views.DialPlan.RuleEditor
{
    using System.Linq;
    using VeltaBex.GUI.Dialplan;

    // The rule editor's selection lists in their plainest form; the names match what SaveRule binds.

    /// <summary>An extension list grouped by category: posts {prefix}SelectedExtension and {prefix}SelectedExtensionType.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/ExtensionSelection.cshtml")]
    public class ExtensionSelection : System.Web.Mvc.WebViewPage<ExtensionSelectionModel>
    {
        public override void Execute()
        {
            var all = Model.Extensions.SelectMany(c => c.Extensions).ToList();
            WriteLiteral("<select name=\"" + Model.SelectionIDPrefix + "SelectedExtensionType\">");
            foreach (var type in all.Select(e => e.Type).Distinct())
                WriteLiteral("<option" + (type == Model.SelectedExtensionType ? " selected" : "") + ">" + Html.Encode(type) + "</option>");
            WriteLiteral("</select> <select name=\"" + Model.SelectionIDPrefix + "SelectedExtension\">");
            foreach (var category in Model.Extensions)
            {
                WriteLiteral("<optgroup label=\"" + Html.Encode(category.Category) + "\">");
                foreach (var e in category.Extensions)
                    WriteLiteral("<option value=\"" + Html.Encode(e.Id) + "\"" + (e.Id == Model.SelectedExtension ? " selected" : "") + ">" + Html.Encode(e.Id) + "</option>");
                WriteLiteral("</optgroup>");
            }
            WriteLiteral("</select>");
        }
    }

    /// <summary>A voice mail list: posts Destination_SpecificVoiceMail and the voice mail parameters.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/VoiceMailSelection.cshtml")]
    public class VoiceMailSelection : System.Web.Mvc.WebViewPage<ExtensionSelectionModel>
    {
        public override void Execute()
        {
            WriteLiteral("<select name=\"" + Model.SelectionID + "\">");
            foreach (var e in Model.Extensions.SelectMany(c => c.Extensions).Where(e => e.Type == "Voicemail"))
                WriteLiteral("<option value=\"" + Html.Encode(e.Id) + "\"" + (e.Id == Model.SelectedExtension ? " selected" : "") + ">" + Html.Encode(e.Id) + "</option>");
            WriteLiteral("</select> <input type=\"text\" name=\"Destination_AdditionalParameter\" value=\"" + Html.Encode(Model.AdditionalParameter) + "\" />");
            WriteLiteral("<input type=\"hidden\" name=\"Destination_VoiceMailBehaviour\" value=\"" + Html.Encode(Model.VoiceMailBehaviour) + "\" />");
        }
    }

    /// <summary>An outside line list: posts the line id under SelectionID.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlan/RuleEditor/OutsideLineSelection.cshtml")]
    public class OutsideLineSelection : System.Web.Mvc.WebViewPage<OutsideLineSelectionModel>
    {
        public override void Execute()
        {
            WriteLiteral("<select name=\"" + Model.SelectionID + "\">");
            foreach (var line in Model.OutsideLines)
                WriteLiteral("<option value=\"" + Html.Encode(line.Id) + "\"" + (line.Id == Model.SelectedLine ? " selected" : "") + ">" + Html.Encode(line.Id) + "</option>");
            WriteLiteral("</select>");
        }
    }
}
