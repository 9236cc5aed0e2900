#pragma warning disable 1591

namespace VelneZa.GUI.Views
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebphoneDeveloperFriendlyCode.cshtml")]
    public class WebphoneDeveloperFriendlyCode : System.Web.Mvc.WebViewPage<object>
    {
#line hidden
        public WebphoneDeveloperFriendlyCode()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
   string port = string.Empty; if (this.ViewBag.Port != 7777) { port = ":" + this.ViewBag.Port.ToString(); } 

            WriteLiteral("\r\n");

WriteLiteral("<h4>This code will display the operator status display button, and it will allow your website visitors to open the webphone. This code is completely customizable. Note that your firewall needs to be configure properly in order for the webphone " +
"to work properly.</h4>\r\n<h4>For security reason the following code cannot run properly on local file system. Please host the following code on web server.</h4>\r\n\r\n<pre");

WriteLiteral(" class=\"syntax html\"");

WriteLiteral(">\r\n\r\n&lt!DOCTYPE html&gt\r\n&lthtml&gt\r\n&lthead&gt\r\n&ltlink rel=\"stylesheet\" type=\"text/css\" href=\"http://code.jquery.com/ui/1.10.3/themes/ui-darkness/jquery-ui.min.css\"/&gt\r\n&ltlink rel" +
"=\"stylesheet\" type=\"text/css\" href=\"http://");

            
            #line 29 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                                    Write(this.ViewBag.ServerAddress);

            
            #line default
            #line hidden

WriteLiteral(":");

            
            #line 29 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                                                          Write(this.ViewBag.Port);

            
            #line default
            #line hidden

WriteLiteral("/Content/Webphone/Sample/webphone.css\"/&gt\r\n&ltscript type=\"text/javascript\" src=\"http:" +
"//code.jquery.com/jquery-latest.min.js\"&gt&lt/script&gt\r\n&ltscript type=\"text/javascript\" sr" +
"c=\"http://code.jquery.com/ui/1.10.3/jquery-ui.min.js\"&gt&lt/script&gt\r\n&ltscript type=\"text/j" +
"avascript\" src=\"http://");

            
            #line 31 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                        Write(this.ViewBag.ServerAddress);

            
            #line default
            #line hidden

WriteLiteral(":");

            
            #line 31 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                                              Write(this.ViewBag.Port);

            
            #line default
            #line hidden

WriteLiteral("/WebphoneAPI\"&gt&lt/script&gt\r\n&ltscript type=\"text/javascript\"&gt\r\n    \r\nvar sampleUrl = \"http" +
"://");

            
            #line 34 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                             Write(this.ViewBag.ServerAddress);

            
            #line default
            #line hidden

WriteLiteral(":");

            
            #line 34 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                               Write(this.ViewBag.Port);

            
            #line default
            #line hidden

WriteLiteral("/Content/Webphone/Sample/\";\r\nvar onlinePngUrl = sampleUrl + \"online.png\";\r\nvar offlin" +
"ePngUrl = sampleUrl + \"offline.png\";\r\n\r\nvar serverAddress = \"");

            
            #line 39 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
          Write(this.ViewBag.ServerAddress);

            
            #line default
            #line hidden

WriteLiteral("\";\r\nvar webphoneId = \"");

            
            #line 40 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
            Write(this.ViewBag.WebphoneId);

            
            #line default
            #line hidden

WriteLiteral("\";\r\nvar call = null;\r\nvar isConnected = false;\r\nvar webphoneAvailable = false;\r\nvar webph" +
"oneHtml;\r\n\r\n$(document).ready(ready);\r\n\r\nfunction ready()\r\n{\r\n\t$(\"#webphone\").dragg" +
"able();\r\n    OzWebClient.checkWebphoneState(serverAddress + \"");

            
            #line 57 "..\..\GUI\Views\WebphoneDeveloperFriendlyCode.cshtml"
                                                Write(port);

            
            #line default
            #line hidden

WriteLiteral("\", webphoneId, webphoneStateReceived);\r\n}\r\n\r\nfunction webphoneStateReceived(info)\r\n{\r\n" +
"    webphoneAvailable = info.isAvailable;\r\n    \r\n    if(webphoneAvailable)\r\n        $(\"" +
"#webphoneImage\").attr(\"src\", onlinePngUrl);\r\n    else\r\n       $(\"#webphoneImage\").attr(\"sr" +
"c\", offlinePngUrl); \r\n        \r\n}\r\n\r\nfunction connectWebphone()\r\n{\r\n    setStatus(\"Initial" +
"izing\");\r\n    OzWebClient.onConnectionStateChanged(connectionStateChanged);\r\n    OzWebClien" +
"t.connect(serverAddress, webphoneId);\r\n\r\n}\r\n\r\nfunction disconnectWebphone()\r\n{\r\n    OzWeb" +
"Client.disconnect();\r\n}\r\n\r\nfunction hangUp()\r\n{\r\n    setToNormalState();\r\n}\r\n\r\nfuncti" +
"on setToNormalState()\r\n{\r\n    setStatus(\"Registration successful\");\r\n    $(\"#phoneNum" +
"ber\").html(\'\');\r\n    if(call)\r\n    {\r\n        call.hangUp();\r\n        call = null;\r\n    " +
"}\r\n}\r\n\r\nfunction pickUp()\r\n{\r\n    var phoneNumber = $(\"#phoneNumber\").html();\r\n    if(p" +
"honeNumber != \"\" && isConnected)\r\n    {\r\n        call = OzWebClient.createCall(phoneNumber" +
");\r\n        call.onCallStateChanged(callStateChanged);\r\n                                    " +
"           \r\n        call.start();\r\n    }\r\n}\r\n\r\nfunction connectionStateChanged(info)\r\n{\r\n    " +
"console.log(info);\r\n    if(info.State == \"ACCESS_GRANTED\")\r\n    {\r\n        setStatus(\"Re" +
"gistration successful\");\r\n        isConnected = true;\r\n    }\r\n    else\r\n    {\r\n        se" +
"tStatus(\"Registration failed\");\r\n        isConnected = false;\r\n    }\r\n}\r\n\r\nfunction callSt" +
"ateChanged(state)\r\n{\r\n    setStatus(state);\r\n    \r\n    switch(state)\r\n    {\r\n        cas" +
"e CallState.COMPLETED:\r\n            setToNormalState();\r\n            break;\r\n        case " +
"CallState.REJECTED:\r\n        case CallState.BUSY:\r\n        case CallState.NOT_FOUND:\r\n        " +
"    setTimeout(setToNormalState, 2000);\r\n            break;\r\n    }\r\n                          " +
"                      \r\n}\r\n\r\nfunction pressButton(number)\r\n{\r\n    $(\"#phoneNumber\").ap" +
"pend(number);\r\n}\r\n\r\nfunction pressHome()\r\n{\r\n\tvar about = $(\"&ltdiv title=\'Ozeki Webphon" +
"e\'&gtFor more information please visit &lta href=\'http://www.webphone.example\'&gthttp:/" +
"/www.webphone.example&lt/a&gt&lt/div&gt\");\r\n\tabout.dialog({\r\n\t\t\t\t   modal: true,\r\n\t  " +
"             close: function(event, ui)\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\t$(this).dialog(\'destroy\').remove" +
"();\r\n\t\t\t\t\t}\r\n\t             });\r\n}\r\n\r\nfunction setStatus(status)\r\n{\r\n    $(\"#phon" +
"eLineState\").html(status);\r\n}\r\n\r\nvar webphoneAlreadyOpened = false;\r\n\r\nvar webphoneHtml;" +
"\r\nfunction imageClicked()\r\n{\r\n    if(!webphoneAvailable)\r\n        return;\r\n    \r\n    if" +
"(webphoneAlreadyOpened)\r\n        return;\r\n    \r\n    webphoneAlreadyOpened = true;\r\n\t\r\n\t$(" +
"\"#webphone\").show();\r\n\t\r\n    connectWebphone();\r\n}\r\n&lt/script&gt\r\n&lt/head&gt\r\n&ltbody&g" +
"t\r\n    &lta href=\"#\" onclick=\"imageClicked()\"&gt\r\n        &ltimg alt=\"webphone\" id=\"webphon" +
"eImage\"&gt\r\n    &lt/a&gt\r\n    &ltdiv id=\"webphone\" style=\"display:none\"&gt \r\n        &ltdiv" +
" class=\"display\"&gt\r\n            &ltdiv class=\"statusLineWrapper\"&gt\r\n                &ltdiv" +
" class=\"status\" id=\"phoneLineState\"&gt&lt/div&gt\r\n                &ltdiv class=\"status\" id=" +
"\"phoneNumber\"&gt&lt/div&gt \r\n            &lt/div&gt \r\n        &lt/div&gt \r\n        &ltdiv c" +
"lass=\"buttons\"&gt\r\n            &ltdiv class=\"row\"&gt\r\n                &ltdiv class=\"button\"" +
" onclick=\"pickUp()\"&gt&lt/div&gt\r\n                &ltdiv class=\"button invisible\" &gt&lt/div&g" +
"t\r\n                &ltdiv class=\"button\" onClick=\"hangUp()\"&gt&lt/div&gt\r\n            &lt/div" +
"&gt\r\n            &ltdiv class=\"row\"&gt\r\n                &ltdiv class=\"button\" onClick=\"pre" +
"ssButton(\'1\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" onClick=\"pressButton(\'2\')\"" +
"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" onClick=\"pressButton(\'3\')\"&gt&lt/div&gt\r\n   " +
"         &lt/div&gt\r\n            &ltdiv class=\"row\"&gt\r\n                &ltdiv class=\"button\" " +
"onClick=\"pressButton(\'4\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" onClick=\"press" +
"Button(\'5\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" onClick=\"pressButton(\'6\')\"&gt&lt/" +
"div&gt\r\n            &lt/div&gt\r\n            &ltdiv class=\"row\"&gt\r\n                &ltdiv cl" +
"ass=\"button\" onClick=\"pressButton(\'7\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" o" +
"nClick=\"pressButton(\'8\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" onClick=\"pressB" +
"utton(\'9\')\"&gt&lt/div&gt\r\n            &lt/div&gt\r\n            &ltdiv class=\"row\"&gt\r\n            " +
"    &ltdiv class=\"button\" onClick=\"pressButton(\'*\')\"&gt&lt/div&gt\r\n                &ltdiv cla" +
"ss=\"button\" onClick=\"pressButton(\'0\')\"&gt&lt/div&gt\r\n                &ltdiv class=\"button\" o" +
"nClick=\"pressButton(\'#\')\"&gt&lt/div&gt\r\n            &lt/div&gt\r\n\t\t\t&lt!-- Home button --&gt\r" +
"\n\t\t\t&ltdiv class=\"row\" style=\"margin-top:3px\"&gt\r\n\t\t\t\t&ltdiv class=\"button invisible\"&g" +
"t&lt/div&gt\r\n\t\t\t\t&ltdiv class=\"button\" style=\"height:50px\" onclick=\"pressHome()\"&gt&lt/div" +
"&gt\r\n\t\t\t\t&ltdiv class=\"button invisible\"&gt&lt/div&gt\r\n\t\t\t&lt/div&gt\r\n        &lt/div&gt" +
"\r\n    &lt/div&gt\r\n&lt/body&gt\r\n&lt/html&gt\r\n</pre>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $.syntax({ blockLayout: \"fixed\", theme: \"modern\" });\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
