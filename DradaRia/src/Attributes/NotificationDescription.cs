/*
 * Class-level attribute that records a notification's name, description and command category, all
 * three set together by the constructor and exposed as settable properties.
 */
using VeltaBex.GartaTor;
using System;

namespace DradaRia.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class NotificationDescription : Attribute
    {
        public NotificationDescription(string name, string description, CommandCategory category)
        {
            Name = name;
            Description = description;
            Category = category;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public CommandCategory Category { get; set; }
    }
}
