#pragma warning disable 1591

namespace ZenvoNo.GUI.Views.Composer
{
    #line hidden
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using global::ZenvoNo.GUI;
    using global::ZenvoNo.GUI.Composer;
    
    #line 3 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
    
    #line default
    #line hidden
    using EltaTor;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Composer/Composer.cshtml")]
    public class Composer : System.Web.Mvc.WebViewPage<global::ZenvoNo.GUI.Composer.ComposerGUIModel>
    {
        public Composer()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"


WriteLiteral("\r\n");


            
            #line 8 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
  
    var isEmail = Model.MessageType == "Email" ? "" : "hidden";
    var from = "";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<form");

WriteLiteral(" id=\"mainForm\"");

WriteLiteral(">\r\n    <ul>\r\n\r\n");


            
            #line 23 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
        if (string.IsNullOrEmpty(Model.MessageType))
        {

            
            #line default
            #line hidden
WriteLiteral("            <li>\r\n                <label");

WriteLiteral(" for=\"messageSource\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">Message destination: </label>\r\n                <div");

WriteLiteral(" id=\"messageSourceDiv\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" id=\"messageSource\"");

WriteLiteral(" name=\"messageDestination\"");

WriteLiteral(" onchange=\" changeSource(); \"");

WriteLiteral(">\r\n");


            
            #line 29 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                         var index = 0;
                        foreach (var source in Model.SmsProviderSources)
                        {
                            var value = source.Value;
                            try
                            {
                                if (value.IndexOf(')') != -1)
                                {
                                    value = source.Value.Substring(source.Value.IndexOf('(') + 1, source.Value.IndexOf(')') - source.Value.IndexOf('(') - 1);
                                }
                            }
                            catch { }
                            if (index++ == 0) from = value;

            
            #line default
            #line hidden
WriteLiteral("                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1284), Tuple.Create("\"", 1303)
            , Tuple.Create(Tuple.Create("", 1292), Tuple.Create<System.Object, System.Int32>(source.Key
            , 1292), false)
);

WriteLiteral(" data-tel=\"");


                                         Write(value);

WriteLiteral("\"");

WriteLiteral(">");


                                                  
                                                  #line 45 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                                                   Write(source.Value);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");


            
            #line 46 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </select>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </li>\r\n");


            
            #line 52 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <li>\r\n");


            
            #line 54 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
               {
                    if (!string.IsNullOrEmpty(Model.Destination))
                    {
                        var sourceFound = Model.MessageType == "Email" ? Model.EmailProviderSources.FirstOrDefault(source => source.Value.Contains(Model.Destination)) : Model.SmsProviderSources.FirstOrDefault(source => source.Value.Contains(Model.Destination));
                        if (sourceFound.Key != null)
                        {
                            from = sourceFound.Value;
                            try
                            {
                                if (from.IndexOf(')') != -1)
                                {
                                    from = sourceFound.Value.Substring(sourceFound.Value.IndexOf('(') + 1, sourceFound.Value.IndexOf(')') - sourceFound.Value.IndexOf('(') - 1);
                                }
                            }
                            catch { }
                        }
                    }
                    else if (!string.IsNullOrEmpty(Model.Source))
                    {
                        var sourceFound = Model.MessageType == "Email" ? Model.EmailProviderSources.FirstOrDefault(source => source.Value.Contains(Model.Source)) : Model.SmsProviderSources.FirstOrDefault(source => source.Value.Contains(Model.Source));
                        if (sourceFound.Key != null)
                        {
                            from = sourceFound.Value;
                            try
                            {
                                if (from.IndexOf(')') != -1)
                                {
                                    from = sourceFound.Value.Substring(sourceFound.Value.IndexOf('(') + 1, sourceFound.Value.IndexOf(')') - sourceFound.Value.IndexOf('(') - 1);
                                }
                            }
                            catch { }
                        }
                    } 

            
            #line default
            #line hidden
WriteLiteral("\r\n            <label");

WriteLiteral(" for=\"from\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">From:</label>\r\n            <div");

WriteLiteral(" id=\"fromDiv\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"from\"");

WriteLiteral(" id=\"from\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3662), Tuple.Create("\"", 3675)
, Tuple.Create(Tuple.Create("", 3670), Tuple.Create<System.Object, System.Int32>(@from, 3670), false)
);

WriteLiteral(" class=\"left\"");

WriteLiteral("/>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n\r\n        </li>\r\n        <li>\r\n            <label");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n                To:<br />\r\n                <a");

WriteLiteral(" href=\'/Addressbook/Index?subMenu=Contacts\'");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">(Addressbook)</a></label>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"to\"");

WriteLiteral(" id=\"to\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(" />\r\n            <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        </li>\r\n    </ul>\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 4088), Tuple.Create("\"", 4110)
, Tuple.Create(Tuple.Create("", 4096), Tuple.Create<System.Object, System.Int32>(isEmail
, 4096), false)
);

WriteLiteral(" id=\"subjectDiv\"");

WriteLiteral(">\r\n        <ul>\r\n            <li>\r\n                <label");

WriteLiteral(" for=\"subject\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">Subject:</label>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"subject\"");

WriteLiteral(" name=\"subject\"");

WriteLiteral(" class=\"left widerWidth\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </li>\r\n        </ul>\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"messageDataDiv\"");

WriteLiteral(">\r\n        <ul>\r\n            <li>\r\n                <label");

WriteLiteral(" class=\"left\"");

WriteLiteral(">Message Data:</label>\r\n                <textarea");

WriteLiteral(" id=\"smsMessageData\"");

WriteLiteral(" name=\"messageData\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(" onkeyup=\"preCheckTextArea();\"");

WriteLiteral("></textarea>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </li>\r\n            <li>\r\n                <label");

WriteLiteral(" class=\"left\"");

WriteLiteral("></label>\r\n                <div");

WriteLiteral(" id=\"validSmsTextInfo\"");

WriteLiteral(" class=\"left smallLeftMargined\"");

WriteLiteral(">\r\n");


            
            #line 144 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 145 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                     if (Model.MessageType != "Email")
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <span>0 character(s), 1 SMS message(s)</span>\r\n");


            
            #line 148 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                    }
                    else
                    {
                        
            
            #line default
            #line hidden
WriteLiteral("                        <span>0 character(s)</span>                        \r\n");


            
            #line 153 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </li>\r\n            <li>\r\n                <label");

WriteLiteral(" class=\"left\"");

WriteLiteral("></label>\r\n                <div");

WriteLiteral(" class=\"shadow ltGreenBTN left okButton\"");

WriteLiteral(" onclick=\"sendMessage();\"");

WriteLiteral(">\r\n                    OK\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n            </li>\r\n        </ul>\r\n    </div>\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"source\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5601), Tuple.Create("\"", 5622)
, Tuple.Create(Tuple.Create("", 5609), Tuple.Create<System.Object, System.Int32>(Model.Source
, 5609), false)
);

WriteLiteral("/>\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"destination\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5670), Tuple.Create("\"", 5696)
, Tuple.Create(Tuple.Create("", 5678), Tuple.Create<System.Object, System.Int32>(Model.Destination
, 5678), false)
);

WriteLiteral("/>\r\n    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"messageType\"");

WriteLiteral(" id=\"messageType\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5761), Tuple.Create("\"", 5787)
, Tuple.Create(Tuple.Create("", 5769), Tuple.Create<System.Object, System.Int32>(Model.MessageType
, 5769), false)
);

WriteLiteral("/>\r\n</form>\r\n\r\n<div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"smsTextinfo\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"smsMessageSourceDiv\"");

WriteLiteral(">\r\n    <select");

WriteLiteral(" id=\"smsMessageSource\"");

WriteLiteral(" name=\"messageSource\"");

WriteLiteral(">\r\n");


            
            #line 179 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
              foreach (var source in Model.SmsProviderSources)
              {

            
            #line default
            #line hidden
WriteLiteral("            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 6064), Tuple.Create("\"", 6083)
, Tuple.Create(Tuple.Create("", 6072), Tuple.Create<System.Object, System.Int32>(source.Key
, 6072), false)
);

WriteLiteral(" data-tel=\"");


                             Write(source.Key);

WriteLiteral("\"");

WriteLiteral(">");


                                      
                                      #line 181 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                                       Write(source.Value);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");


            
            #line 182 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
              }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </select>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"emailMessageSourceDiv\"");

WriteLiteral(">\r\n    <select");

WriteLiteral(" id=\"emailMessageSource\"");

WriteLiteral(" name=\"messageSource\"");

WriteLiteral(">\r\n");


            
            #line 189 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
              foreach (var source in Model.EmailProviderSources)
              {

            
            #line default
            #line hidden
WriteLiteral("            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 6401), Tuple.Create("\"", 6420)
, Tuple.Create(Tuple.Create("", 6409), Tuple.Create<System.Object, System.Int32>(source.Key
, 6409), false)
);

WriteLiteral(" data-tel=\"");


                             Write(source.Key);

WriteLiteral("\"");

WriteLiteral(">");


                                      
                                      #line 191 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
                                       Write(source.Value);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");


            
            #line 192 "..\..\GUI\Composer\Views\Composer\Composer.cshtml"
              }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </select>\r\n</div>\r\n");

               }
        }
    }
}
#pragma warning restore 1591
