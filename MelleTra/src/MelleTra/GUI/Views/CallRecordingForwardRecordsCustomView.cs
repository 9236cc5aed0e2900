namespace MelleTra.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0"), System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/CallRecordingForwardRecordsCustomView.cshtml")]
    public partial class CallRecordingForwardRecordsCustomView : System.Web.Mvc.WebViewPage<dynamic>
    {
        public string TagisDisabled(System.Reflection.PropertyInfo property)
        {
            
            #line 10 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  
                      
            
            #line default
            #line hidden
 if ((bool)property.GetValue(Model.OriginalModel, null)) { 
            
            #line 17 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  return "";
            
            #line default
            #line hidden
                                  }else{
            
            #line 18 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  return "disabled=\"disabled\"";
            
            #line default
            #line hidden
           }
        }
        
        public string TagisReadonly(System.Reflection.PropertyInfo property)
        {
            
            #line 22 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  
                      
            
            #line default
            #line hidden
 if ((bool)property.GetValue(Model.OriginalModel, null)) {
            
            #line 29 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  return "";
            
            #line default
            #line hidden
                                  }else{ 
            
            #line 30 "..\..\GUI\Views\CallRecordingForwardRecordsCustomView.cshtml"
  return "readonly=\"readonly\"";
            
            #line default
            #line hidden
            }
        }
        
        public CallRecordingForwardRecordsCustomView()
        {
        }

        // A field of the group: its box or text input under the model's property name, with the
        // attribute of the helper that the box it depends on gives (readonly or disabled).
        private void WriteField(string name, string label, string type, string attributes, string onclick)
        {
            object value = ((object)Model.OriginalModel).GetType().GetProperty(name).GetValue(Model.OriginalModel, null);
            WriteLiteral("    <div>\r\n        <label for=\"" + name + "\">");
            Write(label);
            WriteLiteral("</label>\r\n        <input type=\"" + type + "\" id=\"" + name + "\" name=\"" + name + "\" ");
            if (type == "checkbox")
            {
                WriteLiteral("value=\"true\" " + ((bool)value ? "checked=\"checked\" " : "") + "onclick=\"" + onclick + "\" ");
            }
            else
            {
                WriteLiteral("value=\"");
                Write(value);
                WriteLiteral("\" ");
            }
            WriteLiteral(attributes + " />\r\n    </div>\r\n");
        }

        public override void Execute()
        {
            System.Type type = ((object)Model.OriginalModel).GetType();
            WriteLiteral("<div id=\"ForwardRecordedCalls\">\r\n");
            WriteField("SendRecordingsToEmailAddresses", "Send recordings to e-mail addresses", "checkbox", "",
                "this.form.EmailAddresses.readOnly = !this.checked");
            WriteField("EmailAddresses", "E-mail addresses", "text", TagisReadonly(type.GetProperty("SendRecordingsToEmailAddresses")), null);
            WriteField("UploadRecordingsToFTPServer", "Upload recordings to an FTP server", "checkbox", "",
                "this.form.FTPServer.readOnly = !this.checked; this.form.UseFTPAuthentication.disabled = !this.checked");
            WriteField("FTPServer", "FTP server", "text", TagisReadonly(type.GetProperty("UploadRecordingsToFTPServer")), null);
            WriteField("UseFTPAuthentication", "Use FTP authentication", "checkbox", TagisDisabled(type.GetProperty("UploadRecordingsToFTPServer")),
                "this.form.FTPUsername.readOnly = this.form.FTPPassword.readOnly = !this.checked");
            WriteField("FTPUsername", "FTP username", "text", TagisReadonly(type.GetProperty("UseFTPAuthentication")), null);
            WriteField("FTPPassword", "FTP password", "password", TagisReadonly(type.GetProperty("UseFTPAuthentication")), null);
            WriteField("UploadRecordingsToWebserver", "Upload recordings to a webserver", "checkbox", "",
                "this.form.WebserverAddress.readOnly = !this.checked; this.form.UseWebserverAuthentication.disabled = !this.checked");
            WriteField("WebserverAddress", "Webserver URL", "text", TagisReadonly(type.GetProperty("UploadRecordingsToWebserver")), null);
            WriteField("UseWebserverAuthentication", "Use webserver authentication", "checkbox", TagisDisabled(type.GetProperty("UploadRecordingsToWebserver")),
                "this.form.WebserverUsername.readOnly = this.form.WebserverPassword.readOnly = !this.checked");
            WriteField("WebserverUsername", "Webserver username", "text", TagisReadonly(type.GetProperty("UseWebserverAuthentication")), null);
            WriteField("WebserverPassword", "Webserver password", "password", TagisReadonly(type.GetProperty("UseWebserverAuthentication")), null);
            WriteLiteral("</div>\r\n");
        }
    }
}
#pragma warning restore 1591
