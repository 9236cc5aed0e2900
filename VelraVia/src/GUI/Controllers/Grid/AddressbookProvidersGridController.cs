using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using VelraVia.GUI.Models;
using VelraVia.GUI.Service;
using VeltaBex;
using VeltaBex.Addressbook;
using EltaTor;
using EltaTor.ConfigGenerator.Extensions;
using EltaTor.Templates;
using EltaTor.Templates.CategoryList;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Listview;

namespace VelraVia.GUI.Controllers.Grid
{
    /// <summary>
    /// Exported under Name, which the page model's install link and the providers grid routing
    /// refer to by this same string.
    /// </summary>
    [ControllerExport(Name)]
    class AddressbookProvidersGridController :
        AbstractAddressbookGridController<AddressbookProvidersGridFilterProperties>
    {
        public const string Name = "AddressbookProviders";

        #region Action methods

        /// <summary>
        /// Shows the installation page.
        /// </summary>
        /// <returns><c>ActionResult</c> instance.</returns>
        public ActionResult Install()
        {
            // The install page lists one entry per provider type that carries a Display attribute,
            // not the configured providers.
            return CategoryList(GetProviderList());
        }

        #endregion


        #region Overrides of GridController<AddressbookProvidersGridFilter>

        /// <summary>
        /// Creates the display properties instance based on the properties in the <paramref name="filters"/>.
        /// </summary>
        /// <remarks>Try not to rely on any <c>Http*</c> property when creating the display properties,<br/>
        /// because most child controls don't have direct access to the Http context.</remarks>
        /// <param name="filters">The filter properties.</param>
        /// <returns>The display property values for the grid.</returns>
        protected override GridDisplayProperties CreateDisplayProperties(AddressbookProvidersGridFilterProperties filters)
        {
            // RefreshInterval is in milliseconds, so the grid reloads every 10 seconds (10000 ms),
            // each time recounting entries for every provider.
            var set = new GridDisplayProperties {
                                                    CanCheckItems = true,
                                                    GridColor = CategoryColor.Teal,
                                                    HeaderText = "Addressbook providers",
                                                    GridImage = "/DllResources/ZenvoNo/GUI/Content/header_sqlapi_icon.png", GridImageMargin = "-5px 10px 0px 0px",
                                                    RefreshInterval = (int)TimeSpan.FromSeconds(10).TotalMilliseconds
                                                };

            return set;
        }

        /// <summary>
        /// Gets the layout parts of the grid control.
        /// </summary>
        /// <value>The layout parts instance.</value>
        protected override LayoutParts LayoutParts
        {
            get
            {
                var result = base.LayoutParts;

                return result;
            }
        }

        /// <summary>
        /// Creates the page model based on the grid ID.
        /// </summary>
        /// <param name="gridId">The grid ID.</param>
        /// <returns>The <c>GridModelData</c> instance.</returns>
        protected override GridPageModelData CreatePageModel(string gridId)
        {
            var result = new GridPageModelData {
                                                InstallURL = new ActionLink("Add provider", "Install", Name),
                                                AjaxNavigation = true
                                                };

            return result;
        }

        /// <summary>
        /// Gets the grid data.
        /// </summary>
        /// <param name="gridId">The id of the grid.</param>
        /// <param name="gridProperties">The grid properties.</param>
        /// <param name="rowCount">The row count.</param>
        /// <returns>A list of items.</returns>
        protected override List<IGridControlItem> OnUpdateItems(
            string gridId,
            AddressbookProvidersGridFilterProperties gridProperties,
            out int rowCount)
        {
            // Providers are gathered type by type, so rows are grouped in enum declaration order
            // of AddressbookProviderType.
            var items = new List<IGridControlItem>();

            var allProviders = new List<AddressbookProviderInfo>();
            foreach (var providerType in Enum.GetValues(typeof(AddressbookProviderType)))
            {
                // Each call is scoped to the current user's name, so the grid only shows providers
                // that user is given.
                var currentProviders = GuiService.GetProvidersByType((AddressbookProviderType)providerType, User.Identity.Name);
                allProviders.AddRange(currentProviders);
            }

            foreach (var providerInfo in allProviders)
            {
                // Ldap providers are never counted and show "N/A"; every other type costs one
                // count query per refresh.
                var entryCount = providerInfo.Type != AddressbookProviderType.LDAP
                                     ? GuiService.GetEntryCountByProvider(providerInfo.Id, User.Identity.Name).ToString()
                                     : "N/A";
                var item = new AddressbookProvidersGridItem(providerInfo.Id, providerInfo.Name, providerInfo.Type, entryCount);

                items.Add(item);
            }

            // rowCount is the full provider count; no paging is applied here, so it always equals
            // items.Count.
            rowCount = allProviders.Count();

            return items;
        }

        /// <summary>
        /// Actually deletes the specified items.
        /// </summary>
        /// <param name="gridProperties">Filter values of the grid.</param>
        /// <param name="ids">The ids of the items that have to be deleted.</param>
        /// <param name="removeRules">if set to <c>true</c> also removes the rules related to the given addressbook.</param>
        protected override void OnDeleteItems(AddressbookProvidersGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
            // When the filter's ProviderType is "Local", nothing is deleted at all, whatever ids
            // were selected.
            if (gridProperties.ProviderType == "Local")
            {
                // Disable deletion of the default local SQL provider.
                return;
            }

            // Ids are deleted one at a time; removeRules is not used here.
            foreach (var id in ids)
                GuiService.DeleteAddressbookProvider(id);
        }

        /// <summary>
        /// Creates the definition of grid columns.
        /// </summary>
        /// <returns>List of definitions.</returns>
        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            return new List<IGridColumnDefinition> {
                                                       new TextGridColumn("Provider name", "Name"),
                                                       new TextGridColumn("Provider type", "Type"),
                                                       new TextGridColumn("Entry count", "EntryCount"),
                                                       new LinkGridColumn("Configure", "ConfigureUrl")
                                                   };
        }

        #endregion


        #region Helper methods

        /// <summary>
        /// Builds the "Add new addressbook provider" list from the AddressbookProviderType enum's
        /// Display attributes.
        /// </summary>
        private CategoryListControl GetProviderList()
        {
            var result = new CategoryListControl("Add new addressbook provider", CategoryColor.Teal);

            result.Title = "User rights regarding information queries are controlled by the <b>"
                           + "<a href='/SecurityBar/Index?subMenu=Acl' target='_blank'>User Access Profile</a>"
                           + "</b> system. Each newly added provider is automatically added as allowed to every profile, "
                           + "therefore revoking rights must be done manually on the Preferences configuration form.";

            var generalCategory = new CategoryList("Addressbook providers");

            foreach (var name in Enum.GetNames(typeof(AddressbookProviderType)))
            {
                var providerName = name;
                var members = typeof(AddressbookProviderType).GetMember(providerName);
                // Display.GroupName holds the controller name for the install link and Prompt is
                // passed as the item's last argument; enum members without the attribute are left
                // out of the list.
                var attribute = members[0].GetCustomMemberAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>();
                if (attribute != null)
                {
                    var item = new CategoryListItem(attribute.Name, attribute.Name, attribute.Description,
                                                    new List<ActionLink> {
                                                                             new ActionLink("Install", "Index",
                                                                                            attribute.GroupName)
                                                                         },
                                                    attribute.Prompt)
                               {
                                   IsAjaxButton = true
                               };
                    generalCategory.Items.Add(item);
                }
            }

            result.Categories.Add(generalCategory);

            return result;
        }

        protected override GridControl CreateControlModel(AddressbookProvidersGridFilterProperties filters, string controlID = null)
        {
            var result = base.CreateControlModel(filters, controlID);
            result.JavascriptSources.Add("/DllResources/VelraVia/GUI/Scripts/providersgrid.js");

            return result;
        }

        #endregion
    }
}
