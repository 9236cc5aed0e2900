/*
 * Collects the fixed texts and icon paths for SIP extensions, plus a helper that builds the logger
 * name for a SIP extension. The ring group config generator compares an extension's display type
 * with DisplayName. On a match it looks up the assigned user, so that the user's full name can
 * appear in the member label.
 */
namespace ZenvoNo.GUI.SIPExtension
{
    internal class SIPConstants
    {
        public const string DisplayName = "SIP extension";
        public const string LongDescription = @"A SIP extension is a set of SIP registration data (username, ...) that can be assigned to a VoIP end point (physical telephone set, softphone etc.). It is used in the PBX for the authentication of the assigned end point.";
        public const string ShortDescription = "A SIP extension can be used to connect a desktop VoIP phone or a Softphone.";
        public const string Information = "A SIP extension is a set of SIP registration data (username, ...) that can be assigned to a VoIP end point (physical telephone set, softphone etc.). It is used in the PBX for the authentication of the assigned end point. ";
        public const string CategoryIcon = "DllResources/ZenvoNo/GUI/Content/extension_sip.png";
        public const string HomeEnabledIcon = "DllResources/ZenvoNo/GUI/Content/extension_sip_ok.png";
        public const string HomeDisabledIcon = "DllResources/ZenvoNo/GUI/Content/extension_sip_disable.png";
        public const string HomeDisconnectedIcon = "DllResources/ZenvoNo/GUI/Content/extension_sip_error.png";
        public const string HomePlainIcon = "DllResources/ZenvoNo/GUI/Content/extension_sip_plain.png";

        /// <summary>
        /// For id "201" this returns "Extension.SIP.201", which keeps SIP logs apart from the
        /// "Extension.RingGroup." loggers.
        /// </summary>
        public static string GetLoggerName(string id)
        {
            return "Extension.SIP." + id;
        }
    }
}
