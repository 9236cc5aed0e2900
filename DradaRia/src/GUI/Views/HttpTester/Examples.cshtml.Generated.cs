#pragma warning disable 1591

namespace DradaRia.GUI.Views.HttpTester {
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\GUI\Views\HttpTester\Examples.cshtml"
    using System.Web.Mvc.Razor;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    #line 6 "..\..\GUI\Views\HttpTester\Examples.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 3 "..\..\GUI\Views\HttpTester\Examples.cshtml"
    using DradaRia.GUI;
    
    #line default
    #line hidden
    using EltaTor;
    
    #line 4 "..\..\GUI\Views\HttpTester\Examples.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/HttpTester/Examples.cshtml")]
    public class Examples : System.Web.Mvc.WebViewPage<object> {
        public Examples() {
        }
        public override void Execute() {
WriteLiteral("<textarea class=\"hidden\" id=\"exampleBasic1\">\r\n<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
"<Response>\r\n\t<Delay>1</Delay>\r\n\t<Speak>Congratulations, this is your first GARTATOR Resp" +
"onse command.</Speak>\r\n\t<Delay>1</Delay>\r\n\t<Speak>For more information on GARTATOR syntax" +
", visit www.pbx-docs.example </Speak>\r\n</Response>\r\n</textarea>\r\n\r\n<textarea class=\"hidden\" i" +
"d=\"exampleBasic2\">\r\n<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Response>\r\n\t<Speak>Hello! You " +
"will hear a sample audio file\r\n\t\t\tdownloaded from the internet. You need active inte" +
"rnet connection.\r\n\t\t\tPlease wait while the file is being downloaded. </Speak>\r\n\t<!-- Wav" +
" or MP3 file will be downloaded and cached for later use based -->\r\n\t<!-- on server and P" +
"hone System settings -->\r\n\t<Play>http://www.signalogic.com/melp/EngSamples/Orig/ENG_M.wa" +
"v</Play>\r\n\r\n\t<!-- A local file can also be provided. To try it out please set -->\r\n\t<!-- a " +
"wav or mp3 file specify the path below, existing on the-->\r\n\t<!-- Ozeki Phone System machin" +
"e. Then remove the comment -->\r\n\t<!-- signs from the Play section.\t-->\r\n\t<!-- Note: when a relativ" +
"e path provided, it will be searched in -->\r\n\t<!-- Ozeki Phone System directory, in Content/" +
"Dynamic directory -->\r\n\r\n\t<!-- <Play>c:\\testsound.wav</Play> -->\r\n</Response>\r\n</textarea>\r\n\r\n<tex" +
"tarea class=\"hidden\" id=\"exampleBlindTransfer\">\r\n<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Resp" +
"onse>\r\n\t<Delay>1</Delay>\r\n\t<Speak>Hello, you will be transferred to another extension. " +
"Good bye! </Speak>\r\n\t<!-- The call will be blind transferred to another extension.\r\n\t\t\tTo " +
"try it please configure an extension (e. g. SIP extension) in\r\n\t\t\tthe system, register an" +
"d set the extension IDfor the command. -->\r\n\t<BlindTransfer>101</BlindTransfer>\r\n\t<!-- If " +
"blind transfer fails, the following commands will be executed -->\r\n\t<Speak>Sorry, but blind" +
" transfer failed. Please setup an extension in the system. </Speak>\r\n</Response>\r\n</textarea>" +
"\r\n\r\n<textarea class=\"hidden\" id=\"exampleSendSms\">\r\n<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r" +
"\n<Response>\r\n\t<Delay>1</Delay>\r\n\t<Speak>Hello, a test SMS will be sent.</Speak>\r\n\t<!-- To" +
" try out SMS sending, please set an SMS outside line and dialplan rules. -->\r\n\t<SendSms recipi" +
"ent=\"55501234\">Hello from Ozeki Phone System XE! </SendSms>\r\n\t<Delay>1</Delay>\r\n</Response>\r\n<" +
"/textarea>\r\n\r\n\r\n<textarea class=\"hidden\" id=\"exampleBasicIVR\">\r\n<?xml version=\"1.0\" encodin" +
"g=\"UTF-8\"?>\r\n<Response>\r\n\t<Delay>1</Delay>\r\n\t<!-- Defining a simple IVR. Messages will be r" +
"epeated after 10 seconds. -->\r\n\t<UserInput timeout=\"10\" repeat=\"true\">\r\n\t\t<InitialCommands>\r\n" +
"\t\t\t<Speak>Welcome to the Ozeki Phone System XE IVR.</Speak>\r\n\t\t\t<Speak>To send an SMS, p" +
"ress 1.</Speak>\r\n\t\t\t<Speak>To hear some more information, press 2.</Speak>\r\n\t\t\t<Speak>T" +
"o transfer the call to another number, press 3.</Speak>\r\n\t\t</InitialCommands>\r\n\t\t<Inputs>" +
"\r\n\t\t\t<Input key=\"1\">\r\n\t\t\t\t<!-- To try out SMS sending, please set an -->\r\n\t\t\t<!-" +
"- SMS outside line and dialplan rules. -->\r\n\t\t\t\t<Speak>A test SMS will be sent.</Speak>" +
"\r\n\t\t\t\t<SendSms recipient=\"55501234\">Hello from Ozeki Phone System XE! </SendSms>\r\n\t\t\t</I" +
"nput>\r\n\t\t\t<Input key=\"2\">\r\n\t\t\t\t<Speak>You pressed button 2. For more information " +
"\r\n\t\t\t\t\t\ton GARTATOR syntax, visit www.pbx-docs.example </Speak>\r\n\t\t\t</Input>\r\n\t\t\t<Input ke" +
"y=\"3\">\r\n\t\t\t\t<BlindTransfer>101</BlindTransfer>\r\n\t\t\t\t<Speak>Sorry, but blind transfe" +
"r failed to extension 101.\r\n\t\t\t\tPlease setup an extension in the system. </Speak>\r\n\t\t\t</" +
"Input>\r\n\t\t</Inputs>\r\n\t</UserInput>\r\n\t<Speak>Good bye.</Speak>\r\n</Response>\r\n</textarea>\r\n" +
"\r\n<textarea class=\"hidden\" id=\"exampleAdvancedIVR\">\r\n<?xml version=\"1.0\" encoding=\"UT" +
"F-8\"?>\r\n<Response>\r\n\t<Delay>1</Delay>\r\n\t<!-- Defining a simple IVR. Messages will be rep" +
"eated after 10 seconds. -->\r\n\t<UserInput timeout=\"10\" repeat=\"true\">\r\n\t\t<InitialCommands>\r" +
"\n\t\t\t<Speak>Welcome to the Ozeki Phone System XE IVR.</Speak>\r\n\t\t\t<Speak>To send an SMS, p" +
"ress 1.</Speak>\r\n\t\t\t<Speak>To go to another menu, press 2.</Speak>\r\n\t\t\t<Speak>To transfe" +
"r the call to another number, press 3.</Speak>\r\n\t\t</InitialCommands>\r\n\t\t<Inputs>\r\n\t\t\t<In" +
"put key=\"1\">\r\n\t\t\t\t<!-- To try out SMS sending, please set an-->\r\n\t\t\t\t<!-- SMS outside" +
" line and dialplan rules. -->\r\n\t\t\t\t<Speak>A test SMS will be sent.</Speak>\r\n\t\t\t\t<SendSms " +
"recipient=\"55501234\">Hello from Ozeki Phone System XE! </SendSms>\r\n\t\t\t</Input>\r\n\t\t\t<Input" +
" key=\"2\">\r\n\t\t\t\t<!-- Another level in the IVR menu system. A back key -->\r\n\t\t\t\t<!-- can be" +
" specified to return to the previous menu. -->\r\n\t\t\t\t<UserInput timeout=\"10\" repeat=\"true\" ba" +
"ckKey=\"*\">\r\n\t\t\t\t\t<InitialCommands>\r\n\t\t\t\t\t\t<Speak>This is another menu in the IVR system" +
".</Speak>\r\n\t\t\t\t\t\t<Speak>You can press 8 or 9 to test. </Speak>\r\n\t\t\t\t\t\t<Speak>You can re" +
"turn to previous menu with *.</Speak>\r\n\t\t\t\t\t</InitialCommands>\r\n\t\t\t\t\t<Inputs>\r\n\t\t\t\t\t\t<In" +
"put key=\"8\">\r\n\t\t\t\t\t\t\t<Speak>You pressed button 8.</Speak>\r\n\t\t\t\t\t\t</Input>\r\n\t\t\t\t\t\t<Inpu" +
"t key=\"9\">\r\n\t\t\t\t\t\t\t<Speak>You pressed button 9.</Speak>\r\n\t\t\t\t\t\t</Input>\r\n\t\t\t\t\t</Inputs>" +
"\r\n\t\t\t\t</UserInput>\r\n\t\t\t</Input>\r\n\t\t\t<Input key=\"3\">\r\n\t\t\t\t<BlindTransfer>101</BlindTran" +
"sfer>\r\n\t\t\t\t<Speak>Sorry, but blind transfer failed to extension 101.\r\n\t\t\t\t\t\tPlease setup" +
" an extension in the system. </Speak>\r\n\t\t\t</Input>\r\n\t</Inputs>\r\n\t</UserInput>\r\n\t<Speak" +
">Good bye.</Speak>\r\n\t<Delay>1</Delay>\r\n</Response>\r\n</textarea>");
        }
    }
}
#pragma warning restore 1591
