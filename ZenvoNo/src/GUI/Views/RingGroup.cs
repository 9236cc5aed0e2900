#pragma warning disable 1591

namespace ZenvoNo.GUI.Views
{
    #line 1 "RingGroup.cshtml"
    
    #line default
    #line hidden
    using System;
    
    
    
    
    using System.Web.Mvc;
    
    using System.Web.Mvc.Ajax;
    
    using System.Web.Mvc.Html;
    
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/RingGroup.cshtml")]
    public class RingGroup : System.Web.Mvc.WebViewPage<dynamic>
    {
        public RingGroup()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" id=\"MembersDiv\"");

WriteLiteral(" class=\"memberSelectiondiv\"");

WriteLiteral(" style=\"width: 850px\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" width=\"100%\"");

WriteLiteral(" style=\"margin-left: 30px; overflow: hidden; float: left\"");

WriteLiteral(">\r\n        <tr");

WriteLiteral(" style=\"min-width: 500px;\"");

WriteLiteral(">\r\n            ");

WriteLiteral("\r\n            <td");

WriteLiteral(" style=\"text-align: right; width: 175px; height: 238px\"");

WriteLiteral(">\r\n                <p");

WriteLiteral(" style=\"margin-top: 20px; margin-right: 5px; text-align: right\"");

WriteLiteral(">\r\n                    <span>Member configuration:</span>\r\n                <p>\r\n   " +
"             <p");

WriteLiteral(" style=\"margin-top: 185px; margin-right: 5px; text-align: right\"");

WriteLiteral(">\r\n                    <span>Add an external number:</span>\r\n                <p>\r" +
"\n            </td>\r\n\r\n            ");

WriteLiteral("\r\n            <td");

WriteLiteral(" style=\"width: 231px; height: 238px\"");

WriteLiteral(">\r\n                <p><span>Available Extensions:</span></p>\r\n                <se" +
"lect");

WriteLiteral(" id=\"AvailableMembers\"");

WriteLiteral(" name=\"AvailableMembers\"");

WriteLiteral(" style=\"min-height: 190px; overflow: auto; min-width: 220px; float: left; vertical-" +
"align: top\"");

WriteLiteral(" size=\"10\"");

WriteLiteral(">\r\n");

            
            #line 29 "RingGroup.cshtml"
                     foreach (var m in Model.OriginalModel.AvailableMembers)
                    {
                        
            
            #line default
            #line hidden
WriteLiteral("                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1170), Tuple.Create("\"", 1195)
            
            #line 31 "RingGroup.cshtml"
, Tuple.Create(Tuple.Create("", 1178), Tuple.Create<System.Object, System.Int32>(m.Key
            
            #line default
            #line hidden
, 1178), false)
);

WriteLiteral(">");

            
            #line 31 "RingGroup.cshtml"
                                                                       Write(m.Value);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 32 "RingGroup.cshtml"
                    }
            
            #line default
            #line hidden
WriteLiteral("                </select>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"CustomExtension\"");

WriteLiteral(" style=\"float: none; vertical-align: bottom; min-width: 220px; margin-top: 12px\"" +
"");

WriteLiteral(" title=\"Add mobile phone or any external number\"");

WriteLiteral(" />\r\n            </td>\r\n\r\n            ");

WriteLiteral("\r\n            <td");

WriteLiteral(" style=\"width: 91px; height: 238px;padding-left: 4px\"");

WriteLiteral(">\r\n                <p");

WriteLiteral(" style=\"margin-top: 96px\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add >\"");

WriteLiteral(" onclick=\"AddNewMember($(\'#AvailableMembers\').val(), false);\"");

WriteLiteral("/>\r\n                </p>\r\n                <p>\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"< Remove\"");

WriteLiteral(" onclick=\"RemoveSelectedMember();\"");

WriteLiteral("/>\r\n                </p>\r\n                <p>\r\n                    <input");

WriteLiteral(" style=\"margin-top: 73px\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add >\"");

WriteLiteral(" style=\"vertical-align: bottom\"");

WriteLiteral(" onclick=\"AddNewMember($(\'#CustomExtension\').val(), true);\"");

WriteLiteral("/>\r\n                </p>\r\n            </td>\r\n\r\n            ");

WriteLiteral("\r\n            <td");

WriteLiteral(" style=\"width: 235px !important; height: 238px;\"");

WriteLiteral(">\r\n                <p><span>Current ringing group members:</span></p>\r\n              " +
"  <select");

WriteLiteral(" id=\"CurrentMembers\"");

WriteLiteral(" name=\"Members\"");

WriteLiteral(" style=\"min-height: 190px; overflow: auto; min-width: 220px; float: left; vertical" +
"-align: top; margin-bottom: 10px\"");

WriteLiteral(" size=\"10\"");

WriteLiteral(">\r\n\r\n");

            
            #line 62 "RingGroup.cshtml"
                     foreach (var d in Model.OriginalModel.Members)
                    {
                        
            
            #line default
            #line hidden
WriteLiteral("                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2644), Tuple.Create("\"", 2665)
            
            #line 64 "RingGroup.cshtml"
       , Tuple.Create(Tuple.Create("", 2652), Tuple.Create<System.Object, System.Int32>(d
            
            #line default
            #line hidden
, 2652), false)
);

WriteLiteral(">");

            
            #line 64 "RingGroup.cshtml"
                   Write(d);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 65 "RingGroup.cshtml"
                    }
            
            #line default
            #line hidden
WriteLiteral("                </select>\r\n            </td>\r\n\r\n            ");

WriteLiteral("\r\n            <td");

WriteLiteral(" style=\"vertical-align: middle; height: 238px\"");

WriteLiteral(">\r\n                <p>\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Up\"");

WriteLiteral(" onclick=\"moveMemberUp();\"");

WriteLiteral("/>\r\n                </p>\r\n                <p>\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Down\"");

WriteLiteral(" onclick=\"moveMemberDown();\"");

WriteLiteral("/>\r\n                </p>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");

WriteLiteral("\r\n    <select");

WriteLiteral(" id=\"CustomMembers\"");

WriteLiteral(" name=\"CustomMembers\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(" size=\"3\"");

WriteLiteral(">\r\n");

            
            #line 99 "RingGroup.cshtml"
         foreach (var e in Model.OriginalModel.CustomMembers)
        {
            
            
            #line default
            #line hidden
WriteLiteral("            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3393), Tuple.Create("\"", 3414)
            
            #line 101 "RingGroup.cshtml"
   , Tuple.Create(Tuple.Create("", 3401), Tuple.Create<System.Object, System.Int32>(e
            
            #line default
            #line hidden
, 3401), false)
);

WriteLiteral(">");

            
            #line 101 "RingGroup.cshtml"
               Write(e);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 102 "RingGroup.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral("\r\n    </select>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
