#pragma warning disable 1591

namespace VelneZa.GUI.Views
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebphoneExtensionDeveloperFriendlyCode.cshtml")]
    public class WebphoneExtensionDeveloperFriendlyCode : System.Web.Mvc.WebViewPage<dynamic>
    {
        public WebphoneExtensionDeveloperFriendlyCode()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n<h4>This code is completely customizable. Note that your firewall needs to be configure proper" +
"ly in order for the webphone to work properly.</h4>\r\n<h4>For security reason the follow" +
"ing code cannot run properly on local file system. Please host the following code on " +
"web server.</h4>\r\n\r\n");

            
            #line 6 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
  
    var serverUrl = string.Format("http://{0}:{1}", ViewBag.ServerAddress, ViewBag.ServerPort);

            
            #line default
            #line hidden
WriteLiteral(@"
<pre class=""syntax html"">
&lt!DOCTYPE html&gt
&lthtml&gt
&lthead&gt
&ltlink rel=""stylesheet"" href=""http://ajax.googleapis.com/ajax/libs/jqueryui/1.10.3/themes/ui-lightness/jquery-ui.css"" type=""text/css"" media=""all"" /&gt
&ltlink rel=""stylesheet"" href=""");

            
            #line 10 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
              Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/Content/WebphoneExtension/Sample/css/dzyngiri.css"" type=""text/css"" media=""all"" /&gt
&ltlink rel=""stylesheet"" href=""");

            
            #line 11 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
              Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/Content/WebphoneExtension/Sample/css/style.css"" type=""text/css"" media=""all"" /&gt
&ltlink rel=""stylesheet"" href=""");

            
            #line 12 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
              Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/Content/WebphoneExtension/Sample/fonts/pacifico/stylesheet.css"" type=""text/css"" media=""all"" /&gt
&ltlink rel=""stylesheet"" href=""");

            
            #line 13 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
              Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/Content/WebphoneExtension/Sample/css/validationEngine.jquery.css"" type=""text/css"" media=""all""/&gt

&ltscript src=""");

            
            #line 15 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
         Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/WebphoneAPI"" type=""text/javascript""&gt&lt/script&gt
&ltscript src=""http://ajax.googleapis.com/ajax/libs/jquery/1.10.2/jquery.min.js""  type=""text/javascript""&gt&lt/script&gt
&ltscript src=""http://ajax.googleapis.com/ajax/libs/jqueryui/1.10.3/jquery-ui.min.js""  type=""text/javascript""&gt&lt/script&gt
&ltscript src=""");

            
            #line 18 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
         Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/scripts/jquery.validationEngine-en.js"" type=""text/javascript"" charset=""utf-8""&gt&lt/script&gt
&ltscript src=""");

            
            #line 19 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
         Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/scripts/jquery.validationEngine.js"" type=""text/javascript"" charset=""utf-8""&gt&lt/script&gt
&ltscript src=""");

            
            #line 20 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
         Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/scripts/modal_dialog.js""  type=""text/javascript""&gt&lt/script&gt
&ltscript src=""");

            
            #line 21 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
         Write(serverUrl);

            
            #line default
            #line hidden
WriteLiteral(@"/scripts/jquery.cookie.js""  type=""text/javascript""&gt&lt/script&gt

&ltscript  type=""text/javascript""&gt

    var serverAddress = ");

            
            #line 25 "..\..\GUI\Views\WebphoneExtensionDeveloperFriendlyCode.cshtml"
                  Write(Html.Raw(Json.Encode(ViewBag.ServerAddress)));

            
            #line default
            #line hidden
WriteLiteral(@";
    var call = null;
    var isConnected = false;
    var loginForm;
    var extensionId = null;
    var dialedNumber = null;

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
    incomingCall.onCallStateChanged(function(state) {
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
        return;
    }
		
    var phoneNumber = $(""#phoneNumber"").html();
    if(phoneNumber != """")
    {
        call = OzWebClient.createCall(phoneNumber);
        call.onCallStateChanged(callStateChanged);
                                               
        call.start();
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
            $(""#phoneNumber"").html(dialedNumber);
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

        setStatus(""Registration failed"");
        isConnected = false;
    }
}

function callStateChanged(state)
{
    setStatus(state);
    
    switch(state)
    {
        case CallState.COMPLETED:
            setToNormalState();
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


&lt/script&gt
&lt/head&gt
&ltbody&gt
	&ltdiv id=""loginWrapper""&gt
		&ltdiv class=""user-icon"" style=""left: 0px;""&gt&lt/div&gt
		&ltdiv class=""pass-icon"" style=""left: 0px;""&gt&lt/div&gt
		&ltform name=""login-form"" class=""login-form"" id=""login-form"" action="""" method=""post""&gt
			&lt!--&lta class=""boxclose"" id=""boxclose"" onclick=""closeLoginPrompt()"" title=""Close""&gt&lt/a&gt--&gt
			&ltdiv class=""header""&gt
			&lth1&gtLogin&lt/h1&gt
			&ltspan&gtPlease login to use your webphone extension.&lt/span&gt
			&lt/div&gt
			&ltdiv class=""content""&gt
				&ltinput name=""username"" type=""text"" class=""input username validate[required]"" placeholder=""Extension id"" id=""username""&gt
				&ltinput name=""password"" type=""password"" class=""input password validate[required]"" placeholder=""Password"" id=""password""&gt
				&ltinput type=""checkbox"" name=""remember_me"" class=""input remember_me"" value=""remember_me"" id=""remember_me""&gt Remember me&ltbr&gt
			&lt/div&gt
			&ltdiv class=""footer""&gt
				&ltinput type=""button"" class=""button"" id=""login_btn"" onclick=""login()"" value=""Login""&gt&lt!--END Login button--&gt
			&lt/div&gt
		&lt/form&gt
	&lt/div&gt
    &ltdiv class=""webphone""&gt 
        &ltdiv class=""display""&gt 
            &lta class=""loginClose"" onclick=""logout()"" title=""Logout""&gt&lt/a&gt
            &ltdiv class=""statusLineWrapper""&gt
                &ltdiv class=""status"" id=""phoneLineState""&gt&lt/div&gt 
                &ltdiv class=""status"" id=""phoneNumber""&gt&lt/div&gt
            &lt/div&gt 
        &lt/div&gt
        &ltdiv class=""buttons""&gt
            &ltdiv class=""row""&gt
                &ltdiv class=""button"" onclick=""pickUp()""&gt&lt/div&gt
                &ltdiv class=""button"" style=""opacity:0""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""hangUp()""&gt&lt/div&gt
            &lt/div&gt 
            &ltdiv class=""row""&gt
                &ltdiv class=""button"" onClick=""pressButton('1')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('2')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('3')""&gt&lt/div&gt
            &lt/div&gt
            &ltdiv class=""row""&gt
                &ltdiv class=""button"" onClick=""pressButton('4')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('5')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('6')""&gt&lt/div&gt
            &lt/div&gt 
            &ltdiv class=""row""&gt
                &ltdiv class=""button"" onClick=""pressButton('7')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('8')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('9')""&gt&lt/div&gt
            &lt/div&gt 
            &ltdiv class=""row""&gt
                &ltdiv class=""button"" onClick=""pressButton('*')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('0')""&gt&lt/div&gt
                &ltdiv class=""button"" onClick=""pressButton('#')""&gt&lt/div&gt
            &lt/div&gt
        &lt/div&gt
    &lt/div&gt
    &ltdiv id=""lean-overlay""&gt&lt/div&gt

&lt/body&gt
&lt/html&gt
</pre>

<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $.syntax({ blockLayout: \"fixed\", theme: \"modern\" });\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
