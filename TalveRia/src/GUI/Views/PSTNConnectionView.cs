namespace TalveRia.GUI.Views
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 3 "..\..\GUI\Views\PSTNConnectionView.cshtml"
    
    #line default
    #line hidden
    using VeltaBex.Config.SIPTrunk;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/PSTNConnectionView.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    public class PSTNConnectionView : System.Web.Mvc.WebViewPage<dynamic>
    {
        public PSTNConnectionView()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 5 "..\..\GUI\Views\PSTNConnectionView.cshtml"
 
    string si = "";
    string sip = "";

    string UserAuth = "";
    string IpAuth = "";

    if (Model.OriginalModel.Mode == PSTNMode.SIPClient)
    {
        si = "checked";
        IpAuth = "hidden";
    }
    else
    {
        sip = "checked";
        UserAuth = "hidden";
    }    

            
            #line default
            #line hidden
WriteLiteral(@"
<li>
    <div class=""inputDiv"">
        <div class=""label_wrapper"">
            <label for=""id_ConfigMode"">Authentication mode:</label>
        </div>
        <div class=""leftFloated"" id=""radioList_ConfigMode"">
            <div class=""clearDiv"">
                <p>
                    <input type=""radio"" class=""radio"" ");

            
            #line 22 "..\..\GUI\Views\PSTNConnectionView.cshtml"
Write(sip);

            
            #line default
            #line hidden
WriteLiteral(@" name=""Mode"" value=""SIPTrunk"" id=""_1_id_Mode"" onclick=""$('#ipAuth').removeClass('hidden'); $('#userAuth').addClass('hidden');"">
                    <label for=""_1_id_ConfigMode"" class=""radioLabel"">This PSTN device operates in SIP trunk mode (it will NOT register)</label>
                    <img src=""/Content/_images/help.png"" class=""descriptionImage"" alt=""The PSTN device operates on the IP address below. Make outbound and receive inbound calls through the IP address."" title=""The PSTN device operates on the IP address below. Make outbound and receive inbound calls through the IP address."">
                </p>
               
            </div>
            <div class=""clearDiv"">
                <p>
                    <input type=""radio"" class=""radio"" ");

            
            #line 28 "..\..\GUI\Views\PSTNConnectionView.cshtml"
Write(si);

            
            #line default
            #line hidden
WriteLiteral(@" name=""Mode"" value=""SIPClient"" id=""_2_id_Mode"" onclick=""$('#ipAuth').addClass('hidden'); $('#userAuth').removeClass('hidden');"">
                    <label for=""_2_id_ConfigMode"" class=""radioLabel"">This PSTN device operates in SIP client mode (it will register)</label>
                    <img src=""/Content/_images/help.png"" class=""descriptionImage"" alt=""Configure the PSTN device to use this SIP account below to register. Make outbound and receive inbound calls through the IP address published by the PSTN device during registration."" title=""Configure the PSTN device to use this SIP account below to register. Make outbound and receive inbound calls through the IP address published by the PSTN device during registration."">
                </p>
               
            </div>
        </div>
        
    </div>
    <div class=""clearDiv""></div>
</li>
<div id=""ipAuth"" class=""");

            
            #line 38 "..\..\GUI\Views\PSTNConnectionView.cshtml"
Write(IpAuth);

            
            #line default
            #line hidden
WriteLiteral(@""">
    <li>
        <div class=""inputDiv"">
            <div class=""label_wrapper"">
                <label for=""id_Server""><b>IP address<span class=""requiredStar"">*</span>:</b></label>
            </div>
            <input type=""text"" name=""GatewayAddress"" class=""textInput"" id=""id_GatewayAddress"" value=""");

            
            #line 46 "..\..\GUI\Views\PSTNConnectionView.cshtml"
                                                                                                   Write(Model.OriginalModel.GatewayAddress);

            
            #line default
            #line hidden
WriteLiteral(@""">
        </div>
        <div class=""clearDiv""></div>
    </li>
    <li>
        <div class=""inputDiv"">
            <div class=""label_wrapper"">
                <label for=""id_DatabaseName""><b>Port<span class=""requiredStar"">*</span>:</b></label>
            </div>
            <input type=""text"" name=""GatewayPort"" class=""textInput"" id=""id_GatewayPort"" value=""");

            
            #line 53 "..\..\GUI\Views\PSTNConnectionView.cshtml"
                                                                                                 Write(Model.OriginalModel.GatewayPort);

            
            #line default
            #line hidden
WriteLiteral(@""">
        </div>
        <div class=""clearDiv""></div>
    </li>
</div>
<div id=""userAuth"" class=""");

            
            #line 58 "..\..\GUI\Views\PSTNConnectionView.cshtml"
Write(UserAuth);

            
            #line default
            #line hidden
WriteLiteral(@""">
    <li>
        <div class=""inputDiv"">
            <div class=""label_wrapper"">
                
                <label for=""id_Username""><b>Username<span class=""requiredStar"">*</span>:</b></label>
            </div>
            <input type=""text"" name=""Username"" class=""textInput"" id=""id_Username"" value=""");

            
            #line 64 "..\..\GUI\Views\PSTNConnectionView.cshtml"
                                                                                       Write(Model.OriginalModel.Username);

            
            #line default
            #line hidden
WriteLiteral(@""">
        </div>
        <div class=""clearDiv""></div>
    </li>
    <li>
        <div class=""inputDiv"">
            <div class=""label_wrapper"">
                <label for=""id_AuthorizationName""><b>Authorization name<span class=""requiredStar"">*</span>:</b></label>
            </div>
            <input type=""text"" name=""AuthorizationName"" class=""textInput"" id=""id_AuthorizationName"" value=""");

            
            #line 71 "..\..\GUI\Views\PSTNConnectionView.cshtml"
                                                                                                           Write(Model.OriginalModel.AuthorizationName);

            
            #line default
            #line hidden
WriteLiteral(@""">
        </div>
        <div class=""clearDiv""></div>
    </li>
    <li>
        <div class=""inputDiv"">
            <div class=""label_wrapper"">
                <label for=""id_Password""><b>Password<span class=""requiredStar"">*</span>:</b></label>
            </div>
            <input type=""password"" name=""Password"" class=""textInput valid"" id=""id_Password"" value=""");

            
            #line 78 "..\..\GUI\Views\PSTNConnectionView.cshtml"
                                                                                                  Write(Model.OriginalModel.Password);

            
            #line default
            #line hidden
WriteLiteral(@""">

            <input type=""checkbox"" class=""showPassword"" id=""showPassword_Password"" onclick=""showPassword('id_Password')"">
            <label for=""showPassword_Password"" class=""showPasswordLabel"">Show password </label>
        </div>
        <div class=""clearDiv"">
        </div>
    </li>
</div>

");
        }
    }
}
#pragma warning restore 1591
