namespace ZenvoNo.GUI.Views
{
    #line 1 "ConfigureACL.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 3 "ConfigureACL.cshtml"
    using VeltaBex.Addressbook;
    
    #line default
    #line hidden
    
    #line 4 "ConfigureACL.cshtml"
    using VeltaBex.GUI.ACL;
    
    #line default
    #line hidden
    
    #line 2 "ConfigureACL.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 1 "ConfigureACL.cshtml"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/ConfigureACL.cshtml")]
    public class ConfigureACL : System.Web.Mvc.WebViewPage<VeltaBex.GUI.ACL.ACLConfigModel>
    {

#line default
#line hidden

        public ConfigureACL()
        {
        }

        public override void Execute()
		{
            Layout = ViewContext.IsChildAction || IsAjax ? null : EltaTor.ViewConfig.Layout;

WriteLiteral("<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/sipdetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" href=\"/DllResources/ZenvoNo/GUI/Content/acldetails.css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" />\r\n<script");

WriteLiteral(" src=\"/DllResources/ZenvoNo/GUI/Scripts/ACLScript.js\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral("></script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(function () {\r\n        $(\"#tabDiv\").tabs();\r\n    });\r\n </script>\r\n\r\n");

#line 6 "ConfigureACL.cshtml"
  
    try
    {
        string profileName = string.IsNullOrEmpty(Model.ProfileName) ? "New Profile" : Model.ProfileName;

#line 23 "ConfigureACL.cshtml"
        
#line default
#line hidden

WriteLiteral("    <h1>User Access Profile \'");

#line 24 "ConfigureACL.cshtml"
                        Write(profileName);

#line default
#line hidden
WriteLiteral("\'</h1>\r\n");

#line 25 "ConfigureACL.cshtml"
    
#line default
#line hidden

WriteLiteral("        <br />\r\n");

#line 26 "ConfigureACL.cshtml"
        
#line default
#line hidden

WriteLiteral("        <div");

WriteLiteral(" id=\"tabDiv\"");

WriteLiteral(">\r\n            <ul>\r\n                <li><a");

WriteLiteral(" href=\"#AclForm\"");

WriteLiteral(">General</a></li>\r\n            </ul>\r\n            <form");

WriteAttribute("action", Tuple.Create(" action=\"", 826), Tuple.Create("\"", 854)
            , Tuple.Create(Tuple.Create("", 835), Tuple.Create<System.Object, System.Int32>(Href("~/ACL/ReceiveConfig"), 835), false)
);

WriteLiteral(" method=\"POST\"");

WriteLiteral(" id=\"AclForm\"");

WriteLiteral(" name=\"AclForm\"");

WriteLiteral(" class=\"formPadding\"");

WriteLiteral(">\r\n                <fieldset");

WriteLiteral(" class=\"fixFieldset\"");

WriteLiteral(">\r\n                    <legend>Profile name</legend>\r\n                    <p><label");

WriteLiteral(" for=\"ProfileName\"");

WriteLiteral(">User Access Profile Name:</label><input");

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1118), Tuple.Create("\"", 1138)
            , Tuple.Create(Tuple.Create("", 1126), Tuple.Create<System.Object, System.Int32>(profileName, 1126), false)
);

WriteLiteral(" id=\"ProfileName\"");

WriteLiteral(" name=\"ProfileName\"");

WriteLiteral("/></p>\r\n                </fieldset>\r\n                <fieldset");

WriteLiteral(" class=\"fixFieldset\"");

WriteLiteral(">\r\n                    <legend>Access control</legend>\r\n");

#line 47 "ConfigureACL.cshtml"
                        
#line default
#line hidden

#line 47 "ConfigureACL.cshtml"
                         var CheckedVar = Model.AllowAccessToGUI ? "checked='checked'" : "";

#line default
#line hidden
WriteLiteral("                        <p><input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

#line 48 "ConfigureACL.cshtml"
                                                    Write(CheckedVar);

#line default
#line hidden
WriteLiteral(@" value=""true"" id=""AllowAccessToGUI"" name=""AllowAccessToGUI""/><label for=""AllowAccessToGUI"">Allow this user to access the GUI</label></p>
");

WriteLiteral("\r\n");

#line 50 "ConfigureACL.cshtml"
                        
#line default
#line hidden
#line 50 "ConfigureACL.cshtml"
                         CheckedVar = Model.ConfigureThroughAPI ? "checked='checked'" : "";

#line default
#line hidden
WriteLiteral("                        <p><input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

#line 51 "ConfigureACL.cshtml"
                                                    Write(CheckedVar);

#line default
#line hidden
WriteLiteral(" value=\"true\" id=\"ConfigureThroughAPI\" name=\"ConfigureThroughAPI\"/><label");

WriteLiteral(" for=\"ConfigureThroughAPI\"");

WriteLiteral(">Allow this user to configure the PBX through the API</label></p>\r\n");

#line 52 "ConfigureACL.cshtml"
                        
#line default
#line hidden
#line 52 "ConfigureACL.cshtml"
                         CheckedVar = Model.AllowCallControl ? "checked='checked'" : "";

#line default
#line hidden
WriteLiteral("                        <p><input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

#line 53 "ConfigureACL.cshtml"
                                                    Write(CheckedVar);

#line default
#line hidden
WriteLiteral(" value=\"true\" id=\"AllowCallControl\" name=\"AllowCallControl\"/><label");

WriteLiteral(" for=\"AllowCallControl\"");

WriteLiteral(">Allow this user to access and control live calls of: </label>\r\n                            <select");

WriteLiteral(" id=\"CallControlProfile\"");

WriteLiteral(" name=\"CallControlProfile\"");

WriteLiteral(">\r\n");

#line 55 "ConfigureACL.cshtml"
                                
#line default
#line hidden

#line 55 "ConfigureACL.cshtml"
                                 var isselected = false;

#line default
#line hidden

#line 56 "ConfigureACL.cshtml"
                                 foreach (var profile in Model.AccessControlProfiles)
                                {
                                    if (!profile.Value.Equals(Model.CallControlProfile))
                                    {
                                        
#line default
#line hidden
WriteLiteral("                                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2783), Tuple.Create("\"", 2805)
            , Tuple.Create(Tuple.Create("", 2791), Tuple.Create<System.Object, System.Int32>(profile.Value, 2791), false)
);

WriteLiteral(">");

#line 58 "ConfigureACL.cshtml"
                                                                       Write(profile.Key);

#line default
#line hidden
WriteLiteral("</option>\r\n");

#line 59 "ConfigureACL.cshtml"
                                    }
                                    else
                                    {
                                        
#line default
#line hidden
WriteLiteral("                                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3013), Tuple.Create("\"", 3035)
            , Tuple.Create(Tuple.Create("", 3021), Tuple.Create<System.Object, System.Int32>(profile.Value, 3021), false)
);

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">");

#line 61 "ConfigureACL.cshtml"
                                                                                          Write(profile.Key);

#line default
#line hidden
WriteLiteral("</option>\r\n");

#line 62 "ConfigureACL.cshtml"
                                        isselected = true;
                                    }
                                }
                                if (isselected)
                                {
                                        
#line default
#line hidden
WriteLiteral("                                        <option");

WriteLiteral(" value=\"Everybody\"");

WriteLiteral(">Everybody</option>\r\n");

#line 67 "ConfigureACL.cshtml"
                                }
                                else
                                {
                                        
#line default
#line hidden
WriteLiteral("                                        <option");

WriteLiteral(" value=\"Everybody\"");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">Everybody</option>\r\n");

#line 70 "ConfigureACL.cshtml"
                                }
                                
#line default
#line hidden
WriteLiteral("\r\n                            </select>\r\n                        </p>\r\n");

WriteLiteral("\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3837), Tuple.Create("\"", 3854)
            , Tuple.Create(Tuple.Create("", 3845), Tuple.Create<System.Object, System.Int32>(Model.ID, 3845), false)
);

WriteLiteral(" id=\"ID\"");

WriteLiteral(" name=\"ID\"");

WriteLiteral("/>\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"IsInstall\"");

WriteLiteral(" name=\"IsInstall\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3949), Tuple.Create("\"", 3983)
            , Tuple.Create(Tuple.Create("", 3957), Tuple.Create<System.Object, System.Int32>(Html.Raw(Model.IsInstall), 3957), false)
);

WriteLiteral("/>\r\n                </fieldset>\r\n                <fieldset");

WriteLiteral(" class=\"fixFieldset\"");

WriteLiteral(">\r\n                    <legend>Members</legend>\r\n");

#line 79 "ConfigureACL.cshtml"
                         if (Model.IsInUse)
                        {
#line default
#line hidden
#line 81 "ConfigureACL.cshtml"
                            
#line default
#line hidden
#line 81 "ConfigureACL.cshtml"
                             var users = Model.AccessControlProfileUsers.Where(profile => profile.AclID != null && profile.AclID == Model.ID).ToList();

#line default
#line hidden
#line 82 "ConfigureACL.cshtml"
                             
#line default
#line hidden
#line 82 "ConfigureACL.cshtml"
                              StringBuilder userBuilder = new StringBuilder();

#line default
#line hidden
#line 83 "ConfigureACL.cshtml"
                              if (users.Count() > 3)
                            {
#line default
#line hidden
#line 85 "ConfigureACL.cshtml"
                                 for (int i = 0; i < 3; i++)
                                {
                                    
#line default
#line hidden
#line 87 "ConfigureACL.cshtml"
                                userBuilder.Append(users.ElementAt(i).ProfileName);
                                    
#line default
#line hidden
#line 88 "ConfigureACL.cshtml"
                                if (i != 2)
                                    {
                                        
#line default
#line hidden
#line 90 "ConfigureACL.cshtml"
                                    userBuilder.Append(", ");
                                    
#line default
#line hidden
#line 91 "ConfigureACL.cshtml"
                                }
                                }
                                
#line default
#line hidden
#line 92 "ConfigureACL.cshtml"
                              userBuilder.Append(string.Format(" ...({0} more member{1})", users.Count() - 3, users.Count() - 3 == 1 ? "" : "s"));
                            }
                            else
                            {
#line default
#line hidden
#line 95 "ConfigureACL.cshtml"
                                 for (int i = 0; i < users.Count(); i++)
                                {
                                    
#line default
#line hidden
#line 97 "ConfigureACL.cshtml"
                                userBuilder.Append(users.ElementAt(i).ProfileName);
                                    
#line default
#line hidden
#line 98 "ConfigureACL.cshtml"
                                if (i != users.Count() - 1)
                                    {
                                        
#line default
#line hidden
#line 100 "ConfigureACL.cshtml"
                                    userBuilder.Append(", ");
                                    
#line default
#line hidden
#line 101 "ConfigureACL.cshtml"
                                }
                                }
                            }
                            
#line default
#line hidden
WriteLiteral("                            <p>\r\n                                <label");

WriteLiteral(" for=\"listProfileUsers\"");

WriteLiteral(">Current members: ");

#line 104 "ConfigureACL.cshtml"
                                                                Write(userBuilder.ToString());

#line default
#line hidden
WriteLiteral("  </label><input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"List\"");

WriteLiteral(" onclick=\"javascript:ShowAccessProfileUsers();\"");

WriteLiteral(" id=\"listProfileUsers\"");

WriteLiteral("/></p>\r\n");

WriteLiteral("                            <p><label");

WriteLiteral(" for=\"addNewMembers\"");
WriteLiteral(">Add new members: </label> <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 6074), Tuple.Create("\"", 6126)
            , Tuple.Create(Tuple.Create("", 6084), Tuple.Create("javascript:ShowAddNewMembers(\'", 6084), true)
            , Tuple.Create(Tuple.Create("", 6114), Tuple.Create<System.Object, System.Int32>(Model.ID, 6114), false)
            , Tuple.Create(Tuple.Create("", 6123), Tuple.Create("\');", 6123), true)
);

WriteLiteral(" id=\"addNewMembers\"");

WriteLiteral("/></p>\r\n");

#line 106 "ConfigureACL.cshtml"
                        }
                        else
                        {
#line default
#line hidden
WriteLiteral("                            <p><label>This User Access Profile is not being used by any users.</label></p>\r\n");

#line 108 "ConfigureACL.cshtml"
                            
#line default
#line hidden
#line 108 "ConfigureACL.cshtml"
                             if (!Model.IsInstall)
                            {
#line default
#line hidden
WriteLiteral("                                <p><label");

WriteLiteral(" for=\"addNewMembers\"");

WriteLiteral(">Add new members: </label> <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Add\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 6569), Tuple.Create("\"", 6621)
            , Tuple.Create(Tuple.Create("", 6579), Tuple.Create("javascript:ShowAddNewMembers(\'", 6579), true)
            , Tuple.Create(Tuple.Create("", 6609), Tuple.Create<System.Object, System.Int32>(Model.ID, 6609), false)
            , Tuple.Create(Tuple.Create("", 6618), Tuple.Create("\');", 6618), true)
);

WriteLiteral(" id=\"addNewMembers\"");

WriteLiteral("/></p>\r\n");

#line 110 "ConfigureACL.cshtml"
                            }
                        }
#line default
#line hidden
WriteLiteral("\r\n                </fieldset>\r\n                <fieldset");

WriteLiteral(" class=\"fixFieldset\"");

WriteLiteral(">\r\n                    <legend>Allowed addressbook providers</legend>\r\n");

#line 118 "ConfigureACL.cshtml"
                         if (!Model.IsInstall)
                        {
#line default
#line hidden
#line 120 "ConfigureACL.cshtml"
                            
#line default
#line hidden
#line 120 "ConfigureACL.cshtml"
                             var enabledProviders = Model.AddressbookProviders
                                .Where(p => p.Value).ToList();

#line default
#line hidden
#line 122 "ConfigureACL.cshtml"
                            
#line default
#line hidden
#line 122 "ConfigureACL.cshtml"
                              StringBuilder providerBuilder = new StringBuilder();

#line default
#line hidden
#line 124 "ConfigureACL.cshtml"
                            if (!enabledProviders.Any())
                            {
#line default
#line hidden
#line 126 "ConfigureACL.cshtml"
                                
#line default
#line hidden
#line 126 "ConfigureACL.cshtml"
                                 providerBuilder.Append("None");
                                
#line default
#line hidden
#line 127 "ConfigureACL.cshtml"
                            }
                            else if (enabledProviders.Count() > 2)
                            {
#line default
#line hidden
#line 129 "ConfigureACL.cshtml"
                                 providerBuilder.Append(string.Join(", ", enabledProviders.Take(2).Select(p => p.Key.Name)));
                                
#line default
#line hidden
#line 130 "ConfigureACL.cshtml"
                              providerBuilder.Append(string.Format(" ...({0} more provider{1})", enabledProviders.Count() - 2, enabledProviders.Count() - 2 == 1 ? "" : "s"));
#line default
#line hidden
#line 131 "ConfigureACL.cshtml"
                            }
                            else
                            {
#line default
#line hidden
#line 133 "ConfigureACL.cshtml"
                                 providerBuilder.Append(string.Join(", ", enabledProviders.Select(p => p.Key.Name)));
                            }
                            
#line default
#line hidden
WriteLiteral("                        <p><label");

WriteLiteral(" for=\"listAllowedAddressbookProviders\"");

WriteLiteral(">Allowed providers: ");

#line 135 "ConfigureACL.cshtml"
                                                                             Write(providerBuilder.ToString());

#line default
#line hidden
WriteLiteral("</label></p>\r\n");

WriteLiteral("                        <p><label");

WriteLiteral(" for=\"modifyAllowedAddressbookProviders\"");

WriteLiteral(">Change allowed providers: </label><input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Change\"");

WriteLiteral(" onclick=\"javascript:ShowAddressbookProviders();\"");

WriteLiteral(" id=\"modifyAllowedAddressbookProviders\"");

WriteLiteral("/></p>\r\n");

#line 137 "ConfigureACL.cshtml"
                        }
                        else
                        {
#line default
#line hidden
WriteLiteral("                        <p><label>Here you can specify which addressbook providers are allowed to be queried by users controlled by this access profile.</label></p>\r\n");

WriteLiteral("                        <p><label");

WriteLiteral(" for=\"modifyAllowedAddressbookProviders\"");

WriteLiteral(">Specify allowed providers: </label><input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" value=\"Change\"");

WriteLiteral(" onclick=\" javascript:ShowAddressbookProviders(); \"");

WriteLiteral(" id=\"modifyAllowedAddressbookProviders\"");

WriteLiteral("/></p>  \r\n");

#line 140 "ConfigureACL.cshtml"
                        }
#line default
#line hidden
WriteLiteral("                </fieldset>\r\n                <div");

WriteLiteral(" id=\"hiddenAddressbookProviders\"");

WriteLiteral(">\r\n");

#line 144 "ConfigureACL.cshtml"
                    
#line default
#line hidden
#line 144 "ConfigureACL.cshtml"
                     foreach (var provider in Model.AddressbookProviders.Where(p => p.Value))
                    {
#line default
#line hidden
WriteLiteral("                            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"AllowedAddressbookProviderIds\"");

WriteLiteral(" name=\"AllowedAddressbookProviderIds\"");

WriteAttribute("value", Tuple.Create(" value=\"", 9159), Tuple.Create("\"", 9190)
            , Tuple.Create(Tuple.Create("", 9167), Tuple.Create<System.Object, System.Int32>(provider.Key.Id, 9167), false)
);

WriteLiteral("/>                            \r\n");

#line 147 "ConfigureACL.cshtml"
                    }
#line default
#line hidden
WriteLiteral("\r\n                </div>      \r\n            </form>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"bottomButtons\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"formButtom\"");

WriteLiteral(" value=\"OK\"");

WriteLiteral(" onclick=\"PostConfigAndRedirect();\"");

WriteLiteral("/>\r\n\t        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"formButtom\"");

WriteLiteral(" value=\"Cancel\"");

WriteLiteral(" onclick=\"RedirectToGrid();\"");

WriteLiteral("/>\r\n\t\t\t\r\n");

#line 158 "ConfigureACL.cshtml"
            
#line default
#line hidden
WriteLiteral("\r\n\r\n\t        <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"rightFloated formButtonDelete\"");

WriteLiteral(" value=\"Delete Profile\"");

WriteLiteral(" onclick=\"ShowDeletionConfirmationWithoutGridId();\"");

WriteAttribute("style", Tuple.Create(" style=\"", 9918), Tuple.Create("\"", 9948)
            , Tuple.Create(Tuple.Create("", 9926), Tuple.Create("display:", 9926), true)
            , Tuple.Create(Tuple.Create(" ", 9934), Tuple.Create<System.Object, System.Int32>(Html.Raw((Model.ID == "007" || Model.ID == "008") ? "none" : "initial"), 9935), false)
);

WriteLiteral("/>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"ConfirmDeleteDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"ConfirmDeleteDivInternal\"");

WriteLiteral(" title=\"Confirm Deletion\"");

WriteLiteral(" class=\"popupBody\"");

WriteLiteral(">\r\n                     \r\n");

#line 168 "ConfigureACL.cshtml"
                     if (Model.IsInUse)
                    {
#line default
#line hidden
WriteLiteral("                        <p");

WriteLiteral(" class=\"confirmPopup\"");

WriteLiteral(">This user access profile is currently being used by <a");

WriteLiteral(" href=\"javascript:ShowAccessProfileUsers()\"");

WriteLiteral(">specific users.</a>\r\n                            Are you sure you want to delete this" +
" user access profile?</p>     \r\n");

WriteLiteral("                        <fieldset>\r\n                            <legend>User access" +
" profile replacement</legend>\r\n                            <p>Please select which user access " +
"profile should be used in replacement of this profile.</p>\r\n                            <" +
"p>\r\n                                <label");

WriteLiteral(" for=\"accessProfileReplacement\"");

WriteLiteral(">Replace user access profile with:</label>\r\n                                <selec" +
"t");

WriteLiteral(" id=\"accessProfileReplacement\"");

WriteLiteral(">\r\n");

#line 183 "ConfigureACL.cshtml"
                                    
#line default
#line hidden
#line 183 "ConfigureACL.cshtml"
                                     foreach (var accessChoice in Model.AccessControlProfiles.Where(p => (p.Value != Model.ID)))
                                    {
#line default
#line hidden
#line 185 "ConfigureACL.cshtml"
                                        
#line default
#line hidden
#line 185 "ConfigureACL.cshtml"
                                         if (accessChoice.Value == "008")
                                        {
#line default
#line hidden
WriteLiteral("                                                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 11283), Tuple.Create("\"", 11305)
            , Tuple.Create(Tuple.Create("", 11291), Tuple.Create<System.Object, System.Int32>(accessChoice.Value, 11291), false)
);

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">");

#line 187 "ConfigureACL.cshtml"
                                                                                              Write(accessChoice.Key);

#line default
#line hidden
WriteLiteral("</option>\r\n");

#line 188 "ConfigureACL.cshtml"
                                        }
                                        else
                                        {
#line default
#line hidden
WriteLiteral("                                                <option");

WriteAttribute("value", Tuple.Create(" value=\"", 11513), Tuple.Create("\"", 11535)
            , Tuple.Create(Tuple.Create("", 11521), Tuple.Create<System.Object, System.Int32>(accessChoice.Value, 11521), false)
);

WriteLiteral(">");

#line 190 "ConfigureACL.cshtml"
                                                                                  Write(accessChoice.Key);

#line default
#line hidden
WriteLiteral("</option>\r\n");

#line 191 "ConfigureACL.cshtml"
                                        }
                                        
#line default
#line hidden
#line 192 "ConfigureACL.cshtml"
                                    }
                                    
#line default
#line hidden
WriteLiteral("\r\n                                </select>\r\n                            </p>\r\n      " +
"                  </fieldset>\r\n");

#line 197 "ConfigureACL.cshtml"
                    }
                    else
                    {
#line default
#line hidden
WriteLiteral("                        <p");

WriteLiteral(" class=\"confirmPopup\"");

WriteLiteral(">Are you sure you want to delete this user access profile?</p>\r\n");

#line 199 "ConfigureACL.cshtml"
                    }
#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"accessProfileUsersDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"accessProfileUsersInternal\"");

WriteLiteral(" title=\"User access profile users\"");

WriteLiteral(" class=\"popupBody\"");

WriteLiteral(">\r\n                <p");

WriteLiteral(" style=\"width: 280px\"");

WriteLiteral(">The following users are configured to use this user access profile:</p>\r\n         " +
"       <p><label");

WriteLiteral(" for=\"filterStrAccessProfileUsers\"");

WriteLiteral(">Search:</label> <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"filterStrAccessProfileUsers\"");

WriteLiteral(" onkeyup=\"Search(\'accessProfileUsersInternal\',\'filterStrAccessProfileUsers\');\"");

WriteLiteral(" onkeypress=\"Search(\'accessProfileUsersInternal\',\'filterStrAccessProfileUsers\');\"");

WriteLiteral(" onclick=\"this.select();\"");

WriteLiteral("/></p>\r\n                <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(">\r\n                    <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                        <td>Username</td>\r\n                        <td>Full Name</td>" +
"\r\n                    </tr>\r\n");

#line 212 "ConfigureACL.cshtml"
                    
#line default
#line hidden
#line 212 "ConfigureACL.cshtml"
                     Int32 row = 0;

#line default
#line hidden
#line 213 "ConfigureACL.cshtml"
                     string className;

#line default
#line hidden
#line 214 "ConfigureACL.cshtml"
                     foreach (var profile in Model.AccessControlProfileUsers.Where(profile => (profile.AclID != null) && profile.AclID.Equals(Model.ID)))
                    {
#line default
#line hidden
#line 216 "ConfigureACL.cshtml"
                        
#line default
#line hidden
#line 216 "ConfigureACL.cshtml"
                         className = ((row % 2) == 0) ? "class=even" : "class=odd";

#line default
#line hidden
WriteLiteral("                            <tr ");

#line 217 "ConfigureACL.cshtml"
                           Write(className);

#line default
#line hidden
WriteLiteral(">\r\n                                <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">\r\n                                    <a");

WriteLiteral(" href=\"#\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 13349), Tuple.Create("\"", 13430)
            , Tuple.Create(Tuple.Create("", 13359), Tuple.Create("window.open(\'/UserDetails/DetailsIndex?id=", 13359), true)
            , Tuple.Create(Tuple.Create("", 13396), Tuple.Create<System.Object, System.Int32>(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(profile.ProfileID)), 13396), false)
            , Tuple.Create(Tuple.Create("", 13418), Tuple.Create("\',\'_blank\');", 13418), true)
);

WriteLiteral(">");

#line 219 "ConfigureACL.cshtml"
                                                                                                                                   Write(profile.ProfileID);

#line default
#line hidden
WriteLiteral("</a>                                           \r\n                                </td>" +
"\r\n                                <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">");

#line 221 "ConfigureACL.cshtml"
                                           Write(profile.ProfileName);

#line default
#line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

#line 223 "ConfigureACL.cshtml"

                        row++;
                    }
#line default
#line hidden
WriteLiteral("\r\n                </table>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"changeAddressbookProvidersDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"changeAddressbookProvidersInternal\"");

WriteLiteral(" title=\"Change allowed addressbook providers\"");

WriteLiteral(" class=\"popupBody\"");

WriteLiteral(">\r\n                <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%\"");

WriteLiteral(">\r\n                    <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                        <td>Allowed</td>\r\n                        <td>Provider Name</" +
"td>\r\n                        <td>Provider Type</td>\r\n                    </tr>\r\n");

#line 240 "ConfigureACL.cshtml"
                    
#line default
#line hidden
#line 240 "ConfigureACL.cshtml"
                     row = 0;

#line default
#line hidden
#line 242 "ConfigureACL.cshtml"
                      var isChecked = "";

#line default
#line hidden
#line 244 "ConfigureACL.cshtml"
                     foreach (var addressbook in Model.AddressbookProviders)
                    {
#line default
#line hidden
#line 246 "ConfigureACL.cshtml"
                        
#line default
#line hidden
#line 246 "ConfigureACL.cshtml"
                         className = (row % 2 == 0) ? "class=even" : "class=odd";

#line default
#line hidden
#line 247 "ConfigureACL.cshtml"
                         isChecked = addressbook.Value ? "checked" : string.Empty;

#line default
#line hidden
WriteLiteral("                            <tr ");

#line 249 "ConfigureACL.cshtml"
                           Write(className);

#line default
#line hidden
WriteLiteral(">\r\n                                <td><input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" name=\"AllowedAddressbookProviderIds\"");

WriteAttribute("value", Tuple.Create(" value=\"", 14768), Tuple.Create("\"", 14792)
            , Tuple.Create(Tuple.Create("", 14776), Tuple.Create<System.Object, System.Int32>(addressbook.Key.Id, 14776), false)
);

WriteLiteral(" ");

#line 250 "ConfigureACL.cshtml"
                                                                            Write(isChecked);

#line default
#line hidden
WriteLiteral("/></td>\r\n                                <td>");

#line 251 "ConfigureACL.cshtml"
                               Write(addressbook.Key.Name);

#line default
#line hidden
WriteLiteral("</td>\r\n                                <td>");

#line 252 "ConfigureACL.cshtml"
                               Write(addressbook.Key.Type);

#line default
#line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

#line 254 "ConfigureACL.cshtml"

                        row++;
                    }
#line default
#line hidden
WriteLiteral("\r\n                </table>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"hidden\"");

WriteLiteral(" id=\"addnewMembersDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"addNewMembersInternal\"");

WriteLiteral(" title=\"Add new members\"");

WriteLiteral(" class=\"popupBody\"");

WriteLiteral(">\r\n                <p><label");

WriteLiteral(" for=\"filterStrAddNewMember\"");

WriteLiteral(">Search:</label> <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"filterStrAddNewMember\"");

WriteLiteral(" onkeyup=\"Search(\'addNewMembersInternal\',\'filterStrAddNewMember\');\"");

WriteLiteral(" onkeypress=\"Search(\'addNewMembersInternal\',\'filterStrAddNewMember\');\"");

WriteLiteral(" onclick=\"this.select();\"");

WriteLiteral("/></p>\r\n                <table");

WriteLiteral(" class=\"SIPdetails\"");

WriteLiteral(" style=\"width: 100%\"");

WriteLiteral(">\r\n                    <tr");

WriteLiteral(" class=\"thRow\"");

WriteLiteral(">\r\n                        <td>Add</td>\r\n                        <td>Username</td>" +
"\r\n                        <td>Full Name</td>\r\n                        <td>Current User Ac" +
"cess Profile</td>\r\n                    </tr>\r\n");

#line 274 "ConfigureACL.cshtml"
                    
#line default
#line hidden
#line 274 "ConfigureACL.cshtml"
                     row = 0;

#line default
#line hidden
#line 276 "ConfigureACL.cshtml"
                     foreach (var profile in Model.AccessControlProfileUsers.Where(user => (user.AclID != null) && !user.AclID.Equals(Model.ID)))
                    {
#line default
#line hidden
#line 278 "ConfigureACL.cshtml"
                        
#line default
#line hidden
#line 278 "ConfigureACL.cshtml"
                         className = ((row % 2) == 0) ? "class=even" : "class=odd";

#line default
#line hidden
WriteLiteral("                            <tr ");

#line 279 "ConfigureACL.cshtml"
                           Write(className);

#line default
#line hidden
WriteLiteral(">\r\n                                <td><input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("name", Tuple.Create(" name=\"", 16285), Tuple.Create("\"", 16314)
            , Tuple.Create(Tuple.Create("", 16292), Tuple.Create<System.Object, System.Int32>(profile.ProfileID, 16292), false)
);

WriteLiteral("/></td>\r\n                                <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">\r\n                                    <a");

WriteLiteral(" href=\"#\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 16426), Tuple.Create("\"", 16507)
            , Tuple.Create(Tuple.Create("", 16436), Tuple.Create("window.open(\'/UserDetails/DetailsIndex?id=", 16436), true)
            , Tuple.Create(Tuple.Create("", 16473), Tuple.Create<System.Object, System.Int32>(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(profile.ProfileID)), 16473), false)
            , Tuple.Create(Tuple.Create("", 16495), Tuple.Create("\',\'_blank\');", 16495), true)
);

WriteLiteral(">");

#line 281 "ConfigureACL.cshtml"
                                                                                                                                   Write(profile.ProfileID);

#line default
#line hidden
WriteLiteral("</a>                                           \r\n                                </td>" +
"\r\n                                <td");

WriteLiteral(" class=\"searchTd\"");

WriteLiteral(">");

#line 283 "ConfigureACL.cshtml"
                                           Write(profile.ProfileName);

#line default
#line hidden
WriteLiteral("</td>\r\n                                <td>");

#line 284 "ConfigureACL.cshtml"
                               Write(profile.AclProfileName);

#line default
#line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

#line 286 "ConfigureACL.cshtml"

                        row++;
                    }
#line default
#line hidden
WriteLiteral("\r\n                </table>\r\n            </div>\r\n        </div>\r\n");

#line 290 "ConfigureACL.cshtml"
    }
    catch (Exception e)
    {
        
#line default
#line hidden
#line 292 "ConfigureACL.cshtml"
   Write(e.Message);
        
#line default
#line hidden
#line 292 "ConfigureACL.cshtml"
                    
    }

#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
