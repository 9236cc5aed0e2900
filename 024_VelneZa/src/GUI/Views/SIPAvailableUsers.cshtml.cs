namespace VelneZa.GUI.Views
{
    using System.Collections.Generic;
    using EltaTor.ConfigGenerator;

    /// <summary>
    /// The user list behind the "Find user" link (ShowAvailableUsers) of the
    /// webphone extension form; the "User" combo box (UserIDs) posts the extension's UserID.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SIPAvailableUsers.cshtml")]
    public class SIPAvailableUsers : System.Web.Mvc.WebViewPage<ConfigGeneratorModel>
    {
        public override void Execute()
        {
            var users = Model.property.GetValue(Model.OriginalModel, null) as Dictionary<string, string> ?? new Dictionary<string, string>();
            var userIdProperty = Model.OriginalModel.GetType().GetProperty("UserID");
            var userId = userIdProperty == null ? null : userIdProperty.GetValue(Model.OriginalModel, null) as string;
            WriteLiteral("<div id=\"availableUsers\" style=\"display:none\"><select><option value=\"\"></option>\r\n");
            foreach (var user in users)
            {
                WriteLiteral("<option value=\""); Write(user.Key); WriteLiteral(user.Key == userId ? "\" selected=\"selected\">" : "\">");
                Write(user.Value); WriteLiteral("</option>\r\n");
            }
            WriteLiteral("</select></div>\r\n<script>function ShowAvailableUsers() { document.getElementById('availableUsers').style.display = 'block'; return false; }</script>\r\n");
        }
    }
}
