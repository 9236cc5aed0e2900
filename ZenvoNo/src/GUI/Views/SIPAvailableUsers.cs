namespace ZenvoNo.GUI.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SIPAvailableUsers.cshtml")]
    public class SIPAvailableUsers : System.Web.Mvc.WebViewPage<dynamic>    {
        public SIPAvailableUsers()
        {
        }
        public override void Execute()
        {


WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/acldetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"availableUsersDiv\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"availableUsersInternal\"");

WriteLiteral(" title=\"Available users\"");

WriteLiteral(" class=\"popupBody\"");

WriteLiteral(">\r\n        <p");

WriteLiteral(" style=\"width: 280px\"");

WriteLiteral(">The following users are available in the system:</p>\r\n        <p><label");

WriteLiteral(" for=\"filterStrAvailableUsers\"");

WriteLiteral(">Search:</label> <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"filterStrAvailableUsers\"");

WriteLiteral(" onkeyup=\"Search(\'availableUsersInternal\',\'filterStrAvailableUsers\');\"");

WriteLiteral(" onkeypress=\"Search(\'availableUsersInternal\',\'filterStrAvailableUsers\');\"");

WriteLiteral(" onclick=\"this.select();\"");

WriteLiteral("/></p>\r\n        <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(">\r\n            <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                <td>Username</td>\r\n                <td>Full Name</td>\r\n         " +
"       <td>Select</td>\r\n            </tr>\r\n");


 var count = 0; 


  
            foreach (dynamic item in (System.Collections.IEnumerable)Model.OriginalModel.AvailableUsers)
            {
                string cssclass = (count % 2 == 0) ? "class=even" : "class=odd";


WriteLiteral("                    <tr ");

                         Write(cssclass);

WriteLiteral(">\r\n                        <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" href=\"#\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1300), Tuple.Create("\"", 1375)
, Tuple.Create(Tuple.Create("", 1310), Tuple.Create("window.open(\'/UserDetails/DetailsInde" +
"x?id=", 1310), true)
, Tuple.Create(Tuple.Create("", 1354), Tuple.Create<System.Object, System.Int32>(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString((object)item.Key)))
, 1354), false)
, Tuple.Create(Tuple.Create("", 1363), Tuple.Create("\',\'_blank\');", 1363), true)
);

WriteLiteral(">");

                                             Write(item.Key);

WriteLiteral("</a>                                           \r\n                        </td>\r\n    " +
"                    <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">");

                               Write(item.Value);

WriteLiteral("</td>\r\n                        <td><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1568), Tuple.Create("\"", 1601)
, Tuple.Create(Tuple.Create("", 1578), Tuple.Create("selectUser(\'", 1578), true)
, Tuple.Create(Tuple.Create("", 1590), Tuple.Create<System.Object, System.Int32>(HttpUtility.JavaScriptStringEncode(Convert.ToString((object)item.Key))
, 1590), false)
, Tuple.Create(Tuple.Create("", 1599), Tuple.Create("\')", 1599), true)
);

WriteLiteral(">Select</a></td>\r\n                    </tr>\r\n");

 
                count += 1;
            }
         

WriteLiteral("\r\n        </table>\r\n        <br />\r\n        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" onclick=\"selectUser(\'\')\"");

WriteLiteral(">Select no user</a><br/>\r\n        <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" onclick=\"window.open(\'/UserDetails/Index\',\'_blank\');\"");

WriteLiteral(">Create a new user</a>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
