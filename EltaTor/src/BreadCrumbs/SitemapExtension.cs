/*
 * Depth-first search of a SitemapNode subtree by node name, with a variant that records the path
 * to the match.
 */
using System.Collections.Generic;

namespace EltaTor.BreadCrumbs
{
    public static class SitemapExtension
    {
        /// <summary>
        /// The node itself is checked before its children, so the first match in pre-order wins. A
        /// null name returns null at once instead of matching a node whose name is null.
        /// </summary>
        public static SitemapNode Find(this SitemapNode parent, string children)
        {
            if (children == null) return null;
            if (parent.NodeName ==children)
            {
                return parent;
            }

            foreach (var node in parent.Nodes)
            {
                SitemapNode found = Find(node, children);
                if (found != null) return found;
            }

            return null;
        }
        /// <summary>
        /// Nodes are recorded only on success, while the recursion unwinds. The match is appended
        /// first, then each ancestor, and the node the search started from is left out. For Home
        /// &gt; A &gt; B, searching for B from Home yields [B, A].
        /// </summary>
        public static SitemapNode Find(this SitemapNode parent, string children, List<SitemapNode> traversedNodes)
        {
            if (children == null) return null;
            if (parent.NodeName == children)
            {
                return parent;
            }

            foreach (var node in parent.Nodes)
            {
                var found = Find(node, children, traversedNodes);
                if (found != null)
                {
                    traversedNodes.Add(node);
                    return found;
                }
            }

            return null;
        }
    }
}
