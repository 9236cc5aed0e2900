/*
 * Declares marker attributes that carry data only: ConfigClassAttribute for classes and structs,
 * and ConfigFieldAttribute and ConfigIgnoreFieldAttribute for properties and fields; a new
 * ConfigClassAttribute has no Name and AllField true.
 */
using System;

namespace GarmeNia.Settings.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class ConfigClassAttribute : Attribute
    {
        public ConfigClassAttribute()
        {
            Name = null;
            AllField = true;
        }

        public String Name { get; set; }
        public bool AllField { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ConfigFieldAttribute : Attribute
    {
        public string Name;
        public bool IsRequired;
        public bool IsAttribute;
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ConfigIgnoreFieldAttribute : Attribute
    {
    }
}
