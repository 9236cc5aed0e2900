/*
 * Sets up the message-history grid for a single extension. The grid gets a left-floated Move
 * Selected button that calls initMoveMessages(true), and quick search is turned on. The
 * advanced-search model stays hidden but is prefilled from the incoming filters, so the current
 * folder, status, type and party fields travel with the grid. The base controller's grid setup and
 * the messageHistory.js script are shared with MessageHistoryController.
 */
using EltaTor;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.MessageHistory
{
    [ControllerExport("ExtensionMessageHistory")]
    class ExtensionMessageHistoryController : AbstractMessageHistoryController
    {
        public const string Name = "ExtensionMessageHistory";

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            GridPageModelData pageModel = new GridPageModelData
            {
                ExtraButtonURL = new ActionLink("Move Selected", "javascript: initMoveMessages(true)"),
                ExtraButtonUrlLeftFloated = true
            };
            return pageModel;
        }
        protected override GridControl CreateControlModel(MessageHistorySearchFilterProperties filters, string controlID = null)
        {
            // The base setup runs first, and the lines below change only the search flags, the
            // advanced model and the script list.
            GridControl model = base.CreateControlModel(filters, controlID);
            model.ShowQuickSearch = true;
            model.ShowAdvancedSearch = false;

            MessageHistoryAdvancedSearchModel advancedModel = new MessageHistoryAdvancedSearchModel();
            // All means no status filter, so nothing is inserted. Any other status goes in at
            // index 0, ahead of the full list the constructor filled, so the chosen value appears
            // first and again in its usual place.
            if (filters.MessageStatus != VeltaBex.Message.DeliveryStatus.All)
            {
                advancedModel.MessageStatus.Insert(0, filters.MessageStatus.ToString());
            }
            if (!string.IsNullOrEmpty(filters.MessageType))
            {
                advancedModel.MessageType.Insert(0, filters.MessageType);
            }
            advancedModel.Source = filters.Source;
            advancedModel.Recipient = filters.Recipient;
            advancedModel.Sender = filters.Sender;
            // Folder is a hidden field in the model, so it is carried along without being shown.
            advancedModel.Folder = filters.Folder;

            model.AdvancedSearchModel = advancedModel;
            model.JavascriptSources.Add("/DllResources/MelleTra/GUI/Scripts/messageHistory.js");
            return model;
        }
    }
}
