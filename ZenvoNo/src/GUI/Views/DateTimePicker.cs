namespace ZenvoNo.GUI.Views
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
#line 1 "..\..\GUI\Views\DateTimePicker.cshtml"
    
#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DateTimePicker.cshtml")]
    public class DateTimePicker : System.Web.Mvc.WebViewPage<dynamic>
    {
        public DateTimePicker()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


WriteLiteral("<div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"id_ExpirationDate\"");

WriteLiteral(">Expiration date:</label>\r\n\t</div>\r\n\r\n\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"ExpirationDate\"");

WriteLiteral(" class=\"textInput hasDatepicker valid\"");

WriteLiteral(" id=\"id_ExpirationDate\"");

WriteLiteral(" data-val-date=\"The field Expiration date must be a date.\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral(" value=\"2013.07.26. 7:56:12\"");

WriteLiteral(" title=\""
);

WriteLiteral("\"");

WriteLiteral(">\r\n\r\n</div>\r\n");


WriteLiteral("<div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n\r\n");


        }
    }
}
