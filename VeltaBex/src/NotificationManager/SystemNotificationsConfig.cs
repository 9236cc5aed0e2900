/*
 * Serializable notification profile: which events to report, to which destinations, through which
 * notification type, and whether to aggregate over an interval.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.Config;
using VeltaBex.Message.SMS;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;
using EltaTor.Templates.Grid;

namespace VeltaBex.NotificationManager
{
    [DataContract]
    [ConfigClass]
    public class SystemNotificationsConfig : EventArgs, IBaseEntityConfig, IGridControlItem
    {
        /// <summary>
        /// A new profile gets a fresh ID and starts enabled and active. Aggregate and every event
        /// flag start false, and Destinations stays null until set; DataContract deserialization
        /// does not call this constructor, so loaded instances take all values from the stored
        /// data.
        /// </summary>
        public SystemNotificationsConfig()
        {
            ID = UniqueIdGenerator.GenerateId();
            Enabled = true;
            Active = true;
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public bool Aggregate { get; set; }

        [DataMember]
        public TimeIntervals AggregationInterval { get; set; }

        /// <summary>
        /// Stays at the default DateTime until assigned.
        /// </summary>
        [DataMember]
        public DateTime LastSendDate { get; set; }

        #region IBaseEntityConfig member

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool Active { get; set; }

        #endregion

        #region IGridControlItem member

        [DataMember]
        public string ProfileName { get; set; }

        [DataMember]
        public NotificationType NotificationType { get; set; }

        [DataMember]
        public List<String> Destinations { get; set; }

        [DataMember]
        public bool OutsideLineStateChanged { get; set; }

        [DataMember]
        public bool ExtensionStateChanged { get; set; }

        [DataMember]
        public bool NewVersionAvailable { get; set; }

        [DataMember]
        public bool FailedLoginAttempt { get; set; }

        [DataMember]
        public bool LowDiskSpace { get; set; }

        [DataMember]
        public bool SecurityViolation { get; set; }
        #endregion
    }
}
