namespace OzDatabasePlugin.GUI.Views
{
    #line 2 "..\..\GUI\Views\DbConnectionView.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\DbConnectionView.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\DbConnectionView.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Dynamic;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\DbConnectionView.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\DbConnectionView.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 9 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 15 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 17 "..\..\GUI\Views\DbConnectionView.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DbConnectionView.cshtml")]
    public class DbConnectionView : System.Web.Mvc.WebViewPage<dynamic>
    {
        public DbConnectionView()
        {
        }
        public override void Execute()
        {
WriteLiteral("<li>\r\n    <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n            <label");

WriteLiteral(" for=\"id_ConfigMode\"");

WriteLiteral(">Configuration mode:</label>\r\n        </div>\r\n\r\n\r\n        <div");

WriteLiteral(" class=\"leftFloated\"");

WriteLiteral(" id=\"radioList_ConfigMode\"");

WriteLiteral(">\r\n\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                <p>\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" name=\"ConfigMode\"");

WriteLiteral(" value=\"Simple\"");

WriteLiteral(" id=\"_1_id_ConfigMode\"");

WriteLiteral(" onclick=\"EnableCurrentRadioEntity(\'ConfigMode\', undefined);\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(">\r\n\r\n                    <label");

WriteLiteral(" for=\"_1_id_ConfigMode\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Simple</label>\r\n\r\n\r\n\r\n                </p>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n                <p>\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"radio\"");

WriteLiteral(" name=\"ConfigMode\"");

WriteLiteral(" value=\"Advanced\"");

WriteLiteral(" id=\"_2_id_ConfigMode\"");

WriteLiteral(" onclick=\"EnableCurrentRadioEntity(\'ConfigMode\', undefined);\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(">\r\n\r\n                    <label");

WriteLiteral(" for=\"_2_id_ConfigMode\"");

WriteLiteral(" class=\"radioLabel\"");

WriteLiteral(">Advanced</label>\r\n\r\n\r\n\r\n                </p>\r\n            </div>\r\n        </div>\r\n\r\n        <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"In simple mode, database connection parameters should be provided to connect" +
" to a database easily. In advanced mode, a connection string should be provided" +
" for that specific database connection type. Simple mode can be used for native" +
" database connectors only.\"");

WriteLiteral(" title=\"In simple mode, database connection parameters should be provided to connec" +
"t to a database easily. In advanced mode, a connection string should be provide" +
"d for that specific database connection type. Simple mode can be used for native" +
" database connectors only.\"");

WriteLiteral(">\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n</li>\r\n<div");

WriteLiteral(" id=\"simpleConfigDiv\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n    <li>\r\n        <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"id_Server\"");

WriteLiteral(">Server:</label>\r\n            </div>\r\n\r\n\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Server\"");

WriteLiteral(" class=\"textInput\"");

WriteLiteral(" id=\"id_Server\"");

WriteLiteral(">\r\n\r\n\r\n\r\n            <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"Address of the database server. For MS SQL database servers, a database inst" +
"ance also need to be provided in form WINDOWSHOSTNAME\\DBINSTANCE.\"");

WriteLiteral(" title=\"Address of the database server. For MS SQL database servers, a database in" +
"stance also need to be provided in form WINDOWSHOSTNAME\\DBINSTANCE.\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    </li>\r\n    <li>\r\n        <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"id_DatabaseName\"");

WriteLiteral(">Database name:</label>\r\n            </div>\r\n\r\n\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"DatabaseName\"");

WriteLiteral(" class=\"textInput\"");

WriteLiteral(" id=\"id_DatabaseName\"");

WriteLiteral(">\r\n\r\n\r\n\r\n            <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"Name of the database to use by the system.\"");

WriteLiteral(" title=\"Name of the database to use by the system.\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    </li>\r\n    <li>\r\n        <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"id_Username\"");

WriteLiteral(">Username:</label>\r\n            </div>\r\n\r\n\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Username\"");

WriteLiteral(" class=\"textInput\"");

WriteLiteral(" id=\"id_Username\"");

WriteLiteral(">\r\n\r\n\r\n\r\n            <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"Username to access the selected database with.\"");

WriteLiteral(" title=\"Username to access the selected database with.\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    </li>\r\n    <li>\r\n        <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"id_Password\"");

WriteLiteral(">Password:</label>\r\n            </div>\r\n            <input");

WriteLiteral(" type=\"password\"");

WriteLiteral(" name=\"Password\"");

WriteLiteral(" class=\"textInput valid\"");

WriteLiteral(" id=\"id_Password\"");

WriteLiteral(" value=\"\"");

WriteLiteral(">\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral(">\r\n        </div>\r\n    </li>\r\n</div>\r\n<div");

WriteLiteral(" id=\"advancedConfigDiv\"");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(">\r\n    <li>\r\n        <div");

WriteLiteral(" class=\"inputDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label_wrapper\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"id_ConnectionString\"");

WriteLiteral(">Connection string:</label>\r\n            </div>\r\n\r\n\r\n            <textarea");

WriteLiteral(" name=\"ConnectionString\"");

WriteLiteral(" class=\"textArea\"");

WriteLiteral(" id=\"id_ConnectionString\"");

WriteLiteral(" data-val-required=\"The Connection string field is required.\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral(">");

            
            #line 158 "..\..\GUI\Views\DbConnectionView.cshtml"
         Write(Model.OriginalModel.ConnectionString);

            
            #line default
            #line hidden
WriteLiteral("</textarea>\r\n\r\n\r\n            <img");

WriteLiteral(" src=\"/Content/_images/help.png\"");

WriteLiteral(" class=\"descriptionImage\"");

WriteLiteral(" alt=\"Database connection string is a description of a database connection regard" +
"ing the selected data source type.\"");

WriteLiteral(" title=\"Database connection string is a description of a database connection regar" +
"ding the selected data source type.\"");

WriteLiteral(">\r\n\r\n\r\n            <span");

WriteLiteral(" id=\"error-id_ConnectionString\"");

WriteLiteral(" class=\"field-validation-valid errorDescription\"");

WriteLiteral(" data-valmsg-for=\"ConnectionString\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("></span>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"clearDiv\"");

WriteLiteral("></div>\r\n    </li>\r\n\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
