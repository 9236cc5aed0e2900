/*
 * Settings record, also usable as event arguments, holding a config version written as an
 * attribute and the versions already notified, a list that starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace EltaTor.Config
{
    public class UpgradeNotification : EventArgs, IConfig
    {
        [ConfigField(IsAttribute = true)]
        public string ConfigVersion { get; set; }
        public List<Version> NotifiedVersions;

        public UpgradeNotification()
        {
            NotifiedVersions = new List<Version>();
        }
    }
}
