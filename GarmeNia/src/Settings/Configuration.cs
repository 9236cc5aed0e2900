/*
 * Base configuration type stored under the name "Configuration", with all fields included and a
 * required ConfigVersion written as an attribute; it derives from EventArgs so instances can serve
 * as event data.
 */
using System;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;

namespace GarmeNia.Settings
{
	[ConfigClass(Name = ConfigName, AllField = true)]
	[DataContract()]
	public class Configuration : EventArgs, IConfig
	{
        public const string ConfigName = "Configuration";

        [ConfigField(IsRequired=true, IsAttribute = true)]
        public string ConfigVersion { get; set; }
	}
}
