/*
 * Renders, as a precompiled Razor page, the list item for SMS character replacing rules: two text
 * boxes and an Add button, a multi-select list filled from the model's current rules, and a Remove
 * selected button. The buttons only call the script functions AddCharReplaceRule and
 * RemoveCharReplaceRule by name, so adding and removing rules happens in the browser, and the
 * server writes nothing but the current list.
 */
using System.Web.Mvc;
using System.Web.WebPages;

namespace OzDatabasePlugin.GUI.Views
{
    [PageVirtualPath("~/GUI/Views/ViewSqlSmsCharacterReplacing.cshtml")]
    public class ViewSqlSmsCharacterReplacing : WebViewPage<dynamic>
    {
        public ViewSqlSmsCharacterReplacing()
        {
        }

        /// <summary>
        /// Model is dynamic, so Model.OriginalModel.CharReplaceRules is looked up only at runtime;
        /// a missing member fails while the page renders, not at build time.
        /// </summary>
        public override void Execute()
        {
            WriteLiteral("<li>\r\n    \r\n    <table style=\"margin-left: -5px;\">\r\n        <tr>\r\n            <td>\r\n                 <label>Replace character or string:</label>\r\n            </td>\r\n            <td style=\"width: 157px\">\r\n                <input type=\"text\" id=\"CharRepFrom\" name=\"CharRepFrom\" style=\"width: 45px;\" />\r\n                <label style=\"min-width: 20px; padding: 0px 5px 0px 5px;  text-align: right;\">with:</label>\r\n                <input type=\"text\" id=\"CharRepTo\" name=\"CharRepTo\" style=\"width: 45px; \" /></td>\r\n            <td>\r\n                <input onclick=\"AddCharReplaceRule()\" id=\"btnAddRepRule\" name=\"btnAddRepRule\" value=\"Add\" tabindex=\"54\" type=\"button\" style=\"padding: 3px;\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                 \r\n            </td>\r\n            <td style=\"width: 157px; \">\r\n                <select multiple=\"multiple\" id=\"CharReplaceRules\" name=\"CharReplaceRules\" data-val=\"true\" tabindex=\"55\" style=\"width: 135px; overflow: auto\" size=\"3\" class=\"valid\">\r\n");

            // One option for each character replacing rule
            foreach (var rule in Model.OriginalModel.CharReplaceRules)
            {
                WriteLiteral("                        <option value=\"");
                // Each rule is written twice, once as the option value and once as its visible
                // text; Write HTML-encodes it, so a rule containing quotes or angle brackets stays
                // inside the attribute.
                Write(rule);
                WriteLiteral("\">");
                Write(rule);
                WriteLiteral("</option>\r\n");
            }

            WriteLiteral("                </select>\r\n            </td>\r\n            <td style=\"vertical-align: top\">\r\n                <input onclick=\"RemoveCharReplaceRule()\" id=\"btnAddRepRule\" name=\"btnAddRepRule\" style=\"float:left; padding: 3px; vertical-align: top\" value=\"Remove selected\" tabindex=\"54\" type=\"button\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n\r\n\r\n    ");
            WriteLiteral("\r\n</li>\r\n");
        }
    }
}
