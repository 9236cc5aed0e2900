namespace VelraVia.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/AddressbookContactDetails.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class AddressbookContactDetails : System.Web.Mvc.WebViewPage<VeltaBex.Config.Addressbook.AddressbookEntry>
    {
public AddressbookContactDetails()
        {
        }
        public override void Execute()
        {

WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/VelraVia/GUI/Content/Styles/addressbook.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" id=\"mainContactDiv\"");

WriteLiteral(" class=\"contactDetails\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"contactDivTitle\"");

WriteLiteral(">\r\n        <h3>Contact details of ");


            
            #line 5 "../../GUI/Views/AddressbookContactDetails.cshtml"
                         Write(Model.FirstName);

            
            #line default
            #line hidden
WriteLiteral(" ");


            
            #line 5 "../../GUI/Views/AddressbookContactDetails.cshtml"
                                          Write(Model.LastName);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <hr />\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"contactDivDetails\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" id=\"contactDivDetailsPersonal\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Personal information</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">First name:</td>\r\n                    <td>");


                            
            
            #line 16 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.FirstName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Last name:</td>\r\n                    <td>");


                            
            
            #line 19 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.LastName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Company:</td>\r\n                    <td>");


                            
            
            #line 22 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.Company);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>    \r\n   " +
"     <table");

WriteLiteral(" id=\"contactDivDetailsTel\"");

WriteLiteral(" class=\"right\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Phone numbers</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Mobile phone number:</td>\r\n                    <td>");


                                    
            
            #line 33 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.MobileTel);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Business phone number:</td>\r\n                    <td>");


                                    
            
            #line 36 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.BusinessTel);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Home phone number:</td>\r\n                    <td>");


                                    
            
            #line 39 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.HomeTel);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Other phone number:</td>\r\n                    <td>");


                                    
            
            #line 42 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.OtherTel);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        " +
"<div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        <br />\r\n        <table");

WriteLiteral(" id=\"contactDivDetailsEmail\"");

WriteLiteral(" class=\"left\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Email addresses</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Business email:</td>\r\n                    <td>");


                                    
            
            #line 54 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.BusinessEmail);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Home email:</td>\r\n                    <td>");


                                    
            
            #line 57 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.HomeEmail);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Other email:</td>\r\n                    <td>");


                                    
            
            #line 60 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.OtherEmail);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>        \r\n  " +
"      <table");

WriteLiteral(" id=\"contactDivDetailsAddresses\"");

WriteLiteral(" class=\"right\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Addresses</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Business address:</td>\r\n                    <td>");


                                    
            
            #line 71 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.BusinessAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Home address:</td>\r\n                    <td>");


                                    
            
            #line 74 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.HomeAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Other address:</td>\r\n                    <td>");


                                    
            
            #line 77 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.OtherAddress);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n    " +
"    <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        <br />\r\n        <table");

WriteLiteral(" id=\"contactDivDetailsOther\"");

WriteLiteral(" class=\"fullWidthTable\"");

WriteLiteral(">\r\n            <tbody>\r\n                <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">Other information</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"even\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Additional information:</td>\r\n                    <td>");


                                    
            
            #line 89 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.Extra);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n                <tr");

WriteLiteral(" class=\"odd\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"fixWidth\"");

WriteLiteral(">Contact source:</td>\r\n                    <td>");


                                    
            
            #line 92 "../../GUI/Views/AddressbookContactDetails.cshtml"
                    Write(Model.ProviderName);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n       " +
" <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
