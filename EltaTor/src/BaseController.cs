/*
 * Base MVC controller that opens WCF service proxies on demand and disposes them together with the
 * controller. It also renders category lists through shared views. Implementing
 * IBreadCrumbsController makes its subclasses discoverable by Sitemap.BuildSitemap.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using GarmeNia.WCF;
using EltaTor.BreadCrumbs;
using EltaTor.Templates.CategoryList;

namespace EltaTor
{
    public class BaseController : Controller, IBreadCrumbsController
    {
        private List<IDisposable> wcfServices = new List<IDisposable>();
        
        /// <summary>
        /// Each call opens a new channel wrapper. The wrapper is what gets tracked for disposal;
        /// the caller receives only its Service.
        /// </summary>
        protected T CreateWCFService<T>() where T : class
        {
            var wcfClient = WCFChannelFactory.CreateChannel<T>();
            wcfServices.Add(wcfClient);
            return wcfClient.Service;
        }

        /// <summary>
        /// The base controller is disposed first, then every channel created through
        /// CreateWCFService.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            var disposables = wcfServices;
            foreach (var disp in disposables)
            {
                disp.Dispose();    
            }
            
        }

        protected ActionResult CategoryList(CategoryListControl list)
        {
            return View("CategoryList/Layout", list);
        }

        protected ActionResult CategoryListHome(CategoryListControl list)
        {
            return View("CategoryList/HomeLayout", list);
        }
    }
}
