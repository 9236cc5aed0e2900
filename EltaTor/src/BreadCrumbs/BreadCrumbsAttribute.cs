/*
 * Attribute placed on action methods to state where the action sits in the breadcrumb tree: its
 * own name, its parent, an optional grandparent (ParentOfParent) and an optional URL.
 * Sitemap.BuildSitemap reads these attributes through reflection.
 */
using System;
using System.Runtime.Serialization;

namespace EltaTor.BreadCrumbs
{
    [DataContract]
    public class BreadCrumbsAttribute : Attribute
    {
        [DataMember]
        public string ParentOfParent { get; set; }

        [DataMember]
        public string Parent { get; private set; }

        [DataMember]
        public string Current { get; private set; }

        [DataMember]
        public string CurrentUrl { get; private set; }

        public BreadCrumbsAttribute(string parent, string current, string url): this(parent, current)
        {
            CurrentUrl = url;
        }

        public BreadCrumbsAttribute(string parent, string current)
        {
            Parent = parent;
            Current = current;
        }

        /// <summary>
        /// With only a current name, the parent defaults to "Home", which Sitemap.Find maps to the
        /// root node.
        /// </summary>
        public BreadCrumbsAttribute(string current):this("Home", current)
        {   
        }

        public BreadCrumbsAttribute()
        { 
        }
    }
}
