using System;

namespace EltaTor.ConfigGenerator.Attributes
{
    /// <summary>
    /// Puts a config form field into the named group, shown with the description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class GroupAttribute : Attribute
    {
        public string GroupName { get; set; }

        public string Description { get; set; }

        public GroupAttribute()
        {
        }

        public GroupAttribute(string name, string description = null)
        {
            GroupName = name;
            Description = description;
        }
    }
}
