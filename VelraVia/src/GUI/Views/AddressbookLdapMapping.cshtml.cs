#pragma warning disable 1591

namespace VelraVia.GUI.Views
{
    #line hidden
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AddressbookLdapMapping.cshtml")]
    public abstract partial class AddressbookLdapMapping : System.Web.Mvc.WebViewPage<dynamic>
    {
    }
}
#pragma warning restore 1591
