/*
 * Builds the entries for an extension combo box. Existing extensions of one type are fetched over
 * a WCF channel and sorted by ID, and "Install new …" entries taken from category lists follow
 * them. GetComboItems fetches both sources and passes them to CreateComboItemList, which
 * subclasses can override. CompareComboItemsById is public and static, so other code can reuse the
 * same ordering.
 */
using System.Collections.Generic;
using System.Linq;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.Templates.Details.QuickSelect;
using VeltaBex.GUI.Extension;

namespace VeltaBex.GUI
{
    class ExtensionComboBoxItemProvider
    {
        private readonly WcfClientWrapper<IPBXGUIService> wrapper;
        

        public ExtensionComboBoxItemProvider()
        {
            // The channel is created once per provider and reused by every GetComboItems call.
            wrapper = WCFChannelFactory.CreateChannel<IPBXGUIService>();
        }

        public List<IExtensionComboItem> GetComboItems(bool isOutsideLine)
        {
            // isOutsideLine picks the same type for both the service query and the category
            // lookup, which keeps the two lists in step.
            ExtensionType extensionListType = isOutsideLine ? ExtensionType.OutsideLine : ExtensionType.Extension;

            List<ExtensionInfo> extensionInfos = wrapper.Service.GetExtensionsByType(extensionListType);
            List<EltaTor.Templates.CategoryList.CategoryList> categoryLists = ServiceLocator.GetService<IExtensionCategoryContainer>().GetCategoryLists(extensionListType);

            return CreateComboItemList(extensionInfos, categoryLists);
        }
        
        protected virtual List<IExtensionComboItem> CreateComboItemList(List<ExtensionInfo> extensionInfos, List<EltaTor.Templates.CategoryList.CategoryList> categoryLists)
        {
            List<ExtensionComboItem> comboItemList = new List<ExtensionComboItem>();
            List<ExtensionInstallItem> installItems = new List<ExtensionInstallItem>();
            foreach (ExtensionInfo ei in extensionInfos)
            {

                // Each extension becomes an item whose details link routes to it through its Id.
                comboItemList.Add(new ExtensionComboItem(ei.Id, ei.DisplayType, new ActionLink(ei.DetailsURL.Header, ei.DetailsURL.Action, ei.DetailsURL.Controller, new { id = ei.Id }), null));
            }

            categoryLists = categoryLists.OrderBy(item => item.Order).ToList();
            foreach (EltaTor.Templates.CategoryList.CategoryList ctgList in categoryLists)
            {
                ctgList.SortCategoryItemsByOrder();
                foreach (var item in ctgList.Items)
                {
                    // SingleOrDefault throws if an item has more than one link labelled "Install";
                    // an item with no such link adds no install entry.
                    ActionLink installAL = item.URLs.SingleOrDefault(x => x.Label == "Install");
                    if (installAL != null)
                        installItems.Add(new ExtensionInstallItem("Install new " + item.DisplayName, new ActionLink(installAL.Label, installAL.Action, installAL.Controller, installAL.RouteValues)));
                }

            }

            // Only the extension items are sorted; install entries keep category order, then item
            // order, and always come after them.
            comboItemList.Sort(CompareComboItemsById);
            List<IExtensionComboItem> resultList = comboItemList.Cast<IExtensionComboItem>().ToList();
            resultList.AddRange(installItems.Cast<IExtensionComboItem>());
            return resultList;
        }

        /// <summary>
        /// Compares numerically when both IDs parse as int, so "9" sorts before "10"; otherwise it
        /// falls back to ordinal, case-insensitive text, so "10" against "1a" compares as strings.
        /// </summary>
        public static int CompareComboItemsById(ExtensionComboItem x, ExtensionComboItem y)
        {
            int parsedIdX;
            int parsedIdY;
            bool isParsableX = int.TryParse(x.Id, out parsedIdX);
            bool isParsableY = int.TryParse(y.Id, out parsedIdY);
            if (isParsableX && isParsableY)
            {
                if (parsedIdX == parsedIdY)
                    return 0;
                else if (parsedIdX <= parsedIdY)
                    return -1;
                else
                    return 1;
            }
            return string.Compare(x.Id, y.Id, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
