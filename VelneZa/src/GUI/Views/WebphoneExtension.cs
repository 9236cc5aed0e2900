namespace VelneZa.GUI.Views
{
    #line 1 "..\..\GUI\Views\WebphoneExtension.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 3 "..\..\GUI\Views\WebphoneExtension.cshtml"
    
    #line default
    #line hidden
    using EltaTor;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebphoneExtension.cshtml")]
    public class WebphoneExtension : System.Web.Mvc.WebViewPage<dynamic>
    {
        public WebphoneExtension()
        {
        }
        public override void Execute()
        {

            
            #line 5 "..\..\GUI\Views\WebphoneExtension.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"/Content/jquery-ui-1.10.3.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" media=\"all\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"/Content/WebphoneExtension/Sample/css/dzyngiri.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" media=\"all\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"/Content/WebphoneExtension/Sample/css/style.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" media=\"all\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"/Content/WebphoneExtension/Sample/fonts/pacifico/stylesheet.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" media=\"all\"");

WriteLiteral(" />\r\n<link");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"/Content/WebphoneExtension/Sample/css/validationEngine.jquery.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" media=\"all\"");

WriteLiteral("/>\r\n\r\n<script");

WriteAttribute("src", Tuple.Create(" src=\"", 698), Tuple.Create("\"", 766)
            
            #line 14 "..\..\GUI\Views\WebphoneExtension.cshtml"
, Tuple.Create(Tuple.Create("", 704), Tuple.Create("/WebphoneAPI?ver=", 704), true)
            
            #line 14 "..\..\GUI\Views\WebphoneExtension.cshtml"
, Tuple.Create(Tuple.Create("", 721), Tuple.Create<System.Object, System.Int32>(ProductVersion.GetJSCssVersion()
            
            #line default
            #line hidden
, 721), false)
);

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/jquery-1.7.2.min.js\"");

WriteLiteral("  type=\"text/javascript\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/jquery-ui-1.10.3.js\"");

WriteLiteral("  type=\"text/javascript\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/jquery.validationEngine-en.js\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" charset=\"utf-8\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/jquery.validationEngine.js\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" charset=\"utf-8\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/modal_dialog.js\"");

WriteLiteral("  type=\"text/javascript\"");

WriteLiteral("></script>\r\n<script");

WriteLiteral(" src=\"/Scripts/jquery.cookie.js\"");

WriteLiteral("  type=\"text/javascript\"");

WriteLiteral("></script>\r\n\r\n<script");

WriteLiteral("  type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    var serverAddress = ");

            
            #line 21 "..\..\GUI\Views\WebphoneExtension.cshtml"
                   Write(Html.Raw(Json.Encode(ViewBag.ServerAddress)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    var call = null;\r\n    var isConnected = false;\r\n    var loginForm;\r\n    var ex" +
"tensionId = ");

            
            #line 25 "..\..\GUI\Views\WebphoneExtension.cshtml"
            Write(Html.Raw(Json.Encode(ViewBag.ExtensionId)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    var dialedNumber = ");

            
            #line 26 "..\..\GUI\Views\WebphoneExtension.cshtml"
                 Write(Html.Raw(Json.Encode(ViewBag.DialedNumer)));

            
            #line default
            #line hidden
WriteLiteral(@";

$(document).ready(function(){
    initLoginForm();
    startAutoLogin();
});

function initLoginForm()
{
    loginForm = $(""#login-form"");
    $(""#loginWrapper"").hide();

    loginForm.find("":input:not(input[type=button])"").keypress(function (e) {
        if (e.which == 13) {
            login();
            return false; 
        }
    });

    //login icons
    $("".username"").focus(function() {
        $("".user-icon"").css(""left"",""-48px"");
    });
    $("".username"").blur(function() {
        $("".user-icon"").css(""left"",""0px"");
    });

    $("".password"").focus(function() {
        $("".pass-icon"").css(""left"",""-48px"");
    });
    $("".password"").blur(function() {
        $("".pass-icon"").css(""left"",""0px"");
    });
}

function startAutoLogin()
{
    var cookie = $.cookie('webphone_auth');

    if(cookie)
    {
        var data = JSON.parse(cookie);
        connectWebphone(data.ExtensionId, null, data.AuthId);
    }
    else
        showLoginPrompt();
}

var extensionId;
function connectWebphone(extId, password, authId)
{
    extensionId = extId;
    setStatus(""Connecting..."");
    OzWebClient.onConnectionStateChanged(connectionStateChanged);
    OzWebClient.onIncomingCall(onIncomingCall);
    OzWebClient.connect(serverAddress, extensionId, { Password: password, AuthId: authId});

}

var incomingCall;
function onIncomingCall(c)
{
    if(call)
    {
        c.reject();
        return;
    }
	
    incomingCall = c;
    incomingCall.onCallStateChanged(function(sender, state) {
        console.log(state); 
        
        if(state == CallState.COMPLETED) {
            setStatus(""Registration successful"");
            incomingCall = null;
        } 
    });
    setStatus(""Incoming call"");
}

function disconnectWebphone()
{
    dialedNumber = null;
    OzWebClient.disconnect();
}

function hangUp()
{
    if(!isConnected)
        return;	
    setToNormalState();
}

function setToNormalState()
{
    setStatus(""Registration successful"");
    $(""#phoneNumber"").html('');
	
    if(incomingCall) {
        incomingCall.onCallStateChanged(null);
        incomingCall.reject();
        incomingCall = null;
    }

    if(call)
    {
        call.hangUp();
        call = null;
    }
}

function pickUp()
{		
    if(!isConnected)
        return;
    
    if(incomingCall)
    {
        incomingCall.onCallStateChanged(null);
        call = incomingCall;
        call.onCallStateChanged(callStateChanged);
        call.accept();
        
        setMicrophoneStatus();		
        return;
    }
		
    var phoneNumber = $(""#phoneNumber"").text();
    if(phoneNumber != """")
    {
        call = OzWebClient.createCall(phoneNumber);
        call.onCallStateChanged(callStateChanged);
                                               
        call.start();
        setMicrophoneStatus();		
    }
}

function connectionStateChanged(status)
{
    console.log(status);

    if(status.State == ""ACCESS_GRANTED"")
    {	
        closeLoginPrompt();
        setStatus(""Registration successful"");
        isConnected = true;
		
        if(dialedNumber) 
        {
            $(""#phoneNumber"").text(dialedNumber);
            pickUp();
        }
        
        if($('.remember_me').is(':checked') || $.cookie('webphone_auth'))
            $.cookie('webphone_auth', JSON.stringify({ ExtensionId: extensionId, AuthId: status.AuthId }), { expires: 365, path: '/' });

    }
    else
    {
        if(status.State == ""ACCESS_DENIED"")
        {
            alert(""Extension id or password is invalid."");
            showLoginPrompt();
        }
        else {
            alert(""Registration failed. Please try again."");
            showLoginPrompt();
        }

        setStatus(""Registration failed"");
        isConnected = false;
    }
}

function callStateChanged(sender, state)
{
    console.log(state);
    setStatus(state.charAt(0).toUpperCase() + state.slice(1).toLowerCase().replace('_', ' '));
    
    switch(state)
    {
        case CallState.COMPLETED:
            setToNormalState();
            clearMicrophoneStatus();
            break;
        case CallState.REJECTED:
        case CallState.BUSY:
        case CallState.NOT_FOUND:
            setTimeout(setToNormalState, 2000);
            break;
    }
                                                
}

function pressButton(number)
{
    if(!isConnected)
        return;
    
    $(""#phoneNumber"").append(number);
}

function setStatus(status)
{
    $(""#phoneLineState"").html(status);
}

function setMicrophoneStatus() {
    var microphones = OzMicrophone.getNames();
    if (microphones.length == 0) {
        $('#microphoneStatus').html(""No microphone available"");
    }
}

function clearMicrophoneStatus() {
    $('#microphoneStatus').empty();
}

function setLoginIcons()
{
    $("".username"").focus(function() {
        $("".user-icon"").css(""left"",""-48px"");
    });
    $("".username"").blur(function() {
        $("".user-icon"").css(""left"",""0px"");
    });
	
    $("".password"").focus(function() {
        $("".pass-icon"").css(""left"",""-48px"");
    });
    $("".password"").blur(function() {
        $("".pass-icon"").css(""left"",""0px"");
    });
}


var loginVisible;
function showLoginPrompt()
{

		
    loginForm.find("":input:not(input[type=button])"").removeProp('disabled'); // enable input fields
    $(""#login_btn"").val(""Login"");

		
    loginForm.find("":input:not(input[type=button])"").val(''); // reset input fields
    loginForm.validationEngine();

    if(loginVisible)
        return;	
    loginVisible = true;
    showDialog(""#loginWrapper"");
}


function login()
{
    if($(""#login_btn"").val() == 'Cancel')
        stopLogin();
    else
        startLogin();	
}

function startLogin()
{
    if(!loginForm.validationEngine('validate'))
        return;
    
    if(!$('.remember_me').is(':checked'))    
        $.removeCookie('webphone_auth', { path: '/' });


    loginForm.find("":input:not(input[type=button])"").prop('disabled', 'disabled'); // disable input fields
    $(""#login_btn"").val(""Cancel"");
	
    connectWebphone($(""#username"").val(), $(""#password"").val());
}

function stopLogin()
{
    disconnectWebphone();
}

function closeLoginPrompt()
{
    loginVisible = false;
    hideDialog(""#loginWrapper"");
}

function logout()
{
    var result = confirm(""Are you sure you want to logout?"");
	
    if(result)
    {
        disconnectWebphone();
        $.removeCookie('webphone_auth', { path: '/' });
        setStatus("""");
        $(""#phoneNumber"").html('');
        showLoginPrompt();
    }
}

</script>
</head>
<body>
	<div");

WriteLiteral(" id=\"loginWrapper\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"user-icon\"");

WriteLiteral(" style=\"left: 0px;\"");

WriteLiteral("></div>\r\n\t\t<div");

WriteLiteral(" class=\"pass-icon\"");

WriteLiteral(" style=\"left: 0px;\"");

WriteLiteral("></div>\r\n\t\t<form");

WriteLiteral(" name=\"login-form\"");

WriteLiteral(" class=\"login-form\"");

WriteLiteral(" id=\"login-form\"");

WriteLiteral(" action=\"\"");

WriteLiteral(" method=\"post\"");

WriteLiteral(">\r\n\t\t\t<!--<a");

WriteLiteral(" class=\"boxclose\"");

WriteLiteral(" id=\"boxclose\"");

WriteLiteral(" onclick=\"closeLoginPrompt()\"");

WriteLiteral(" title=\"Close\"");

WriteLiteral("></a>-->\r\n\t\t\t<div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n\t\t\t<h1>Login</h1>\r\n\t\t\t<span>Please login to use your webphone extension.</" +
"span>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" name=\"username\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"input username validate[required]\"");

WriteLiteral(" placeholder=\"Extension id\"");

WriteLiteral(" id=\"username\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" name=\"password\"");

WriteLiteral(" type=\"password\"");

WriteLiteral(" class=\"input password validate[required]\"");

WriteLiteral(" placeholder=\"Password\"");

WriteLiteral(" id=\"password\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" name=\"remember_me\"");

WriteLiteral(" class=\"input remember_me\"");

WriteLiteral(" value=\"remember_me\"");

WriteLiteral(" id=\"remember_me\"");

WriteLiteral("> Remember me<br>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(" id=\"login_btn\"");

WriteLiteral(" onclick=\"login()\"");

WriteLiteral(" value=\"Login\"");

WriteLiteral("><!--END Login button-->\r\n\t\t\t</div>\r\n\t\t</form>\r\n\t</div>\r\n    <div");

WriteLiteral(" class=\"webphone\"");

WriteLiteral("> \r\n        <div");

WriteLiteral(" class=\"display\"");

WriteLiteral("> \r\n            <a");

WriteLiteral(" class=\"loginClose\"");

WriteLiteral(" onclick=\"logout()\"");

WriteLiteral(" title=\"Logout\"");

WriteLiteral("></a>\r\n            <div");

WriteLiteral(" class=\"statusLineWrapper\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"status\"");

WriteLiteral(" id=\"phoneLineState\"");

WriteLiteral("></div> \r\n                <div");

WriteLiteral(" class=\"status\"");

WriteLiteral(" id=\"phoneNumber\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"status\"");

WriteLiteral(" id=\"microphoneStatus\"");

WriteLiteral("></div>\r\n            </div> \r\n        </div>\r\n        <div");

WriteLiteral(" class=\"buttons\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onclick=\"pickUp()\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" style=\"opacity:0\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"hangUp()\"");

WriteLiteral("></div>\r\n            </div> \r\n            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'1\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'2\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'3\')\"");

WriteLiteral("></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'4\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'5\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'6\')\"");

WriteLiteral("></div>\r\n            </div> \r\n            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'7\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'8\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'9\')\"");

WriteLiteral("></div>\r\n            </div> \r\n            <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'*\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'0\')\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"button\"");

WriteLiteral(" onClick=\"pressButton(\'#\')\"");

WriteLiteral("></div>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"lean-overlay\"");

WriteLiteral("></div>\r\n\r\n</body>\r\n</html>");

        }
    }
}
#pragma warning restore 1591
