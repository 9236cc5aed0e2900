namespace MelleTra.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0"), System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/CallRecordingForwardRecordsCustomView.cshtml")]
    public abstract partial class CallRecordingForwardRecordsCustomView : System.Web.Mvc.WebViewPage<dynamic>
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
    }
}
#pragma warning restore 1591
