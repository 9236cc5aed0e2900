/*
 * Collects the web addresses of the online setup guides as public string constants, one per
 * feature area such as extensions, SQL integrations and dialplan routing. Nothing here builds or
 * checks an address; callers read the constants directly, and the class holds no state.
 */
namespace VeltaBex.Util
{
    /// <summary>
    /// Every member is const, so the class carries no instance data and is used only through its
    /// type name; creating an instance adds nothing.
    /// </summary>
    public class OzekiPhoneGuides
    {
        /// <summary>
        /// Every other constant spells the host out in full instead of being built from baseUrl, so
        /// moving the site means editing each literal, not just this one.
        /// </summary>
        public const string baseUrl = "http://www.pbxguides.example";

        /// <summary>
        /// As const fields, these values are copied into any referencing assembly at compile time,
        /// so changing one requires recompiling those callers too.
        /// </summary>
        public const string ApiExtension = "http://www.pbxguides.example/-net-api-684.html";

        public const string HttpApiExtension = "http://www.pbxguides.example/how-to-setup-http-api-in-your-pbx-137.html";

        /// <summary>
        /// The Sql-prefixed constants group the database-related features: authentication, logging,
        /// call and message reporting, SMS and calls.
        /// </summary>
        public const string SqlAuth = "http://www.pbxguides.example/voip-how-to-setup-database-authenticator-1417.html";

        public const string SqlLog = "http://www.pbxguides.example/voip-how-to-setup-database-logger-1418.html";

        public const string SqlCallReport = "http://www.pbxguides.example/voip-how-to-setup-call-reporter-1414.html";

        public const string SqlMessageReport = "#";

        public const string SqlSms = "http://www.pbxguides.example/voip-how-to-setup-sql-sms-1415.html";

        public const string SqlCall = " http://www.pbxguides.example/voip-how-to-setup-sql-gartator-1416.html";

        /// <summary>
        /// Holds the bare site root, the same value as baseUrl, rather than a specific page
        /// address.
        /// </summary>
        public const string Security = "http://www.pbxguides.example";

        public const string GartatorReferencebook = "http://www.pbxguides.example/voip-reference-book-of-gartator-the-xml-language-254.html";

        public const string GartatorExampleSolutions = "http://www.pbxguides.example/voip-quick-start-guide-for-phone-system-xe-voip-pbx-826.html";

        /// <summary>
        /// Also the bare site root, like Security.
        /// </summary>
        public const string CCTVCamera = "http://www.pbxguides.example";

        public const string MessageHistory = "http://www.pbxguides.example/voip-messages-1459.html";

        public const string SmsReporter = "http://www.pbxguides.example/voip-message-reporter-1460.html";

        public const string CallRecording = "http://www.pbxguides.example/voip-how-to-setup-call-recording-in-phone-system-xe-727.html";

        /// <summary>
        /// Most constants from here to DialerExtension name a kind of extension, line or service
        /// the system can host, each paired with its setup guide.
        /// </summary>
        public const string EchoSoundExtension = "http://www.pbxguides.example/echo-test-738.html";

        public const string IVRExtension = "http://www.pbxguides.example/voip-how-to-make-ivr-with-ivr-extension-in-phone-system-xe-pbx-1142.html";

        public const string RingingGroup = "http://www.pbxguides.example/ring-group-734.html";

        public const string ConferenceRoom = "http://www.pbxguides.example/conference-735.html";

        public const string EmailExtension = "http://www.pbxguides.example/e-mail-service-736.html";

        public const string CallQueue = "http://www.pbxguides.example/call-queue-728.html";

        public const string ExeLauncherExtension = "http://www.pbxguides.example/exe-ivr-623.html";

        public const string ISDNExtension = "http://www.pbxguides.example/how-to-connect-to-isdn-lines-451.html";

        public const string SIPExtension = "http://www.pbxguides.example/desktop-voip-phones-716.html";

        public const string SIPTrunk = "http://www.pbxguides.example/analog-phone-lines-718.html";

        public const string SMPPExtension = "http://www.pbxguides.example/voip-how-to-provide-an-sms-service-to-your-customers-1151.html";

        public const string SMSModem = "http://www.pbxguides.example/gsm-modem-connection-611.html";

        public const string VoicemailExtension = "http://www.pbxguides.example/voicemail-729.html";

        public const string WebphoneExtension = "http://www.pbxguides.example/voip-how-to-install-a-webphone-extension-in-the-phone-system-xe-pbx-1152.html";

        /// <summary>
        /// Like ApiExtension and HttpApiExtension, this points to a programming-interface guide
        /// rather than a feature setup page.
        /// </summary>
        public const string JavascriptApi = "http://www.pbxguides.example/voip-part1-javascript-example-on-sending-sms-making-voip-calls-745.html";

        public const string OperatorExtension = "http://www.pbxguides.example/voip-how-to-install-a-webphone-extension-in-the-phone-system-xe-pbx-1152.html";

        public const string VoIPExtension = "http://www.pbxguides.example/voip-telephone-networks-720.html";

        public const string DialerExtension = "http://www.pbxguides.example/voip-how-to-create-a-dialer-extension-on-phone-system-xe-pbx-1156.html";

        public const string Addressbook = "http://www.pbxguides.example/voip-addressbook-1413.html";

        /// <summary>
        /// The four dialplan constants cover outbound, inbound, missed-call and message routing,
        /// each with its own guide page.
        /// </summary>
        public const string DialPlanOutboundRouting = "http://www.pbxguides.example/voip-how-to-setup-call-routing-for-outbound-calls-in-phone-system-xe-pbx-769.html";

        public const string DialPlanInboundRouting = "http://www.pbxguides.example/voip-how-to-setup-call-routing-for-inbound-calls-in-phone-system-xe-pbx-768.html";

        public const string DialPlanMissedCallRouting = "http://www.pbxguides.example/voip-how-to-setup-call-routing-for-missed-calls-in-phone-system-xe-pbx-770.html";

        public const string DialPlanMessageRouting = "http://www.pbxguides.example/voip-how-to-setup-call-routing-for-messages-in-phone-system-xe-pbx-771.html";
    }
}
