#pragma warning disable 1591

namespace BrireRex.GUI.Views
{
    #line 1 "..\..\GUI\Views\SMSSelect.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Views\SMSSelect.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\SMSSelect.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\GUI\Views\SMSSelect.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\SMSSelect.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\SMSSelect.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\SMSSelect.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    using BrireRex;
    
    #line 8 "..\..\GUI\Views\SMSSelect.cshtml"
    using BrireRex.GUI.ViewModels;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SMSSelect.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    public class SMSSelect : System.Web.Mvc.WebViewPage<BrireRex.GUI.ViewModels.SelectModel>
    {
        #line hidden
        public SMSSelect()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\GUI\Views\SMSSelect.cshtml"
  
    var items = new SelectListItem[]
        {
            new SelectListItem()
            {
                Text = "-- Select a folder --",
                Value = "none",
                Selected = true
            },
            new SelectListItem()
            {
                Text = "Inbox",
                Value = "inbox"
            },
            new SelectListItem()
            {
                Text = "Outbox",
                Value = "outbox"
            },
            new SelectListItem()
            {
                Text = "Sent",
                Value = "sentbox"
            },
            new SelectListItem()
            {
                Text = "Not sent",
                Value = "notsentbox"
            },
            new SelectListItem()
            {
                Text = "Deleted",
                Value = "deletedbox"
            }
        };

            
            #line default
            #line hidden

            
            #line 42 "..\..\GUI\Views\SMSSelect.cshtml"
Write(Html.DropDownList(Model.Name, items, new { id = Model.ID, style="vertical-align: middle;" }));

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
