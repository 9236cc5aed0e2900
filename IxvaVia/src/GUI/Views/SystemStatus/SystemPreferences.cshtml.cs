namespace IxvaVia.GUI.Views.SystemStatus
{
    #line 1 "SystemPreferences.cshtml"
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "SystemPreferences.cshtml"
    using VeltaBex.SystemStatus;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SystemStatus/SystemPreferences.cshtml")]
    public class SystemPreferences : System.Web.Mvc.WebViewPage<VeltaBex.SystemStatus.SystemPreferences>
    {
#line hidden

        public SystemPreferences()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" href=\"/DllResources/IxvaVia/GUI/Content/Styles/systemstatus.css\"");

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" class=\"status\"");

WriteLiteral(">\r\n    <h1>System Preferences</h1>    \r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">OS and Hardware preferences</th>\r\n                </tr>\r\n            </thead>\r\n  " +
"          <tbody>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Operating system:</td>\r\n                    <td>");

            
            #line 29 "SystemPreferences.cshtml"
                   Write(Model.OperatingSystemName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row odd\"");

WriteLiteral(">\r\n                    <td>System architecture:</td>\r\n                    <td>");

            
            #line 33 "SystemPreferences.cshtml"
                   Write(Model.OperatingSystemArchitecture);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Service pack:</td>\r\n                    <td>");

            
            #line 37 "SystemPreferences.cshtml"
                   Write(Model.OperatingSystemServicePack);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row odd\"");

WriteLiteral(">\r\n                    <td>.NET version:</td>\r\n                    <td>");

            
            #line 41 "SystemPreferences.cshtml"
                   Write(Model.DotnetVersion);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Processor type:</td>\r\n                    <td>");

            
            #line 45 "SystemPreferences.cshtml"
                   Write(Model.ProcessorName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row odd\"");

WriteLiteral(">\r\n                    <td>Total memory:</td>\r\n                    <td>");

            
            #line 49 "SystemPreferences.cshtml"
                   Write(Model.TotalMemoryMb);

            
            #line default
            #line hidden
WriteLiteral(" MB</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"row even\"");

WriteLiteral(">\r\n                    <td>Total disk space:</td>\r\n                    <td>");

            
            #line 53 "SystemPreferences.cshtml"
                   Write(Model.TotalDiskSpaceMb);

            
            #line default
            #line hidden
WriteLiteral(" MB</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    " +
"</div>\r\n    <br />\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Language setting</th>\r\n                </tr>\r\n            </thead>\r\n          " +
"  <tbody>\r\n");


            
            #line 68 "SystemPreferences.cshtml"
                
                
                if (!string.IsNullOrEmpty(Model.LanguageInfoOutput))
                {
                    int i = 0;
                    String[] lines = Model.LanguageInfoOutput.Split('\n');
                    foreach (String line in lines)
                    {
                        var rindex = i++ % 2 == 0 ? "even" : "odd";
                        String[] vars = line.Split(':');
                        if (vars.Length >= 2)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <tr");

WriteAttribute("class", Tuple.Create(" class=\"", 2695), Tuple.Create("\"", 2715)
, Tuple.Create(Tuple.Create("", 2703), Tuple.Create("row", 2703), true)
, Tuple.Create(Tuple.Create(" ", 2706), Tuple.Create(rindex, 2707), false)
);

WriteLiteral(">\r\n                                <td>");

            
            #line 80 "SystemPreferences.cshtml"
                               Write(vars[0]);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 81 "SystemPreferences.cshtml"
                               Write(vars[1]);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");


            
            #line 83 "SystemPreferences.cshtml"
                        } 
                    }
                }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th>Network interfaces</th>\r\n                </tr>\r\n       " +
"     </thead>\r\n            <tbody>\r\n");


            
            #line 100 "SystemPreferences.cshtml"
                
                
                if (!string.IsNullOrEmpty(Model.NetworkInfoOutput))
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr");

WriteLiteral(" class=\"row pred\"");

WriteLiteral(">\r\n                            <td><pre>");

            
            #line 105 "SystemPreferences.cshtml"
           Write(Model.NetworkInfoOutput);

            
            #line default
            #line hidden
WriteLiteral("</pre></td>\r\n                        </tr>\r\n");


            
            #line 107 "SystemPreferences.cshtml"
                }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th>IP configuration</th>\r\n                </tr>\r\n          " +
"  </thead>\r\n            <tbody>\r\n");


            
            #line 124 "SystemPreferences.cshtml"
                
                if (!string.IsNullOrEmpty(Model.IpConfigOutput))
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr");

WriteLiteral(" class=\"row pred\"");

WriteLiteral(">\r\n                            <td><pre>");

            
            #line 129 "SystemPreferences.cshtml"
           Write(Model.IpConfigOutput);

            
            #line default
            #line hidden
WriteLiteral("</pre></td>\r\n                        </tr>\r\n");


            
            #line 131 "SystemPreferences.cshtml"
                }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th>Port usage</th>\r\n                </tr>\r\n          " +
"  </thead>\r\n            <tbody>\r\n");


            
            #line 148 "SystemPreferences.cshtml"
                
                if (!string.IsNullOrEmpty(Model.NetstatOutput))
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr");

WriteLiteral(" class=\"row pred\"");

WriteLiteral(">\r\n                            <td><pre>");

            
            #line 153 "SystemPreferences.cshtml"
           Write(Model.NetstatOutput);

            
            #line default
            #line hidden
WriteLiteral("</pre></td>\r\n                        </tr>\r\n");


            
            #line 155 "SystemPreferences.cshtml"
                }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n    <div");

WriteLiteral(" class=\"substatus\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"statustable\"");

WriteLiteral(">\r\n            <thead>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <th>Task list</th>\r\n                </tr>\r\n          " +
"  </thead>\r\n            <tbody>\r\n");


            
            #line 172 "SystemPreferences.cshtml"
                
                if (!string.IsNullOrEmpty(Model.TaskListOutput))
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr");

WriteLiteral(" class=\"row pred\"");

WriteLiteral(">\r\n                            <td><pre>");

            
            #line 177 "SystemPreferences.cshtml"
           Write(Model.TaskListOutput);

            
            #line default
            #line hidden
WriteLiteral("</pre></td>                            \r\n                        </tr>\r\n");


            
            #line 179 "SystemPreferences.cshtml"
                }
                

            
            #line default
            #line hidden
WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
