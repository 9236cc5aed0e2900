/*
 * Holds one blacklist rule as a grid row, with its addresses already flattened to a single string.
 */
using System;
using EltaTor;
using EltaTor.Templates.Grid;

namespace ZenvoNo.GUI.Security.BlacklistEntry
{
    public class BlacklistEntry : IGridControlItem
    {
        public BlacklistEntry(string id, string profile_name, string hosts_or_ips, DateTime expiration_datetime,
                              string description, ActionLink config_link, bool enabled)
        {
            ID = id;
            ProfileName = profile_name;
            HostsOrIPs = hosts_or_ips;
            ExpirationDate = expiration_datetime;
            Description = description;
            ConfigLink = config_link;
            Enabled = enabled;
        }

        /// <summary>
        /// ID and ConfigLink can only be set by the constructor, while the other fields stay
        /// writable.
        /// </summary>
        public ActionLink ConfigLink { get; private set; }
        public String ID { get; private set; }
        public String ProfileName { get; set; }
        public string HostsOrIPs { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
    }
}
