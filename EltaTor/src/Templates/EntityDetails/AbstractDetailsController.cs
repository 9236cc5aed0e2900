/*
 * Serves an entity's details page. Index asks the subclass for a NewDetailsModel, redirects to the
 * subclass's NotFoundURL when it gets null, and otherwise renders the EntityDetails/Layout view.
 * When a subMenu name is passed, ModifyStartPage looks it up among the panel links of every
 * ManageModel category. On a match, it makes that link the page's start page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor.Helpers;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;

namespace EltaTor.Templates.EntityDetails
{
    public abstract class AbstractDetailsController : BaseController
    {
        protected abstract PostURL NotFoundURL { get; }

        protected abstract NewDetailsModel CreateModel();


        public virtual ActionResult Index(string subMenu = null)
        {
            NewDetailsModel model = CreateModel();
            if (model == null)
            {
                return RedirectNotFound();
            }

            ModifyStartPage(model, subMenu);

            return ViewDetails(model);
        }

        protected ActionResult ViewDetails(NewDetailsModel model)
        {
            return View("EntityDetails/Layout", model);
        }

        protected ActionResult RedirectNotFound()
        {
            return RedirectToAction(NotFoundURL.Action, NotFoundURL.Controller, NotFoundURL.RouteValues);
        }

        /// <summary>
        /// StartPage stays as it is when subMenu is null or no named link matches. Links are
        /// gathered in category order, so the first match wins.
        /// </summary>
        protected void ModifyStartPage(NewDetailsModel model, string subMenu)
        {
            if (subMenu == null)
            {
                return;
            }

            List<DetailsPanelLinkItem> menuItems = new List<DetailsPanelLinkItem>();
            foreach (var category in model.Categories)
            {
                IDetailsCategoryModel categoryModel = category.Model;
                if (categoryModel is ManageModel)
                {
                    foreach (var item in ((ManageModel)categoryModel).Items)
                    {
                        menuItems.Add(item);
                    }
                }
            }

            // Drops everything from the last '?', so "Settings?tab=2" is matched as "Settings".
            if (subMenu.Contains("?"))
            {
                subMenu = subMenu.Substring(0, subMenu.LastIndexOf('?'));
            }

            // Both sides are lowercased, so "settings" matches an item named "Settings"; items
            // with no name are skipped.
            DetailsPanelLinkItem menuItem = (from item in menuItems
                                              where !string.IsNullOrEmpty(item.Name) && item.Name.ToLower() == subMenu.ToLower()
                                              select item).FirstOrDefault();

            if (menuItem != null)
            {
                ActionLink link = menuItem.ActionLink;
                if (link != null)
                {
                    // A link without a controller falls back to the controller name
                    // ControllerNameHelper derives from the current context.
                    string linkController = link.Controller ?? ControllerNameHelper.GetContextControllerName(ControllerContext);
                    // Adding the key to this new dictionary leaves link.RouteValues unchanged; an
                    // isAjaxRequest value already present is kept.
                    RouteValueDictionary linkRouteValues = new RouteValueDictionary(link.RouteValues);
                    if (!linkRouteValues.ContainsKey("isAjaxRequest"))
                    {
                        linkRouteValues.Add("isAjaxRequest", true);
                    }

                    model.LayoutProperties.StartPage = new PostURL(link.Action, linkController, linkRouteValues);
                }
            }
        }
    }
}
