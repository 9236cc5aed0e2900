using System;

namespace EltaTor.ConfigGenerator.Attributes
{
    /// <summary>
    /// Puts a config form field onto the named page (tab) of the form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PageAttribute : Attribute
    {
        public string PageName { get; set; }

        public PageAttribute(string name)
        {
            PageName = name;
        }
    }
}
