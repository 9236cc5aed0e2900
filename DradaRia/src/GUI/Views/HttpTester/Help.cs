namespace DradaRia.GUI.Views.HttpTester
{
    #line 2 "..\..\GUI\Views\HttpTester\Help.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 4 "..\..\GUI\Views\HttpTester\Help.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\GUI\Views\HttpTester\Help.cshtml"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 5 "..\..\GUI\Views\HttpTester\Help.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\GUI\Views\HttpTester\Help.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\GUI\Views\HttpTester\Help.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 6 "..\..\GUI\Views\HttpTester\Help.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/HttpTester/Help.cshtml")]
    public class Help : System.Web.Mvc.WebViewPage<object>
    {

public System.Web.WebPages.HelperResult ListCallHint()
{
    return new System.Web.WebPages.HelperResult(new System.Action<System.IO.TextWriter>((__razor_helper_writer) => {
            
            #line 47 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, "    <p>\r\n    Make a call between two extensions, then use <a");
            
            #line default
            #line hidden
            
            #line 48 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, " class=\"helplink\"");
            
            #line default
            #line hidden
            
            #line 48 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, " target=\"_blank\"");
            
            #line default
            #line hidden
            
            #line 48 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, " href=\"/HTTPAPIDetails/Index?subMenu=Test&selectedCommand=ListActiveCalls\"");
            
            #line default
            #line hidden
            
            #line 48 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, ">ListActiveCalls</a> command to find the call ID you want to operate with. You can find the CallId in the response, between the\r\n");
            
            #line default
            #line hidden
            
            #line 49 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, "<pre");
            
            #line default
            #line hidden
            
            #line 49 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, " class=\"code\"");
            
            #line default
            #line hidden
            
            #line 49 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, ">\r\n    &lt;CallId&gt;&lt;/CallId&gt;\r\n</pre>\r\n    nodes.\r\n        </p>\r\n");
            
            #line default
            #line hidden
            }
        ));
}

public System.Web.WebPages.HelperResult ThirdPartySendRequestHint(string command)
{
    return new System.Web.WebPages.HelperResult(new System.Action<System.IO.TextWriter>((__razor_helper_writer) => {
            
            #line 40 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, "    <p>\r\n");
            
            #line default
            #line hidden
            
            #line 41 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, "    ");
            
            #line default
            #line hidden
            
            #line 43 "..\..\GUI\Views\HttpTester\Help.cshtml"
             WriteTo(__razor_helper_writer, command);
            
            #line default
            #line hidden
            
            #line 43 "..\..\GUI\Views\HttpTester\Help.cshtml"
                         WriteLiteralTo(__razor_helper_writer," the call with the chosen call ID sending HTTP request as seen in the picture above.\r\n        Paste the call ID you found in the previous step in the CallId parameter of the request.\r\n    </p>\r\n");
            
            #line default
            #line hidden
            }
        ));
}

public System.Web.WebPages.HelperResult DocsHint(string urlSuffix)
{
    return new System.Web.WebPages.HelperResult(new System.Action<System.IO.TextWriter>((__razor_helper_writer) => {
            
            #line 19 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, "    <p>\r\n    You can read detailed information about this command at <a");
            
            #line default
            #line hidden
            
            #line 20 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteLiteralTo(__razor_helper_writer, " class=\"helplink\"");
            
            #line default
            #line hidden
            
            #line 20 "..\..\GUI\Views\HttpTester\Help.cshtml"
            WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 820), Tuple.Create("\"", 863)
            
            #line 20 "..\..\GUI\Views\HttpTester\Help.cshtml"
                             , Tuple.Create(Tuple.Create("", 827), Tuple.Create("http://www.pbx-docs.example/"
            
            #line default
            #line hidden
            , 827), true)
            
            #line 20 "..\..\GUI\Views\HttpTester\Help.cshtml"
                                                                 , Tuple.Create(Tuple.Create("", 853), Tuple.Create<System.Object, System.Int32>(urlSuffix
            
            #line default
            #line hidden
            , 853), false)
            );
            
            #line default
            #line hidden
            
            #line 20 "..\..\GUI\Views\HttpTester\Help.cshtml"
                                                                          WriteLiteralTo(__razor_helper_writer, ">www.pbx-docs.example</a>.\r\n    </p>\r\n");
            
            #line default
            #line hidden
            }
        ));
}


public Help()
{
}
        public override void Execute()
        {
            WriteLiteral("\r\n");
            

            WriteLiteral("\r\n");

            

            WriteLiteral("\r\n");

            

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpCall\"");

WriteLiteral(">\r\n    <h2>Call command</h2>\r\n    <p>\r\n        The Call command can be used to initiate a voice call. I" +
"t makes an API extension call a number and do tasks with the call. The tasks are" +
" declared in an GartaTor response document as seen below.\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_call_comman" +
"d.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Create a call using a HTTP request, for example:\r\n      " +
"  <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Call&Dialed=100&ApiExtension=999" +
"7&Url=http://yourapp.com/callconnected.php\r\n        </pre>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b>  Accept the call connected request from Ozeki Phon" +
"e System XE on your webserver and return an XML to handle the call.\r\n        E" +
"xample request sent by Ozeki Phone System XE PBX to your webserver: http://your" +
"app.com/callconnected.php\r\n    </p>\r\n    <p>\r\n        GartaTor example response r" +
"eturned by callconnected.php:\r\n            <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;response&gt;\r\n        &lt;Delay&gt;1&lt;/Delay&gt;\r\n        &lt;Speak" +
"&gt;Congratulation, this is your first GARTATOR Response command. &lt;/Speak&gt;\r\n" +
"        &lt;Delay&gt;1&lt;/Delay&gt;\r\n        &lt;Speak&gt;For information on GARTATOR" +
" syntax, visit www.pbx-docs.example&lt;/Speak&gt;\r\n    &lt;/response&gt;\r\n      </" +
"pre>\r\n    </p>\r\n    <p>\r\n        To send a test response to a call connected " +
"request in a simple manner using the tester, fill out the Response GartaTor field.\r" +
"\n        You can choose from Example OzMLs or write your own one.\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 72 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("call-571.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpSendSms\"");

WriteLiteral(">\r\n    <h2>SendSms command</h2>\r\n    <p>\r\n        The SendSms command is used" +
" for sending SMS messages to mobile phones.\r\n        Once an SMS is submitted, O" +
"zeki Phone System XE can inform the sender about message delivery status.\r\n    " +
"</p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_send_sms_co" +
"mmand.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Connect an SMPP server or an SMS modem to Ozeki Phone S" +
"ystem XE. (Connections/Outside lines/Install new)\r\n        Read more about insta" +
"lling an SMS modem at <a");

WriteLiteral(" class=\"helplink\"");

WriteLiteral(" href=\"http://www.pbx-docs.example/index.php?owpn=614\"");

WriteLiteral(">www.pbx-docs.example</a>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Set up a dial plan rule to route SMS messages to the S" +
"MPP server or SMS modem using Ozeki Phone System XE. (Connections/Dial Plan/Add" +
" Rule)\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 3:</b> Send an SMS using a HTTP request as seen in the picture" +
" above. Example request:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=SendSms&ApiExtension=9997&Recipient" +
"=%2b061554670\r\n            &Message=Hello+world&DeliveryReportUrl=http://yourapp" +
".com/smsdelivered.php\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 126 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("sendsms-591.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpGetCallHistory\"");

WriteLiteral(">\r\n    <h2>GetCallHistory command</h2>\r\n    <p>\r\n        The GetCallHistory com" +
"mand enables you query Ozeki Phone System for call history entries.\r\n    </p>" +
"\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_getcallhis" +
"tory_command.png\"");

WriteLiteral(" />\r\n\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        Fill out the GetCallHistory command parameters to get the most exac" +
"t entries from the call history. All filter parameters are optional. If a param" +
"eter is not specified,\r\n        a default value will be used.\r\n    </p>\r\n    <" +
"p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Issue the assembled HTTP Request. For example:\r\n        " +
"<pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=GetCallHistory&PageNumber=0&RowsPerP" +
"age=20&From=&General=\r\n        &Direction=&Source=&Destination=&State=&Dialed=&" +
"CallerId=&CallId=\r\n        </pre>\r\n        \r\n        In this request, no fil" +
"ter values are specified, all filters will be used with their default value.\r\n " +
"   </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        If the command was successfully executed, the PBX will reply with th" +
"e following response which contains call history entries:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt?xml version=\"1.0\"?&gt\r\n    &ltResponse xmlns:xsd=\"http://www.w3.o" +
"rg/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"&gt\r\n " +
"       &ltCode&gt200&lt/Code&gt\r\n        &ltMessage&gtCommand successfully execu" +
"ted&lt/Message&gt\r\n        &ltNumberOfCalls&gt1&lt/NumberOfCalls&gt\r\n        &" +
"ltCalls&gt\r\n        &ltCall&gt\r\n            &ltStartTime&gt2013-12-23 10:27" +
":12&lt/StartTime&gt\r\n            &ltDirection&gtInternal&lt/Direction&gt\r\n     " +
"       &ltSource&gt1200&lt/Source&gt\r\n            &ltDestination&gt1201&lt/Dest" +
"ination&gt\r\n            &ltState&gtCallerHungUp&lt/State&gt\r\n            &ltD" +
"ialed&gt1201&lt/Dialed&gt\r\n            &ltCallerId&gt1200&lt/CallerId&gt\r\n    " +
"        &ltType&gtAudio&lt/Type&gt\r\n            &ltCallId&gt9gBhg&lt/CallId&gt\r" +
"\n        &lt/Call&gt\r\n        &lt/Calls&gt\r\n    &lt/Response&gt\r\n        </p" +
"re>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpGetAddressbook\"");

WriteLiteral(">\r\n    <h2>GetAddressbook command</h2>\r\n    <p>\r\n        The GetAddressbook comm" +
"and enables you query Ozeki Phone System for addressbook entries.\r\n    </p>\r\n  " +
"  <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_getaddressbo" +
"ok_command.png\"");

WriteLiteral(" />\r\n\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        Fill out the GetAddressbook command parameters to get the most exact" +
" entries from the addressbook. All filter parameters are optional. If a paramete" +
"r is not specified,\r\n        a default value will be used. If you dont specify th" +
"e \'ProviderId\' option, the first available addressbook provider will be used.\r" +
"\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Issue the assembled HTTP Request. For example:\r\n        " +
"<pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=GetAddressbook&PageNumber=0&RowsPe" +
"rPage=20&General=&FirstName=&\r\n            LastName=&Company=&Email=&Extra=&Te" +
"lephoneNumber=&Address=\r\n        </pre>\r\n        \r\n        In this request" +
", no filter values are specified, all filters will be used with their default val" +
"ue.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        If the command was successfully executed, the PBX will reply with th" +
"e following response which contains addressbook entries:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt?xml version=\"1.0\"?&gt\r\n    &ltResponse xmlns:xsd=\"http://www.w3.o" +
"rg/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"&gt\r\n " +
"     &ltCode&gt200&lt/Code&gt\r\n      &ltMessage&gtCommand successfully executed" +
"&lt/Message&gt\r\n      &ltTotalRecords&gt6&lt/TotalRecords&gt\r\n      &ltAddress" +
"bookEntries&gt\r\n        &ltEntry&gt\r\n          &ltid&gt52f9df682128081d28828cb1" +
"&lt/id&gt\r\n          &ltFirstName&gtLeslie&lt/FirstName&gt\r\n          &ltLast" +
"Name&gtJohnson&lt/LastName&gt\r\n          &ltCompany&gtCompany ltd.&lt/Company&" +
"gt\r\n          &ltBusinessTel&gt+36301324568&lt/BusinessTel&gt\r\n          &lt" +
"MobileTel&gt+36301234567&lt/MobileTel&gt\r\n          &ltBusinessEmail&gtlesliejo" +
"hnson@yourcompany.com&lt/BusinessEmail&gt\r\n          &ltBusinessAddress&gtCom" +
"pany str. 33/3&lt/BusinessAddress&gt\r\n        &lt/Entry&gt\r\n      &lt/Addressb" +
"ookEntries&gt\r\n    &lt/Response&gt\r\n        </pre>\r\n    </p>\r\n</div>\r\n\r\n<" +
"div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpGetAddressbookProviders\"");

WriteLiteral(">\r\n    <h2>GetAddressbookProviders command</h2>");

WriteLiteral("\r\n    <p>\r\n        The GetAddressbookProviders command enables you query Ozeki Ph" +
"one System for addressbook providers. The result of this query is controlled by" +
" the\r\n        <b><a");

WriteLiteral(" href=\'/SecurityBar/Index?subMenu=Acl\'");

WriteLiteral(" target=\'_blank\'");

WriteLiteral(">User Access Profile</a></b> system. The user who initiated this request must h" +
"ave access\r\n        to the providers to retrieve them using this HTTP API comman" +
"d.\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_getaddressbo" +
"ok_command.png\"");

WriteLiteral(" />\r\n\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Issue the HTTP Request. For example:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=GetAddressbookProvider\r\n        " +
"</pre>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        If the command was successfully executed, the PBX will reply with th" +
"e following response which contains addressbook provider information:\r\n       " +
" <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt?xml version=\"1.0\"?&gt\r\n    &ltResponse xmlns:xsd=\"http://www.w3.o" +
"rg/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"&gt\r\n " +
"     &ltCode&gt200&lt/Code&gt\r\n      &ltMessage&gtCommand successfully executed" +
"&lt/Message&gt\r\n      &ltProviders&gt\r\n        &ltProvider&gt\r\n          &l" +
"tId&gt{075FC5A7-0368-4145-AC1E-B20883B29453}&lt/Id&gt\r\n          &ltName&gtLocal" +
" Addressbook Provider&lt/Name&gt\r\n          &ltType&gtLocal&lt/Type&gt\r\n     " +
"   &lt/Provider&gt\r\n        &ltProvider&gt\r\n          &ltId&gt{8FF4C524-1699-4" +
"E0B-A5A7-CDF5A2742FCE}&lt/Id&gt\r\n          &ltName&gtUser Addressbook Provider" +
"&lt/Name&gt\r\n          &ltType&gtLocal&lt/Type&gt\r\n        &lt/Provider&gt\r\n" +
"      &lt/Providers&gt\r\n    &lt/Response&gt\r\n        </pre>\r\n    </p>\r\n</di" +
"v>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpSendEmail\"");

WriteLiteral(">\r\n    <h2>SendEmail command</h2>\r\n    <p>\r\n        The SendEmail command enab" +
"les you to send an e-mail message through the PBX by using an HTTP request.\r\n   " +
" </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_sendemail_" +
"command.png\"");

WriteLiteral(" />\r\n\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        Configure an Email provider connection in the Ozeki Phone System XE," +
" if it\'s not already configured. Add a dialplan rule if necessary.\r\n    </p>\r" +
"\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Send an Email using an HTTP request.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=SendEmail&ApiExtension=9999&Sender" +
"=test%40domain.com\r\n            &Recipient=abc%40anotherdomain.hu&Message=Hell" +
"o+world&Subject=TestSubject\r\n        </pre>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        If the command was successfully executed, the PBX will reply with th" +
"e following response:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n        &lt?xml version=\"1.0\"?&gt\r\n        &ltResponse xmlns:xsd=\"" +
"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-i" +
"nstance\"&gt\r\n          &ltCode&gt200&lt/Code&gt\r\n          &ltMessage&gtComma" +
"nd successfully executed&lt/Message&gt\r\n        &lt/Response&gt\r\n        </p" +
"re>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpCallSetup\"");

WriteLiteral(">\r\n    <h2>CallSetup command</h2>\r\n    <p>\r\n            The CallSetup command " +
"can setup a call between a caller and a callee, if both parties are registered " +
"and available in the system.\r\n    </p>\r\n\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_callsetup_" +
"command.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Create the SIP Accounts for your phones (Connections/" +
"Extensions/Install new/SIP Extension).\r\n        Read more about installing SIP" +
" Extensions at <a");

WriteLiteral(" class=\"helplink\"");

WriteLiteral(" href=\"http://www.pbx-docs.example/connecting-standard-sip-clients-66.html\"");

WriteLiteral(">www.pbx-docs.example</a>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Set up a call using a HTTP request as seen in the pic" +
"ture above. Example request:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n        http://ozekipbx.ip:7780/?Command=CallSetup&Callee=100&Caller=1000" +
"&ErrorUrl=http%3a%2f%2fyourapp.com%2ferror.php\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 208 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("sendsms-591.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpAttendedTransfer\"");

WriteLiteral(">\r\n    <h2>AttendedTransfer command</h2>\r\n    <p>\r\n        The AttendedTransfer c" +
"ommand transfers the call during the conversation, before transferring, the tran" +
"sferor must call the target party,\r\n        while the transfered party changes" +
" from InCall state to Hold state. When the command is initiated the transferor l" +
"eaves both calls and\r\n        the transfered party and target party will be conn" +
"ected.\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_attended_t" +
"ransfer_command.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> The person who would like to be transfered calls you" +
" or you call him/her.\r\n        You put him/her on hold and call the target part" +
"y who he/she will probably be transferred to.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Ask the target party if he/she is going to accept the" +
" transfer. If yes, go to step 3.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 3:</b> Use ListActiveCalls command to find the call ID of the" +
" call you want to attendedtransfer\r\n        and the call ID of the call the ta" +
"rget party is in. You can find the CallIds in the response, between the\r\n<pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;CallId&gt;&lt;/CallId&gt;\r\n</pre>\r\n    nodes.\r\n    </p>\r\n    " +
"<p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 4:</b> Attended transfer the call using a HTTP request as se" +
"en in the picture above.\r\n        Paste the call IDs you found in Step 3 in the" +
" TransferredCallId and TargetCallId parameters of the request.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=AttendedTransfer&TransferredCallI" +
"d=270Okv\r\n            &TargetCallId=HL1bE&TransferorParty=caller\r\n        </" +
"pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 256 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("attendedtransfer-576.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpBlindTransfer\"");

WriteLiteral(">    \r\n    <h2>BlindTransfer command</h2>\r\n    <p>\r\n        The BlindTransfer com" +
"mand is used to connect two phones together.\r\n        If the connection is esta" +
"blished, the phone which connected the phones together will leave the conversati" +
"on. \r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_blind_trans" +
"fer_command.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 278 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 281 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Blind transfer"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=BlindTransfer&CallId=345fad34&Trans" +
"feror" +
"Party=caller&Target=100\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 285 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("blindtransfer-575.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpForward\"");

WriteLiteral(">\r\n    \r\n    <h2>Forward command</h2>\r\n    <p>\r\n        The Forward command forw" +
"ards a call by ID to another number while it\'s still in ringing state.\r\n    </p" +
">\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_forward_co" +
"mmand.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 300 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 303 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Forward"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Forward&CallId=345fad34&Destinatio" +
"n=500\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 307 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("forward-574.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpRecord\"");

WriteLiteral(">\r\n    <h2>Record command</h2>\r\n    <p>\r\n        Records the conversation in a" +
" call. When the call finished, a request will be sent to the specified URL.\r\n   " +
" </p>\r\n\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 327 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Record the call with the chosen call ID sending HTTP" +
" request with the audio format and notification URL parameters.\r\n        Paste" +
" the call ID you found in the previous step in the CallId parameter of the reque" +
"st.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=Record&CallId=345fad34&Format=mp3&Fi" +
"nishedUrl=http%3a%2f%2fyourapp.com%2frecord_finished.php\r\n        </pre>\r\n    " +
"</p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpHangup\"");

WriteLiteral(">\r\n    <h2>Hangup command</h2>\r\n    <p>\r\n        The Hangup command is used to " +
"disconnect an ongoing call in the system.\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_hangup_comm" +
"and.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 351 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 354 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Hangup"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Hangup&CallId=345fad34\r\n        " +
"</pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 358 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("hangup-610.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpHold\"");

WriteLiteral(">\r\n    <h2>Hold command</h2>\r\n    <p>\r\n        The Hold command is used to pu" +
"t both legs of the call into Hold state.\r\n        You can only change back the" +
" callstates to InCall state with Unhold command. \r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_hold_comman" +
"d.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 379 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 382 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Hold"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Hold&CallId=345fad34\r\n        </pr" +
"e>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 386 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("hold-572.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpListActiveCalls\"");

WriteLiteral(">\r\n    \r\n    <h2>ListActiveCalls command</h2>\r\n    <p>\r\n        The ListActiveCalls c" +
"ommand lists the parameters of active calls.\r\n        For example the call ID p" +
"arameters returned can be used in other requests to get\r\n        further informat" +
"ion about the calls in progress or to control these calls.\r\n    </p>\r\n    <img" +
"");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_list_active" +
"_calls_command.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Initiate a ListActiveCalls command using a HTTP reque" +
"st.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=ListActiveCalls\r\n        </pre>" +
"\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Accept the response to the request from Ozeki Phone S" +
"ystem XE.\r\n        You can read out the details of the calls in progress from the" +
" response. You can see an example response on the picture above. \r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 411 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("listactivecalls-58.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpPlay\"");

WriteLiteral(">\r\n    <h2>Play command</h2>\r\n    <p>\r\n        The Play command is used to play" +
" a wav or mp3 sound to the parties of the conversation (caller, callee or all).\r" +
"\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_play_comman" +
"d.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 433 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Play an audio file into the call with a HTTP request a" +
"s seen in the picture above.\r\n        Paste the call ID you found in Step 1 in th" +
"e CallId parameter of the request. Put the destination of\r\n        the audio fil" +
"e into the AudioFile parameter. When a relative path is provided, it will be rela" +
"tive\r\n        to ContentStorage/Static directory in the Ozeki Phone System XE i" +
"nstall directory. It can be a HTTP URL as well where it\'s downloaded from.\r\n    " +
"    <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Play&Party=caller&CallId=223432&Au" +
"dioFile=hello.wav\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 441 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("play-578.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpGenerateSecurityToken\"");

WriteLiteral(">\r\n    <h2>GenerateSecurityToken command</h2>\r\n    <p>\r\n        The GenerateSecurit" +
"yToken command is used to generate tokens for web clients connecting to Ozeki Ph" +
"one System XE using the Javascript API.\r\n        This token is used to authenti" +
"cate and define the privileges of the connecting client. These privileges contro" +
"l what functions can the client call\r\n        from the Javascript API (e.g. mo" +
"dify sessions, query call history information, etc.).\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_GenerateSe" +
"curityToken_command.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Generate the XML required for the token generation." +
"\r\n        Example XML:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n        &lt?xml version=\"1.0\"?&gt\r\n        &ltSecurityToken&gt\r\n\t        " +
"&ltExpires&gt1200&lt/Expires&gt\r\n\t        &ltAllowMessageSending&gtTrue&lt/Al" +
"lowMessageSending&gt\r\n\t        &ltAllowIncomingCalls&gtTrue&lt/AllowIncomingCa" +
"lls&gt\r\n\t        &ltAllowInternalOutgoingCalls&gtTrue&lt/AllowInternalOutgoin" +
"gCalls&gt\r\n\t        &ltAllowExternalOutgoingCalls&gtFalse&lt/AllowExternalOutg" +
"oingCalls&gt\r\n\t        &ltAllowSessionModification&gtFalse&lt/AllowSessionModi" +
"fication&gt\r\n\t        &ltAllowInformationQueries&gtFalse&lt/AllowInformationQ" +
"ueries&gt\r\n                &ltAllowedAddressbookProviderIds&gt\r\n              " +
"          &ltProvider&gt8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE&lt/Provider&gt\r\n   " +
"                     &ltProvider&gt075FC5A7-0368-4145-AC1E-B20883B29453&lt/Provid" +
"er&gt\r\n                &lt/AllowedAddressbookProviderIds&gt\r\n        &lt/Secur" +
"ityToken&gt\r\n        </pre>\r\n        The Expires tag is optional. The default" +
" token expiration time is one day.\r\n        The AllowedAddressbookProviderIds ta" +
"g specifies which addressbook providers will be available for the client to quer" +
"y information. The tag is also optional.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Send the HTTP Request. The generated security token " +
"is sent back in the HTTP response.\r\n        Example response:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n        &lt;?xml version=&quot;1.0&quot;?&gt;\r\n        &lt;SecurityToken" +
"Result xmlns:xsd=&quot;http://www.w3.org/2001/XMLSchema&quot; xmlns:xsi=&quot;ht" +
"tp://www.w3.org/2001/XMLSchema-instance&quot;&gt;\r\n          &lt;Code&gt;200&lt;" +
"/Code&gt;\r\n          &lt;Message&gt;Command successfully executed&lt;/Message&" +
"gt;\r\n          &lt;SecurityToken&gt;SMdzVZ99EehFkgn1us6kQ&lt;/SecurityToken&g" +
"t;\r\n        &lt;/SecurityTokenResult&gt;\r\n        </pre>\r\n    </p>\r\n    <" +
"p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 3:</b> Use the generated security token to connect web clien" +
"ts to Ozeki Phone System XE.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n        OzWebClient.connect(IpAddressOfPBX, \'SMdzVZ99EehFkgn1us6kQ\');\r\n" +
"        </pre>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpSendDTMF\"");

WriteLiteral(">\r\n    <h2>SendDTMF command</h2>\r\n    <p>\r\n        The SendDTMF command is used" +
" to send a DTMF message to a participant of the conversation.\r\n        The tar" +
"get can be the caller, the callee or all participants. This can be useful in cas" +
"e of IVR systems. \r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_send_dtmf_c" +
"ommand.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 528 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 531 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Send DTMF tone to"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=SendDTMF&CallId=345fad34&Party=call" +
"er&Keys=01234\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 535 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("senddtmf-577.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpSpeak\"");

WriteLiteral(">\r\n    <h2>Speak command</h2>\r\n    <p>\r\n        The Speak command converts the" +
" given text to speech and plays it to the caller, callee or all.\r\n    </p>\r\n  " +
"  <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_speak_comman" +
"d.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 557 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 560 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Play text to"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Speak&CallId=345fad34&Text=Hello+Wor" +
"ld&Party=caller\r\n        </pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 564 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("hold-572.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpUnhold\"");

WriteLiteral(">\r\n    <h2>Unhold command</h2>\r\n    <p>\r\n        The Unhold command is used to" +
" put both legs of the call to InCall state.\r\n        It only works if a Hold com" +
"mand was initiated to hold both legs of the call. \r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_unhold_comm" +
"and.png\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> ");

            
            #line 585 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ListCallHint());

            
            #line default
            #line hidden
WriteLiteral("\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> ");

            
            #line 588 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(ThirdPartySendRequestHint("Unhold"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=Unhold&CallId=345fad34\r\n        <" +
"/pre>\r\n    </p>\r\n");

WriteLiteral("    ");

            
            #line 592 "..\..\GUI\Views\HttpTester\Help.cshtml"
Write(DocsHint("speak-579.html"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpAddConfig\"");

WriteLiteral(">\r\n    <h2>AddConfig command</h2>\r\n    <p>\r\n        The AddConfig command adds" +
" a new extension configuration to the system.\r\n    </p>\r\n    <h2>How to use " +
"it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Get an extension, e. g. SIP configuration from the s" +
"ystem with GetConfig command.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Use this XML configuration as template for the new e" +
"xtension, and don\'t forget to define the system unique extension ID.\r\n        " +
"    In this example a SIP extension will be added.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;Config knownType=\"SIPExtensionInfo\"&gt;\r\n        &lt;AuthorizationN" +
"ame&gt;100&lt;/AuthorizationName&gt;\r\n        &lt;Password&gt;100&lt;/Password&g" +
"t;\r\n        &lt;Username&gt;100&lt;/Username&gt;\r\n        &lt;Enabled&gt;true" +
"&lt;/Enabled&gt;\r\n        &lt;ID&gt;100&lt;/ID&gt;\r\n        &lt;UserID&gt;user100" +
"0&lt;/UserID&gt;\r\n    &lt;/Config&gt;\r\n        </pre>\r\n        <b>Step 3:</" +
"b> URL encode (when not using the tester) this XML configuration and set it as t" +
"he ConfigXML parameter of the request, and set the proper ExtensionType, SIP for" +
" example.\r\n        To list available extension types use ListExtensionTypes co" +
"mmand. To add a SIP extension, see the example HTTP request below.\r\n        <p" +
"re");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=AddConfig&ExtensionType=SIP&ConfigXM" +
"L=%3cConfig+knownType%3d%\r\n    22SIPExtensionInfo%22%3e%0d%0a++++%3cAuthorizati" +
"onName%3e200%3c%2fAuthorizationName%3e%0d%0a++++\r\n    %3cPassword%3e200%3c%2fPa" +
"ssword%3e%0d%0a++++%3cUsername%3e200%3c%2fUsername%3e%0d%0a++++%3cEnabl\r\n    e" +
"d%3etrue%3c%2fEnabled%3e%0d%0a++++%3cID%3e200%3c%2fID%3e%0d%0a++%3c%2fConfig%3e\r" +
"\n        </pre>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpGetConfig\"");

WriteLiteral(">\r\n    <h2>GetConfig command</h2>\r\n    <p>\r\n        The GetConfig command reque" +
"sts for an extension configuration in the system.\r\n    </p>\r\n    <h2>How to " +
"use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Get an extension configuration, specified by the Exte" +
"nsionId parameter. You can use the ListExtension command to see an overview of t" +
"he configured extensions, and you can get the extension ID from it.\r\n        <" +
"pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=GetConfig&ExtensionId=100\r\n      " +
"  </pre>\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> The response will return a configuration XML between" +
" &lt;Config&gt;&lt;/Config&gt; nodes, if configuration exists for the specified" +
" extension ID.\r\n        You can use this configuration XML as template for Add" +
"Config or ModifyConfig commands.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;?xml version=\"1.0\" encoding=\"utf-8\"?&gt;\r\n    &lt;Response&gt;\r\n  " +
"    &lt;Config knownType=\"SIPExtensionInfo\"&gt;\r\n        &lt;AuthorizationName" +
"&gt;100&lt;/AuthorizationName&gt;\r\n        &lt;Password&gt;&lt;/Password&gt;\r\n " +
"       &lt;Username&gt;100&lt;/Username&gt;\r\n        &lt;LastIPAddress&gt;192.1" +
"68.113.13:58686 (Udp)&lt;/LastIPAddress&gt;\r\n        &lt;UserAgentName&gt;Bria re" +
"lease 2.2 stamp 45414&lt;/UserAgentName&gt;\r\n        &lt;Enabled&gt;true&lt;/Ena" +
"bled&gt;\r\n        &lt;ID&gt;100&lt;/ID&gt;\r\n        &lt;UserID&gt;user1000&lt;/U" +
"serID&gt;\r\n      &lt;/Config&gt;\r\n      &lt;Code&gt;200&lt;/Code&gt;\r\n      &" +
"lt;Message&gt;Command successfully executed&lt;/Message&gt;\r\n    &lt;/Response&" +
"gt;\r\n        </pre>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpListExtensionTypes\"");

WriteLiteral(">\r\n    <h2>ListExtensionTypes command</h2>\r\n    <p>\r\n        The ListExtensionTypes" +
" command requests for the extension types available in the Ozeki Phone System XE" +
".\r\n    </p>\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Send a HTTP request to get the available extension ty" +
"pes.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=ListExtensionTypes\r\n        </pre>" +
"\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> The response will return a list with the Type element" +
"s. You can use it later to pass as parameter for\r\n        AddConfig or ModifyCo" +
"nfig.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;?xml version=\"1.0\"?&gt;\r\n    &lt;Response xmlns:xsd=\"http://www.w3.o" +
"rg/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"&gt;\r\n " +
"     &lt;Code&gt;200&lt;/Code&gt;\r\n      &lt;Message&gt;Command successfully exe" +
"cuted&lt;/Message&gt;\r\n      &lt;ExtensionTypes&gt;\r\n        &lt;Type&gt;CallQueu" +
"e&lt;/Type&gt;\r\n        &lt;Type&gt;ConferenceRoom&lt;/Type&gt;\r\n        &lt;Type" +
"&gt;SQLAuthenticator&lt;/Type&gt;\r\n        &lt;Type&gt;SQLLogger&lt;/Type&gt;\r\n" +
"        &lt;Type&gt;SQLReporter&lt;/Type&gt;\r\n        &lt;Type&gt;SQLSMS&lt;/Type" +
"&gt;\r\n        &lt;Type&gt;EchoSoundTest&lt;/Type&gt;\r\n        &lt;Type&gt;Email" +
"Service&lt;/Type&gt;\r\n        &lt;Type&gt;ExeLauncher&lt;/Type&gt;\r\n        &l" +
"t;Type&gt;ISDNProvider&lt;/Type&gt;\r\n        &lt;Type&gt;IVRExtension&lt;/Type&gt" +
";\r\n        &lt;Type&gt;APIExtension&lt;/Type&gt;\r\n        &lt;Type&gt;RingingGr" +
"oup&lt;/Type&gt;\r\n        &lt;Type&gt;SIP&lt;/Type&gt;\r\n        &lt;Type&gt;PSTND" +
"evice&lt;/Type&gt;\r\n        &lt;Type&gt;SMPPConnection&lt;/Type&gt;\r\n        " +
"&lt;Type&gt;SMSModem&lt;/Type&gt;\r\n        &lt;Type&gt;Voicemail&lt;/Type&gt;\r\n" +
"        &lt;Type&gt;VoIPProvider&lt;/Type&gt;\r\n        &lt;Type&gt;ChatConsole&lt" +
";/Type&gt;\r\n        &lt;Type&gt;Webphone&lt;/Type&gt;\r\n      &lt;/ExtensionTyp" +
"es&gt;\r\n    &lt;/Response&gt;\r\n        </pre>\r\n    </p>\r\n</div>\r\n\r\n<div" +
"");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpListExtensions\"");

WriteLiteral(">\r\n    <h2>ListExtensions command</h2>\r\n    <p>\r\n        The ListExtensions command" +
" requests for the configured extensions in the system.\r\n    </p>\r\n    <h2>How" +
" to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Send a HTTP request to get the list of configured ex" +
"tension.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=ListExtensions\r\n        </pre>\r\n    <" +
"/p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> The response will return a list with the configured e" +
"xtensions, which from you can get an overview of the configured extensions in Valnolin" +
"eki Phone System XE.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;?xml version=\"1.0\"?&gt;\r\n    &lt;Response xmlns:xsd=\"http://www.w3.o" +
"rg/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"&gt;\r\n " +
"     &lt;Code&gt;200&lt;/Code&gt;\r\n      &lt;Message&gt;Command successfully exe" +
"cuted&lt;/Message&gt;\r\n      &lt;Extensions&gt;\r\n        &lt;ExtensionSummary" +
"&gt;\r\n          &lt;Id&gt;9999&lt;/Id&gt;\r\n          &lt;Type&gt;APIExtension" +
"&lt;/Type&gt;\r\n        &lt;/ExtensionSummary&gt;\r\n        &lt;ExtensionSummary" +
"&gt;\r\n          &lt;Id&gt;9998&lt;/Id&gt;\r\n          &lt;Type&gt;RingingGroup&l" +
"t;/Type&gt;\r\n        &lt;/ExtensionSummary&gt;\r\n        &lt;ExtensionSummary&gt" +
";\r\n          &lt;Id&gt;100&lt;/Id&gt;\r\n          &lt;Type&gt;SIP&lt;/Type&gt;" +
"\r\n        &lt;/ExtensionSummary&gt;\r\n      &lt;/Extensions&gt;\r\n    &lt;/Res" +
"ponse&gt;\r\n        </pre>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpModifyConfig\"");

WriteLiteral(">\r\n    <h2>ModifyConfig command</h2>\r\n    <p>\r\n        The ModifyConfig command" +
" modifies an existing extension configuration in the system.\r\n    </p>\r\n    <" +
"h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Get an extension, e. g. SIP configuration from the s" +
"ystem with GetConfig command. You can use the ListExtension command to see an ov" +
"erview of the configured extensions, and you can get the extension ID from it.\r" +
"\n    </p>\r\n    <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;?xml version=\"1.0\" encoding=\"utf-8\"?&gt;\r\n    &lt;Response&gt;\r\n  " +
"    &lt;Config knownType=\"SIPExtensionInfo\"&gt;\r\n        &lt;AuthorizationName" +
"&gt;100&lt;/AuthorizationName&gt;\r\n        &lt;Password&gt;&lt;/Password&gt;\r\n " +
"       &lt;Username&gt;100&lt;/Username&gt;\r\n        &lt;LastIPAddress&gt;192.1" +
"68.113.13:58686 (Udp)&lt;/LastIPAddress&gt;\r\n        &lt;UserAgentName&gt;Bria re" +
"lease 2.2 stamp 45414&lt;/UserAgentName&gt;\r\n        &lt;Enabled&gt;true&lt;/Ena" +
"bled&gt;\r\n        &lt;ID&gt;100&lt;/ID&gt;\r\n        &lt;UserID&gt;user1000&lt;/U" +
"serID&gt;\r\n      &lt;/Config&gt;\r\n      &lt;Code&gt;200&lt;/Code&gt;\r\n      &" +
"lt;Message&gt;Command successfully executed&lt;/Message&gt;\r\n    &lt;/Response&" +
"gt;\r\n    </pre>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 2:</b> Use this XML configuration as a base to modify the a" +
"lready existing configuration.\r\n        You cannot modify the extension ID, bec" +
"ause it\'s globally unique in the system when an extension is added.\r\n        " +
"    In this example a SIP extension will be modified.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;Config knownType=\"SIPExtensionInfo\"&gt;\r\n        &lt;AuthorizationN" +
"ame&gt;100&lt;/AuthorizationName&gt;\r\n        &lt;Password&gt;100&lt;/Password&g" +
"t;\r\n        &lt;Username&gt;100&lt;/Username&gt;\r\n        &lt;Enabled&gt;true" +
"&lt;/Enabled&gt;\r\n        &lt;ID&gt;100&lt;/ID&gt;\r\n        &lt;UserID&gt;user100" +
"0&lt;/UserID&gt;\r\n    &lt;/Config&gt;\r\n        </pre>\r\n        <b>Step 3:</" +
"b> URL encode (when not using the tester) this XML configuration and set it as t" +
"he ConfigXML parameter of the request, and set the proper ExtensionType, SIP for" +
" example.\r\n        To list available extension type use ListExtensionTypes comm" +
"and. To modify a SIP extension, see the example HTTP request below.\r\n        <" +
"pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=ModifyConfig&ExtensionType=SIP&Config" +
"XML=%3cConfig+knownType%\r\n    3d%22SIPExtensionInfo%22%3e%0d%0a++++%3cAuthorizati" +
"onName%3e100%3c%2fAuthorizationName%3e%0d%0a+\r\n    +++%3cPassword%3esecret%3c%2f" +
"Password%3e%0d%0a++++%3cUsername%3etest%3c%2fUsername%3e%0d%0a++++%\r\n    3cEnab" +
"led%3etrue%3c%2fEnabled%3e%0d%0a++++%3cID%3e100%3c%2fID%3e%0d%0a++++%3cUserID%3eu" +
"ser1000%3\r\n    c%2fUserID%3e%0d%0a+%3c%2fConfig%3e\r\n        </pre>\r\n    </p" +
">\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpRemoveConfig\"");

WriteLiteral(">\r\n    <h2>RemoveConfig command</h2>\r\n    <p>\r\n        The RemoveConfig command" +
" removes an existing extension configuration in the system.\r\n    </p>\r\n    <" +
"h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        <b>Step 1:</b> Get the ID of the extension you want to remove, you ca" +
"n use the ListExtensions command.\r\n    </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n    <b>Step 1:</b> Send a HTTP request to remove the extension specified by" +
" ExtensionId parameter.\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?Command=RemoveConfig&ExtensionId=200\r\n     " +
"   </pre>\r\n    </p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"hidden apiHelp\"");

WriteLiteral(" id=\"helpSendAlarmNotification\"");

WriteLiteral(">\r\n    <h2>SendAlarmNotification command</h2>\r\n    <p>\r\n            The SendAlarmNo" +
"tification command can be used to send an alarm notification with Ademco Contac" +
"t ID protocol.\r\n    </p>\r\n    <img");

WriteLiteral(" class=\"help\"");

WriteLiteral(" src=\"DllResources/DradaRia/GUI/Content/testhelp/http_api_test_alarm not" +
"ification_command.jpg\"");

WriteLiteral(" />\r\n    <h2>How to use it</h2>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        Send an alarm notification using a HTTP request, for example:\r\n   " +
"     <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    http://ozekixepbx.ip:7780/?command=SendAlarmNotification&PhoneNumber=1" +
"00&ApiExtension=9997&AccountNumber=1234&EventCode=401&PartitionNumber=1&ZoneNum" +
"ber=10&ResultUrl=http://yourapp.com/alarmnotification.php\r\n        </pre>\r\n  " +
"  </p>\r\n    <p");

WriteLiteral(" class=\"helpstep\"");

WriteLiteral(">\r\n        GartaTor example for send an alarm notification:\r\n        <pre");

WriteLiteral(" class=\"code\"");

WriteLiteral(">\r\n    &lt;GartaTor&gt;\r\n        &lt;SendAlarmNotification PhoneNumber=\"100" +
"0\" AccountNumber=\"1234\" EventCode=\"401\" PartitionNumber=\"1\" ZoneNumber=\"10\" R" +
"esultUrl=\"http://yourapp.com/alarmnotification.php\"&gt;&lt;/SendAlarmNotificat" +
"ion&gt;\r\n    &lt;/GartaTor&gt;\r\n      </pre>\r\n    </p>\r\n</div>");

        }
    }
}
