/*
 * Named set of time periods stored as one config entity. Each new instance gets a fresh ID from
 * UniqueIdGenerator, the default name "Time profile" and an empty Periods list ready for adding.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;
using EltaTor.ConfigGenerator;

namespace VeltaBex.Config.TimeProfiles
{
    [ConfigClass()]
    [DataContract()]
    public class TimeProfile : EventArgs, IBaseEntityConfig
    {
        [DataMember()]
        public string ID { get; set; }

        [DataMember()]
        public string ProfileName { get; set; }

        [DataMember()]
        public string Description { get; set; }

        [DataMember()]
        public List<TimePeriod> Periods { get; set; }

        public TimeProfile()
        {
            ID = UniqueIdGenerator.GenerateId();
            ProfileName = "Time profile";

            Periods = new List<TimePeriod>();
        }
    }
}
