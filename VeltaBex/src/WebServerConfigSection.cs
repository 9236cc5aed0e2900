/*
 * Holds the configuration section name, PBX, as a constant.
 */
using System.ComponentModel.DataAnnotations;
using GarmeNia.Settings.Attributes;


namespace VeltaBex
{
    public static class WebServerConfigSection
    {
        public const string ConfigSectionName = "PBX";
    }
}
