/*
 * Builds and queries a breadcrumb tree whose root node is named Home. BuildSitemap asks the
 * service locator for every IBreadCrumbsController, reflects over their methods and adds each
 * BreadCrumbsAttribute to the tree. Nodes are matched by name only, so when a name occurs more
 * than once the first match in a depth-first search is used. The Find overloads that take a list
 * also record the nodes on the path to the match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;

namespace EltaTor.BreadCrumbs
{
    public class Sitemap
    {
        public SitemapNode Home { get; private set; }

 
        public Sitemap()
        {
            Home = new SitemapNode("Home");
        }

        /// <summary>
        /// When a grandparent is named, this first makes sure Parent exists beneath it. If the
        /// grandparent already has a child named Parent, Current is added under that child with the
        /// URL. If the grandparent has no such child, Parent is created under it with a Current
        /// child that has no URL. If the grandparent is not in the tree at all, it is attached to
        /// Home with a Parent child. Every case then runs the three-argument Add, which finds
        /// Parent by name anywhere in the tree and adds or updates Current.
        /// </summary>
        public void Add(BreadCrumbsAttribute breadCrumbsAttribute)
        {
            if(breadCrumbsAttribute.ParentOfParent != null)
            {
                var parentOfParent = Find(breadCrumbsAttribute.ParentOfParent);
                if(parentOfParent != null)
                {
                    var node =
                        parentOfParent.Nodes.FirstOrDefault(n => n.NodeName == breadCrumbsAttribute.Parent);
                    if (node != null)
                    {
                        node.Nodes.Add(new SitemapNode(breadCrumbsAttribute.Current) { NodeUrl = breadCrumbsAttribute.CurrentUrl });
                    }
                    else
                    {
                        parentOfParent.Nodes.Add(new SitemapNode(breadCrumbsAttribute.Parent, breadCrumbsAttribute.Current));
                    }
                }
                else
                {
                    Home.Nodes.Add(new SitemapNode(breadCrumbsAttribute.ParentOfParent, breadCrumbsAttribute.Parent));
                }
            }

            Add(breadCrumbsAttribute.Parent, breadCrumbsAttribute.Current, breadCrumbsAttribute.CurrentUrl);
        }

        /// <summary>
        /// If the parent is found, the child is added under it, or an existing child with that name
        /// only gets its URL filled in when it had none. If the parent is not found, a new parent
        /// node holding the child is attached directly to Home. In that case the URL goes on the
        /// new parent node, and the duplicate check looks for the child's name among Home's direct
        /// children.
        /// </summary>
        public void Add(string parent, string children, string url)
        {
            var parentNode = Find(parent);
            if (parentNode != null)
            {
                if (parentNode.Nodes.All(node => node.NodeName != children))
                {
                    parentNode.Nodes.Add(new SitemapNode(children){ NodeUrl = url });
                }
                else
                {
                    var childNode = parentNode.Nodes.FirstOrDefault(n => n.NodeName == children);
                    if (childNode != null && String.IsNullOrEmpty(childNode.NodeUrl) && !String.IsNullOrEmpty(url))
                    {
                        childNode.NodeUrl = url;
                    }
                }
            }
            else
            {
                if (Home.Nodes.All(node => node.NodeName != children))
                {
                    Home.Nodes.Add(new SitemapNode(parent, children){NodeUrl = url});
                }
                else
                {
                    var childNode = Home.Nodes.FirstOrDefault(n => n.NodeName == children);
                    if (childNode != null && string.IsNullOrEmpty(childNode.NodeUrl) && !string.IsNullOrEmpty(url))
                    {
                        childNode.NodeUrl = url;
                    }
                }
            }
        }

        /// <summary>
        /// With a grandparent, the node is resolved along the grandparent, parent, current path, so
        /// a current name that appears under several parents resolves to the right one. If Parent
        /// is found but has no Current child, the result is null. Only when the grandparent or
        /// Parent is missing does this fall back to a depth-first search for Current.
        /// </summary>
        public SitemapNode Find(BreadCrumbsAttribute breadCrumbsAttribute)
        {
            if (breadCrumbsAttribute.ParentOfParent != null)
            {
                var parentOfParent = Find(breadCrumbsAttribute.ParentOfParent);
                if (parentOfParent != null)
                {
                    var parent =
                        parentOfParent.Nodes.FirstOrDefault(n => n.NodeName == breadCrumbsAttribute.Parent);
                    if (parent!=null)
                    {
                        return parent.Nodes.FirstOrDefault(node => node.NodeName == breadCrumbsAttribute.Current);
                    }
                }
            }
            return Find(breadCrumbsAttribute.Current);
        }

        /// <summary>
        /// Resolves like the overload above, but records nodes. The grandparent search records the
        /// grandparent and its ancestors, then Parent and Current are appended. Unlike the other
        /// overload, a missing Current under a found Parent falls back to the name search. Entries
        /// added before a fallback stay in the list.
        /// </summary>
        public SitemapNode Find(BreadCrumbsAttribute breadCrumbsAttribute, List<SitemapNode> traversedNodes)
        {
            if (breadCrumbsAttribute.ParentOfParent != null)
            {
                var parentOfParent = Find(breadCrumbsAttribute.ParentOfParent, traversedNodes);
                if (parentOfParent != null)
                {
                    var parent =
                        parentOfParent.Nodes.FirstOrDefault(n => n.NodeName == breadCrumbsAttribute.Parent);
                    if (parent != null)
                    {
                        traversedNodes.Add(parent);
                        var current =  parent.Nodes.FirstOrDefault(node => node.NodeName == breadCrumbsAttribute.Current);
                        if (current != null)
                        {
                            traversedNodes.Add(current);
                            return current;
                        }
                    }
                }
            }
            return Find(breadCrumbsAttribute.Current, traversedNodes);
        }

        /// <summary>
        /// Other names are searched depth-first from the root; the first match is returned, or null
        /// if there is none.
        /// </summary>
        public SitemapNode Find(string nodeName)
        {
            if (nodeName == "Home") return Home;
            return Home.Find(nodeName);
        }

        /// <summary>
        /// The root is returned without being recorded. For any other name, the list receives the
        /// found node followed by its ancestors, excluding the root.
        /// </summary>
        public SitemapNode Find(string nodeName, List<SitemapNode> traversedNodes)
        {
            if (nodeName == "Home") return Home;
            return Home.Find(nodeName, traversedNodes);
        }

        /// <summary>
        /// Builds a fresh tree on each call. GetMethods without binding flags returns only public
        /// methods, inherited ones included. Attributes are added in the order reflection returns
        /// the methods, and that order matters: Add attaches a parent that is not yet in the tree
        /// directly under Home.
        /// </summary>
        public static Sitemap BuildSitemap()
        {
            var sitemap = new Sitemap();
            
            var breadCrumbsControllers = ServiceLocator.GetServices<IBreadCrumbsController>();
            foreach(var breadCrumbsController in breadCrumbsControllers)
            {
                var type = breadCrumbsController.GetType();
                var methods = type.GetMethods();

                foreach (var method in methods)
                {
                    var breadCrumbsAttribute = method.GetCustomAttribute<BreadCrumbsAttribute>();
                    if(breadCrumbsAttribute != null)
                    {
                        sitemap.Add(breadCrumbsAttribute);
                    }
                }
            }

            return sitemap;
        }
    }
}
