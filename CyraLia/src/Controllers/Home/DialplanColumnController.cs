/*
 * Fills the blue "Dial plan" column of the home page with dial plan rules fetched page by page
 * from a WCF dial plan service. The rule filter lives in a cookie. CreatePageModel reads it for
 * the search template, and OnUpdateItems reads it as the default filter, replaces it with the
 * grid's search criterion when that parses as a RuleFilterType, and writes it back. GetAllCount
 * and NeedToShowInstall each fetch the full rule list, so the install prompt depends on the whole
 * configuration, not on the current filter.
 */
using System;
using System.Collections.Generic;

using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.GUI;
using VeltaBex.GUI.Dialplan;
using VeltaBex;
using GarmeNia;

using CyraLia.Models.Home;

using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.EntityList;
using EltaTor.Templates.Grid;

namespace CyraLia.Controllers.Home
{
    public class DialplanColumnController : AbstractColumnController
    {
        /// <summary>
        /// Created once per controller instance in the constructor and used by every data method
        /// below.
        /// </summary>
        IDialplanService dialplanService;

        public DialplanColumnController()
            : base()
        {
            this.dialplanService = this.CreateWCFService<IDialplanService>();
        }

        protected override CategoryColor Color
        {
            get { return CategoryColor.Blue; }
        }

        public override string ItemTemplate
        {
            get { return "Home/RuleItem"; }
        }

        protected override string Title
        {
            get { return "Dial plan"; }
        }

        protected override EltaTor.Templates.Listview.LayoutParts LayoutParts
        {
            get
            {
                // Takes the base layout and changes only the empty-list text, so any other base
                // settings carry through.
                EltaTor.Templates.Listview.LayoutParts layoutParts = base.LayoutParts;
                layoutParts.NoItemsFoundText = @"There are no dial plan rules matching the filters. Click on the add button to create a dial plan rule.";
                return layoutParts;
            }
        }

        protected override CyraLia.Models.Home.HomeColumnModel CreatePageModel()
        {
            return new CyraLia.Models.Home.HomeColumnModel
            {
                Title = this.Title,
                ImagePath = "/DllResources/ZenvoNo/GUI/Content/Dialplan/routing.png",
                AddLink = new ActionLink("Add", "AddRule", "Dialplan"),
                DetailsLink = new ActionLink("Edit dial plan", "Index", "Dialplan"),
                InstallType = "rule",
                InitialInstallText = "Please install a dial plan rule",
                SearchTemplate = "Home/RuleFilter",
                RuleFilterModel = VeltaBex.GUI.Dialplan.RuleFilterCookieHelper.GetFilterPreferencesFromCookie(this.Request, this.Response),
                Color = CategoryColor.Blue,
                InstallPartial = new EltaTor.PostURL("Steps", "Help")
            };
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties filters, out int rowCount)
        {
            var list = new List<IGridControlItem>();

            // The cookie preference is the fallback filter when the grid sends no search
            // criterion, or one that does not parse.
            var type = RuleFilterCookieHelper.GetFilterPreferencesFromCookie(this.Request, this.Response);
            RuleFilterType filter;
            if (Enum.TryParse<RuleFilterType>(filters.SearchCriterium, out filter))
            {
                // Persists the new choice at once, so later page loads and CreatePageModel pick it
                // up.
                RuleFilterCookieHelper.SaveFilterPreferencesToCookie(filter, this.Response);
                type = filter;
            }

            List<RuleInfo> rules = dialplanService.GetLimitedRules(filters.PageIndex, filters.ItemsPerPage, type, out rowCount); ;

            // Row numbers run across pages starting at 1, assuming a zero-based page index: with
            // PageIndex 2 and ItemsPerPage 10 the first rule on the page is numbered 21.
            int counter = filters.PageIndex * filters.ItemsPerPage + 1;


            foreach (RuleInfo info in rules)
            {
                var vmRule = new VMDialplanRule(this.PbxGuiService, info, true);
                vmRule.RowIndex = counter;
                counter++;

                list.Add(vmRule);
            }
            return list;
        }




        protected override int GetAllCount()
        {
            return dialplanService.GetRules().Count;
        }

        /// <summary>
        /// Shows the install prompt when nothing has been configured yet. That means no rules at
        /// all, or a single rule that is null or targets the DefaultEmailService destination.
        /// </summary>
        protected override bool NeedToShowInstall()
        {
            List<RuleInfo> rules = dialplanService.GetRules();

            //No rule
            if (rules.Count == 0)
            {
                return true;
            }

            //only 1 rule (automatically created email rule)
            if (rules.Count == 1)
            {
                var rule = rules[0];
                if (rule == null)
                {
                    return true;
                }

                //it is an email service
                if (rule.Destination.DestinationId == "DefaultEmailService")
                {
                    return true;
                }
            }

            return false;
        }
    }
}
