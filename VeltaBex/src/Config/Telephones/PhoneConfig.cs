/*
 * Describes a phone seen on the network: its location, model, user agent, configuration page URL
 * and last-seen time. The entity ID is not stored but derived from the location, and two
 * PhoneLocationInfo values count as the same phone when their MACs match or, when either lacks a
 * MAC, when IP and port match.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using VeltaBex.GUI.Telephones;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.Telephones
{
    
    [DataContract]
    [ConfigClass()]
    public class PhoneConfig : EventArgs, IBaseEntityConfig
    {
        [DataMember]
        [ConfigField()]
        public string ID
        {
            // Derived from Location.ID; the setter discards any value, so assigned or deserialized
            // IDs have no effect and a phone without a location has a null ID.
            get
            {
                if (Location == null) return null;
                return Location.ID;
            }
            set
            {
                
            }
        }

        [DataMember]
        [ConfigField()]
        public string SipAccount { get; set; }

        [DataMember]
        [ConfigField()]
        public PhoneModelInfo Model { get; set; }

        [DataMember]
        [ConfigField()]
        public PhoneLocationInfo Location { get; set; }

        [DataMember]
        [ConfigField()]
        public string UserAgent { get; set; }

        [DataMember]
        [ConfigField()]
        public DateTime LastSeen { get; set; }


        [DataMember]
        [ConfigField()]
        public string ConfigUrl { get; set; }

        public PhoneConfig()
            : base()
        {
        }
                       

        public PhoneConfig(string ipAddress, string macAddress, int port, string userAgent, PhoneModelInfo model)           
        {
            Location = new PhoneLocationInfo(ipAddress, macAddress, port);
            Model = model;
            UserAgent = userAgent;
            ConfigUrl = string.Format("http://{0}:{1}", Location.IPAddress, Model!=null?Model.DefaultConfigPort:80);
        }

        public string GetDisplayName()
        {
            if (Model == null) return "Unknown";
            if (string.IsNullOrEmpty(UserAgent)) return Model.Brand;

            // Matches the brand, a separator (dot, space, slash, backslash or hyphen), then the
            // shortest text up to the next separator as group 2: Brand "Foo" and user agent
            // "Foo/X100 fw" give "Foo X100". Without a match, including a brand in different case,
            // only the brand is returned.
            string pattern = string.Format("({0})[\\. /\\\\-](.*?)[\\. /\\\\-]", Model.Brand);
            Match match = Regex.Match(UserAgent, pattern);          
            
            return match.Success ? string.Format("{0} {1}", Model.Brand, match.Groups[2]) : Model.Brand;
        }

        
    }

    [DataContract()]
    [ConfigClass()]
    public class PhoneLocationInfo
    {
        [DataMember()]
        [ConfigField()]
        public string IPAddress { get; private set; }

        [DataMember()]
        [ConfigField()]
        public string MacAddress { get; private set; }

        [DataMember()]
        [ConfigField()]
        public int Port { get; private set; }
    
        public string ID
        {
            // With a MAC the ID is the MAC without hyphens; otherwise it is the IP without dots
            // followed by the port, so segments a.b.c.d with port p give "abcdp".
            get { return MacAddress != null ? MacAddress.Replace("-", "") : IPAddress.Replace(".", "") + Port; }
            set { }
        }

        public PhoneLocationInfo(string ipAddress, string macAddress, int port)
        {
            MacAddress = macAddress;
            IPAddress = ipAddress;
            Port = port;
        }

        public PhoneLocationInfo() { }

        public override string ToString()
        {
            return string.Format("{0}:{1}", IPAddress, Port);
        }

        public override bool Equals(object obj)
        {
            PhoneLocationInfo locationInfo = obj as PhoneLocationInfo;
            if (locationInfo == null) return false;
            // The MAC decides only when both sides have one, and it is an exact case-sensitive
            // string match.
            if (MacAddress != null && locationInfo.MacAddress != null)
            {
                return MacAddress.Equals(locationInfo.MacAddress);
            }
            return locationInfo.IPAddress.Equals(IPAddress) && locationInfo.Port == Port;
        }

        public override int GetHashCode()
        {
            // Equals may match on the MAC alone or on IP and port alone, so no field is shared by
            // all equal instances; a constant keeps hashing consistent with Equals.
            return 0;
        }
    }
}
