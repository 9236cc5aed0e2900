/*
 * Defines one IP blacklist rule as a serializable config, plus the logic that tests an address
 * against it. Each entry in HostsOrIPs is either a single address, matched as exact text, or a
 * start-end range split on '-' and compared numerically through IsInRange. ToBlacklistEntry
 * flattens the rule into the grid row type, joining the addresses with GetHostOrIPs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using ZenvoNo.GUI.Security.BlacklistEntry;
using VeltaBex.Config;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;
using EltaTor;

namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    [ConfigClass]
    [DataContract]
    public class BlacklistEntryConfig : EventArgs, IBaseEntityConfig
    {
        public BlacklistEntryConfig() : this(null)
        {

        }

        public BlacklistEntryConfig(string id)
        {
            // A null or empty id gets a freshly generated one, so the parameterless constructor
            // always yields a new ID.
            this.ID = string.IsNullOrEmpty(id) ? UniqueIdGenerator.GenerateId() : id;
            ProfileName = "Custom rule";
            Enabled = true;
            // The default expiry is one hour ahead with seconds cut off: 37 seconds past the
            // minute becomes 0, while milliseconds are kept.
            ExpirationDate = DateTime.Now.AddHours(1);
            ExpirationDate =
                ExpirationDate.AddSeconds(-ExpirationDate.Second);
        }

        public BlacklistEntryConfig(string profile_name, List<string> blocked_ip_addresses, DateTime expiration_date,
                                    string description) : this(null)
        {
            Enabled = true;
            ProfileName = profile_name;
            ExpirationDate = expiration_date;
            ExpirationDate = ExpirationDate.AddSeconds(-ExpirationDate.Second);
            HostsOrIPs = blocked_ip_addresses;
            Description = description;
        }

        [DataMember]
        public String ID { get; set; }
        [DataMember]
        public String ProfileName { get; private set; }
        [DataMember]
        public List<string> HostsOrIPs { get; set; }
        [DataMember]
        public DateTime ExpirationDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Equality rests on ID alone, so two rules with different addresses but the same ID
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            BlacklistEntryConfig b = obj as BlacklistEntryConfig;
            if (b == null) return false;
            return ID == b.ID;
        }

        public string GetHostOrIPs()
        {
            StringBuilder _sb = new StringBuilder();
            if (HostsOrIPs == null) return _sb.ToString();
            foreach (string host_or_ip in HostsOrIPs)
            {
                if (_sb.Length > 0)
                    _sb.Append(", ");
                _sb.Append(host_or_ip);
            }
            return _sb.ToString();
        }

        public BlacklistEntry ToBlacklistEntry()
        {
            // The row's Configure link opens BlacklistEntryCreator's Index for this rule's ID.
            ActionLink _settings_link = new ActionLink("Configure", "Index", "BlacklistEntryCreator", new { id = ID });
            return new BlacklistEntry(ID, ProfileName, GetHostOrIPs(), ExpirationDate, Description, _settings_link, Enabled);
        }

        public static bool IsInRange(string startIpAddr,string endIpAddr ,string address)
        {
            long start = BitConverter.ToUInt32(IPAddress.Parse(startIpAddr).GetAddressBytes().Reverse().ToArray(), 0);
            long end = BitConverter.ToUInt32(IPAddress.Parse(endIpAddr).GetAddressBytes().Reverse().ToArray(), 0);
            long ip = BitConverter.ToUInt32(IPAddress.Parse(address).GetAddressBytes().Reverse().ToArray(), 0);
            return ip >= start && ip <= end;
        }

        public bool Contains(string ip_address)
        {
            if (HostsOrIPs == null) return false;
            for (int i = 0; i < HostsOrIPs.Count; i++)
            {
                // An entry without '-' is a single address and must equal the given text exactly.
                if (HostsOrIPs[i].IndexOf('-') <= -1)
                {
                    if (HostsOrIPs[i] == ip_address)
                        return true;
                }
                else
                {
                    // Only an entry that splits into exactly two parts is treated as a range; a
                    // part that is not an address makes IPAddress.Parse throw out of Contains.
                    var _range = HostsOrIPs[i].Split('-');
                    if (_range.Length == 2 && IsInRange(_range[0], _range[1], ip_address))
                        return true;
                }
            }
            return false;
        }
    }
}
