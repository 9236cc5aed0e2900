/*
 * Shows the addressbook contacts as a paged, searchable grid for the current user. OnUpdateItems
 * turns the grid's filter properties into an AddressbookFilter and fetches one page of entries
 * through the inherited GuiService. It reads from either the provider the grid selected or, if
 * none is selected, the first provider returned. Each entry is wrapped in an
 * AddressbookContactsGridItem. CreatePageModel adds an "Add contact" button and a provider
 * dropdown, and CreateControlModel adds the grid script and search panels. OnDeleteItems removes
 * the checked ids, and GetContactDetails renders a single contact.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Collections.Generic;
using VelraVia.GUI.Controllers.Config;
using VelraVia.GUI.Models;
using EltaTor;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Listview;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using VelraVia.GUI.Service;


namespace VelraVia.GUI.Controllers.Grid
{
    [ControllerExport(Name)]
    class AddressbookContactsGridController : AbstractAddressbookGridController<AddressbookContactsGridFilterProperties>
    {
        public const string Name = "AddressbookContacts";

        /// <summary>
        /// A missing entry yields a null result instead of a view.
        /// </summary>
        public ViewResult GetContactDetails(string id)
        {
            // The lookup is scoped to the logged-in user's name.
            var entry = GuiService.GetEntryById(id, User.Identity.Name);

            if (entry == null)
            {
                return null;
            }

            return View("~/GUI/Views/AddressbookContactDetails.cshtml", entry);
        }

        protected override GridDisplayProperties CreateDisplayProperties(AddressbookContactsGridFilterProperties filters)
        {
            // CanCheckItems shows row checkboxes, and RefreshInterval is passed to the grid as is.
            var props = new GridDisplayProperties
            {
                CanCheckItems = true,
                GridColor = CategoryColor.Blue,
                HeaderText = "Contacts",
                GridImage = "/DllResources/ZenvoNo/GUI/Content/header_user_icon.png",
                GridImageMargin = "-5px 10px 0px 0px",
                SmallFont = true,
                RefreshInterval = 10000,
            };

            return props;
        }

        protected override LayoutParts LayoutParts
        {
            get
            {
                // The layout starts from the base parts and only adds an extra header view.
                var parts = base.LayoutParts;
                parts.AdditionalHeaderView = "~/GUI/Views/AddressbookContactsExtraHeader.cshtml";
                return parts;
            }
        }

        /// <summary>
        /// The provider dropdown preselects only the provider with this fixed id; if no provider
        /// has it, nothing is preselected.
        /// </summary>
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            var modelData = new GridPageModelData();
            modelData.AjaxNavigation = true;
            // The button opens the contact generator with no id, which gives a blank new-entry
            // form.
            modelData.ExtraButtonURL = new ActionLink("Add contact", "Index", AddressbookContactGeneratorController.Name, null);
            modelData.ExtraButtonUrlLeftFloated = false;

            List<AddressbookProviderInfo> providerInfoList = GuiService.GetProviders(User.Identity.Name);
            // Every provider returned for the user becomes an option whose value is the provider
            // id.
            var providerList = providerInfoList.Select(provider => new SelectListItem()
            {
                Selected = provider.Id == AddressbookConstants.UserProviderId,
                Text = provider.Name,
                Value = provider.Id
            }).ToList();
            modelData.DropDownList = providerList;

            return modelData;
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, AddressbookContactsGridFilterProperties gridProperties, out int rowCount)
        {
            // The filter is built once and used for whichever provider is queried.
            AddressbookFilter filter = gridProperties.FromFilterProperties();
            List<IGridControlItem> items=new List<IGridControlItem>();

            PageResult<AddressbookEntry> addressbookPageResult;
            // With no provider chosen the grid shows the first provider's entries; the grid is empty
            // when the user has no providers.
            if (string.IsNullOrEmpty(gridProperties.Provider))
            {
                // Providers are fetched again on every update, so the fallback follows the
                // service's current order.
                var providerInfo =GuiService.GetProviders(User.Identity.Name).FirstOrDefault();
                if (providerInfo == null)
                {
                    rowCount = 0;
                    return items;
                }

                // Ascending is true only for OrderDirection.Ascending; any other value requests
                // descending order.
                addressbookPageResult = GuiService.GetEntriesPaged(new List<string>() { providerInfo.Id },
                    gridProperties.PageIndex,
                    gridProperties.ItemsPerPage,
                    gridProperties.OrderDirection == OrderDirection.Ascending,
                    filter,
                    User.Identity.Name);
            }
            else
            {
                addressbookPageResult = GuiService.GetEntriesPaged(new List<string>() { gridProperties.Provider },
                    gridProperties.PageIndex,
                    gridProperties.ItemsPerPage,
                    gridProperties.OrderDirection == OrderDirection.Ascending,
                    filter,
                    User.Identity.Name);
            }

            // RowCount is the total across all pages and drives the pager, while Items holds only
            // the current page.
            rowCount = addressbookPageResult.RowCount;
            foreach (AddressbookEntry contact in addressbookPageResult.Items)
            {
                var item = new AddressbookContactsGridItem(contact);
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Each id is deleted on its own, so a failure partway through leaves the earlier ids
        /// already deleted; removeRules is not used.
        /// </summary>
        protected override void OnDeleteItems(AddressbookContactsGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            foreach (string id in ids)
            {
                // Deletion passes only the id, with no user name.
                GuiService.DeleteAddressbookEntry(id);
            }
        }

        protected override GridControl CreateControlModel(AddressbookContactsGridFilterProperties filters, string controlID = null)
        {
            // The base control is built first, then this grid's script and search options are
            // added to it.
            var control = base.CreateControlModel(filters, controlID);
            control.JavascriptSources.Add("/DllResources/VelraVia/GUI/Scripts/contactsgrid.js");

            control.ShowQuickSearch = true;
            control.ShowAdvancedSearch = true;
            // The advanced search panel uses a model specific to contacts.
            control.AdvancedSearchModel = new AddressbookContactsGridSearchModel();

            return control;
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // Edit is the only link column; every other column, Details included, is plain text.
            var columns = new List<IGridColumnDefinition>
            {
                new TextGridColumn("Name", "Name"),
                new TextGridColumn("Telephone", "Telephone"),
                new TextGridColumn("Email", "Email"),
                new TextGridColumn("Provider", "Provider"),
                new LinkGridColumn("Edit","Edit"),
                new TextGridColumn("Details","Details")
            };

            return columns;
        }   
    }
}
