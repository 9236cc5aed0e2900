/*
 * Serves the web editor page for the dial plan routing script by filling in the hooks of the
 * generic JavaScript editor controller. The base class loads, saves and tests the script through
 * the dial plan editor GUI service given as its type argument. This class supplies only the
 * controller name, which is also the script file name, the view for the test form, the page header
 * and a starter script. The starter script is shown when no saved file exists yet.
 */
namespace VelneZa.DialPlan
{
    using VelneZa.GUI.JsEditor;

    using EltaTor;

    [ControllerExport(Name)]
    public class DialPlanInterceptorController : BaseJavascriptEditorController<IDialPlanJavascriptEditorGuiService>
    {
        /// <summary>
        /// Used both as the controller's export name and as the script file name. The interceptor
        /// service reads the file by its own literal "DialPlanInterceptor", so the two must stay
        /// equal or the editor and the router will use different files.
        /// </summary>
        public const string Name = "DialPlanInterceptor";

        protected override string JavascriptSourceFileName
        {
            get
            {
                // The base controller appends ".js" and puts the file under Scripts, giving
                // Scripts/DialPlanInterceptor.js.
                return Name;
            }
        }

        protected override string TestViewLocation
        {
            get
            {
                // Passed into the editor model, so the editor page can render the test form from
                // this view.
                return "~/GUI/Views/DialPlanTester.cshtml";
            }
        }

        protected override string DefaultJavascriptSource
        {
            get
            {
                // Only the country code example is live code, because its opening block comment
                // closes straight after the title. The extension and user examples sit inside
                // block comments and serve as templates. In the live example, a caller whose
                // country code resolves to 'DE' goes to 9999, 'US' goes to 9998, and an unknown or
                // other code goes to 9997. The console.log calls work at run time because the
                // interceptor adds a console instance to the prelude for real runs and tests.
                return "\r\n/**\r\n* Example to route incoming calls by country code\r\n*/\r\n\r\n" +
                    "//Get the country code information from the callerid.\r\n" +
                    "var phoneCountryCode = CountryCodeService.getCountryCodeByPhoneNumber(routeInfo.CallerId);\r\n\r\n" +
                    "//If no country code information found, route to 9997\r\n" +
                    "if(phoneCountryCode == null) {\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\t\r\n" +
                    "}\r\n\r\n" +
                    "console.log('Country code settings found');\r\n" +
                    "//If the phone number originates from Germany, route to extension 9999.\r\n" +
                    "if(phoneCountryCode.Alpha2CountryCode == 'DE') {\r\n" +
                    "    console.log('routing to 9999');\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9999', 10);\r\n" +
                    "}\r\n" +
                    "//If the phone number originates from the United States, route to extension 9998.\r\n" +
                    "else if(phoneCountryCode.Alpha2CountryCode == 'US') {\r\n" +
                    "    console.log('routing to 9998');\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9998', 10);\r\n" +
                    "}\r\n\r\n" +
                    "//You can see a full list of ISO alpha 2 country codes here:\r\n" +
                    "//http://www.nationsonline.org/oneworld/country_code_list.htm\r\n" +
                    "//Or you can use the 'Country' property for the full country name\r\n" +
                    "//Or the 'Language' property for the primary language in the specified country.\r\n\r\n" +
                    "//Route to 9997 by default\r\n" +
                    "console.log('Using default route destination 9997');\r\n" +
                    "return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\r\n\r\n" +
                    "/**\r\n* Example to route incoming calls by extension\r\n\r\n" +
                    "//Get the extension information from the dialed number.\r\n" +
                    "var extension = ExtensionInfoService.getExtensionById(routeInfo.DialedNumber);\r\n\r\n" +
                    "//If no extension found, route to 9997.\r\n" +
                    "if(extension == null) {\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\r\n" +
                    "}\r\n" +
                    "//If the called extension is a SIP extension\r\n" +
                    "else if(extension.ExtensionConnectionType == 'Extension' && extension.ExtensionType == 'SIP extension') {\r\n" +
                    "\t//If the called extension is 9998, route to 9999 instead.\r\n" +
                    "\tif(extension.ExtensionId == '9998') {\r\n" +
                    "\t\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9999', 10);\r\n" +
                    "\t}\r\n" +
                    "\t//If the called extension is 9999, route to 9998 instead.\r\n" +
                    "\telse if(extension.ExtensionId == '9999') {\r\n" +
                    "\t\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9998', 10);\r\n" +
                    "\t}\r\n" +
                    "} \r\n\r\n" +
                    "//Route to 9997 by default\r\n" +
                    "return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\r\n" +
                    "*/\r\n\r\n" +
                    "/**\r\n* Example to route incoming calls by user.\r\n\r\n" +
                    "//Get the user information from the dialed number.\r\n" +
                    "var user = UserInfoService.getUserByDevice(routeInfo.DialedNumber);\r\n\r\n" +
                    "//If no user found, route to 9997\r\n" +
                    "if(user == null) {\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\r\n" +
                    "}\r\n\r\n" +
                    "//If the called extension belongs to testuser1, route to 9998 instead.\r\n" +
                    "if(user.Username == 'testuser1') {\r\n" +
                    "\treturn new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9998', 10);\r\n" +
                    "}\r\n\r\n" +
                    "//Route to 9997 by default\r\n" +
                    "return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);\r\n" +
                    "*/\r\n";
            }
        }

        protected override string Header
        {
            get
            {
                // Title shown at the top of the editor page.
                return "Dial plan interceptor";
            }
        }
    }
}
