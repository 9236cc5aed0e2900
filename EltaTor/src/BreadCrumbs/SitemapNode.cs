/*
 * One named node of the breadcrumb tree, with an optional URL and an ordered list of child nodes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EltaTor.BreadCrumbs
{
    [DataContract]
    public class SitemapNode
    {
        [DataMember]
        public string NodeUrl { get; set; }

        [DataMember]
        public string NodeName { get; private set; }

        [DataMember]
        public List<SitemapNode> Nodes { get; private set; }

        public SitemapNode(string name)
        {
            NodeName = name;
            Nodes = new List<SitemapNode>();
        }

        /// <summary>
        /// The child is created without a URL. The three-argument form below sets its URL on this
        /// parent node, not on the child.
        /// </summary>
        public SitemapNode(string name, string childrenName)
            : this(name)
        {
            Nodes.Add(new SitemapNode(childrenName));
        }

        public SitemapNode(string name, string childrenName, string url)
            : this(name, childrenName)
        {
            NodeUrl = url;
        }

        /// <summary>
        /// Leaves NodeName and Nodes null; every other constructor creates the Nodes list.
        /// </summary>
        public SitemapNode()
        { 
        }
    }

}
