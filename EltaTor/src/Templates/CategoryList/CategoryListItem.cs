using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EltaTor.Templates.CategoryList
{
    /// <summary>
    /// One entry of a category list (e.g. an extension type to install) with its action links.
    /// </summary>
    [DataContract]
    public class CategoryListItem
    {
        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ShortDescription { get; set; }

        [DataMember]
        public List<ActionLink> URLs { get; set; }

        [DataMember]
        public string Icon { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public bool IsAjaxButton { get; set; }

        public CategoryListItem(string displayName, string type, string description, List<ActionLink> urls, string icon = null, string shortDescription = null, int order = 0)
        {
            DisplayName = displayName;
            Type = type;
            Description = description;
            URLs = urls;
            Icon = icon;
            ShortDescription = shortDescription;
            Order = order;
        }
    }
}
