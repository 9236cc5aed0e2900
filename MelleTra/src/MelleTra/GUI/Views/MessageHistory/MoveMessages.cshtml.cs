namespace MelleTra.GUI.Views.MessageHistory
{
    using System.Web.Mvc;

    /// <summary>
    /// The folder picker of "Move Selected" (InitMoveMessages), compiled from
    /// Apps/VoIP_PBX/AddIns/MelleTra/GUI/Views/MessageHistory/MoveMessages.cshtml: Inbox is offered
    /// on the extension's message history only. messageHistory.js shows it in a dialog.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/MessageHistory/MoveMessages.cshtml")]
    public class MoveMessages : System.Web.Mvc.WebViewPage<GarmeNia.Util.GenericEventArgs<bool>>
    {
        public override void Execute()
        {
            WriteLiteral("\r\n<div id=\"moveMessages-info\">\r\n    <p style=\"float: left\">Move selected messages to folder: </p>\r\n    <select id=\"moveMessages-folder\" style=\"margin: 10px; float: left\">\r\n");
            if (Model.Item)
            {
                WriteLiteral("            <option value=\"Inbox\">Inbox</option>\r\n");
            }
            WriteLiteral("        <option value=\"Outbox\">Outbox</option>\r\n        <option value=\"Sent\">Sent</option>\r\n        <option value=\"NotSent\">Not Sent</option>\r\n    </select>\r\n</div>\r\n");
        }
    }
}
