/*
 * Sets up the general message-history grid. Its Move Selected button calls initMoveMessages(false)
 * and is not left-floated, and both quick and advanced search are shown. Unlike the extension
 * variant, the advanced-search model starts with its default options instead of values copied from
 * the filters.
 */
using EltaTor;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.MessageHistory
{
    [ControllerExport("MessageHistory")]
    public class MessageHistoryController : AbstractMessageHistoryController
    {
        public const string Name = "MessageHistory";

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            GridPageModelData pageModel = new GridPageModelData
            {
                ExtraButtonURL = new ActionLink("Move Selected", "javascript: initMoveMessages(false)"),
                ExtraButtonUrlLeftFloated = false
            };
            return pageModel;
        }
        protected override GridControl CreateControlModel(MessageHistorySearchFilterProperties filters, string controlID = null)
        {
            GridControl model = base.CreateControlModel(filters, controlID);
            model.ShowQuickSearch = true;
            model.ShowAdvancedSearch = true;
            // A fresh model opens the form unfiltered, with All first in the type list and the
            // statuses in enum order.
            model.AdvancedSearchModel = new MessageHistoryAdvancedSearchModel();
            model.JavascriptSources.Add("/DllResources/MelleTra/GUI/Scripts/messageHistory.js");
            return model;
        }
    }
}
