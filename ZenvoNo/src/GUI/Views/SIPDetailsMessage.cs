namespace ZenvoNo.GUI.Views {
    using System;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using EltaTor;
    using global::ZenvoNo.GUI.SIPExtension;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SIPDetailsMessage.cshtml")]
    public class SIPDetailsMessage : System.Web.Mvc.WebViewPage<global::ZenvoNo.GUI.SIPExtension.SIPDetailsMessageItem> {
        public SIPDetailsMessage() {
        }
        public override void Execute() {
            this.Layout = null;
            ActionLink actionLink = Model.DetailsLink;
            string contentID = ViewData["contentID"] as string;
            WriteLiteral("\r\n\r\nPlease configure your VoIP phone to use the following SIP account: SIP account" +
                    " details: ");
            
            #line 33 "..\..\GUI\Views\SIPDetailsMessage.cshtml"
            Write(Ajax.ActionLink(actionLink.Label, actionLink.Action, actionLink.Controller, new RouteValueDictionary(actionLink.RouteValues), new AjaxOptions {
                    HttpMethod = "GET",
                    UpdateTargetId = contentID,
                }, actionLink.HtmlAttributes));
            
            #line default
            #line hidden
        }
    }
}
