/*
 * Builds one row of the phone grid from a PhoneConfig, turning missing values into placeholders
 * and turning the web interface and configure actions into javascript: links.
 */
using VeltaBex.Config.Telephones;
using EltaTor;
using EltaTor.Templates.Grid;
using System;
using System.Web;

namespace OzTelephonePlugin.GUI.Models
{
//This class contains the data given out by the GridController.
    public class TelephoneGridModel : IGridControlItem
    {
        private string _id;

        public string ID
        {
            get { return _id; }
            // The setter discards values, so the row ID is the location ID kept in _id.
            set { }
        }

        public ActionLink SipAccount { get; set; }

        public string Model{ get; set; }

        public string IPAddress { get; set; }

        public string MacAddress { get; set; }

        public string UserAgent { get; set; }

        public DateTime LastSeen { get; set; }

        public ActionLink ConfigUrl { get; set; }

        public ActionLink Configure { get; set; }


        public TelephoneGridModel(PhoneConfig config)
        {

            ID = config.ID;
            Model = config.GetDisplayName();
            MacAddress = config.Location.MacAddress ?? "Unresolved";
            UserAgent = String.IsNullOrEmpty(config.UserAgent)? "Unknown": HttpUtility.HtmlEncode(config.UserAgent);
            LastSeen = config.LastSeen;
            IPAddress = config.Location.ToString();
            _id = config.Location.ID;
            SipAccount = new ActionLink(config.SipAccount, string.Format("/SIPExtensionDetails/DetailsIndex?id={0}", config.SipAccount));
            if (config.Model != null)
            {
                // The link appears only for phones with a known model and opens the stored URL,
                // falling back to the bare IP address.
                ConfigUrl = new ActionLink("Open web interface", string.Format("javascript:launchPhoneInterface('{0}')", ToScriptArgument(!string.IsNullOrEmpty(config.ConfigUrl) ? config.ConfigUrl: config.Location.IPAddress)));
            }
            Configure = new ActionLink("Configure", string.Format("javascript:loadConfigForm('{0}')", ToScriptArgument(config.Location.ID)));

        }

        private static string ToScriptArgument(string value)
        {
            // Escapes quotes and backslashes for the single-quoted script argument, then turns %
            // into %25 because a javascript: link is percent-decoded before it runs; e.g. 50%
            // becomes 50%25 and decodes back to 50%. Null gives an empty argument.
            return HttpUtility.JavaScriptStringEncode(value ?? string.Empty).Replace("%", "%25");
        }

    }
}
