/*
 * Renders the script editor fragment. It writes a stylesheet link, the CodeMirror XML mode and
 * hint scripts, a description with two help links, and a hidden textarea that holds the current
 * script.
 */
using System.Web.Mvc;
using System.Web.WebPages;

namespace BeltaLix.GUI.Views.Gartator
{
    [PageVirtualPath("~/GUI/Views/Gartator/CodeMirror.cshtml")]
    public class CodeMirror : WebViewPage<object>
    {
        private const string ReferenceBookUrl = "http://www.pbx-docs.example/gartator-reference-book.html";
        private const string QuickStartUrl = "http://www.pbx-docs.example/quick-start-guide.html";

        public override void Execute()
        {
            WriteLiteral("<link rel=\"stylesheet\" href=\"/DllResources/BeltaLix/GUI/Content/Styles/ivrconfig.css\"/>\r\n\r\n");
            // These script paths are relative and resolve against the page URL. The stylesheet
            // above instead uses an absolute DllResources path.
            WriteLiteral("<script src=\"../../Scripts/codemirror/mode/xml.js\"></script>\r\n");
            WriteLiteral("<script src=\"../../Scripts/codemirror/addons/xml-hint.js\"></script>\r\n\r\n");
            WriteLiteral("<div class=\"gartatorTextArea\">\r\n    <p class=\"margined10\">\r\n        <label class=\"descriptionLabel\" style=\"float: none\">");
            WriteLiteral("This GartaTor script will be executed when this extension has an incoming call. You can use this GartaTor designer to create your custom GartaTor script. Press Ctrl+Space to display an interactive suggestion system for the GartaTor commands. Please visit the ");
            WriteLiteral("<a href=\"" + ReferenceBookUrl + "\" target=\"_blank\">GartaTor reference book</a> for additional information about the GartaTor commands or ");
            WriteLiteral("<a href=\"" + QuickStartUrl + "\" target=\"_blank\">try out our example solutions at the website</a>.</label>\r\n    </p>\r\n");
            // The field is hidden. Its name must stay IncomingGartaTor to match the config property
            // written into it below.
            WriteLiteral("    <textarea id=\"id_IncomingGartaTor\" name=\"IncomingGartaTor\" class=\"margined10 hidden\">");
            // Model is dynamic, so OriginalModel.IncomingGartaTor is bound at runtime and fails
            // with a binder exception if the model lacks it. Write HTML-encodes the value, so a
            // script "<Play/>" is emitted as "&lt;Play/&gt;" and the browser shows it as the
            // original text in the textarea.
            Write(((dynamic)Model).OriginalModel.IncomingGartaTor);
            WriteLiteral("</textarea>\r\n</div>\r\n");
        }
    }
}
