/*
 * Base details controller for message-handling extensions. A subclass supplies DefaultMessageType
 * and ControllerName; the first goes into the compose link and the second routes the trash icons.
 * The modify page gets a "Messages" category with a bold compose link and four folder links
 * showing message counts. Each folder link has a trash icon that issues a GET to DeleteFolder on
 * the subclass's controller. The activity panel is reduced to one availability item.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using VeltaBex;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.Abstract;
using VeltaBex.Message;
using EltaTor;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;

namespace VeltaBex.GUI.MessageQueue
{
    public abstract class AbstractMessageExtensionDetailsController<Model, Service> : ExtensionDetailsController<Model, Service>
    where Model : IBaseExtensionConfig
        where Service : class, IExtensionGUIService<Model>
    {

        /// <summary>
        /// Icon paths used by the compose link, the four folder links and the trash image.
        /// </summary>
        public const string FolderInbox = "DllResources/BrireRex/GUI/Content/images/finbox_icon.png";
        public const string FolderOutbox = "DllResources/BrireRex/GUI/Content/images/foutbox_icon.png";
        public const string FolderSentbox = "DllResources/BrireRex/GUI/Content/images/fsent_icon.png";
        public const string FolderNotSentbox = "DllResources/BrireRex/GUI/Content/images/fnot_sent_icon.png";
        public const string ComposeIcon = "DllResources/BrireRex/GUI/Content/images/compose.png";
        public const string TrashIcon = "DllResources/BrireRex/GUI/Content/images/ftrash_icon.png";

        /// <summary>
        /// Set once in the constructor and used for the folder counts and for emptying folders.
        /// </summary>
        protected IMessageManagerGUIService MessageManagerGuiService;

        protected abstract string DefaultMessageType { get; }
        protected abstract string ControllerName { get; }

        protected AbstractMessageExtensionDetailsController()
        {
            MessageManagerGuiService = CreateWCFService<IMessageManagerGUIService>();
        }

        /// <summary>
        /// folder must match a MessageFolder member name, because Enum.Parse here is case-sensitive
        /// and throws ArgumentException otherwise. The trash links send MessageFolder.ToString()
        /// values, so they parse back.
        /// </summary>
        public void DeleteFolder(string folder, string source)
        {
            MessageManagerGuiService.DeleteFolder((MessageFolder)Enum.Parse(typeof(MessageFolder), folder), source);
        }

        /// <summary>
        /// A null base model is passed through. Otherwise the Messages category goes at index 2, so
        /// the base model needs at least two categories.
        /// </summary>
        protected override NewDetailsModel CreateModifyModel(string id)
        {
            var model = base.CreateModifyModel(id);
            if (model == null)
            {
                return null;
            }
            var manageModel = new ManageModel();

            var composeLink = new DetailsPanelLinkItem()
            {
                Name = "Compose",
                Image = ComposeIcon,
                ActionLink = new ActionLink("Compose", "Index", "Composer", new { messageType = DefaultMessageType, source = id })
            };

            composeLink.ActionLink.HtmlAttributes.Add("style", "font-weight:bold;");
            manageModel.Items.Add(composeLink);
            CreateBoxLinks(manageModel, id);

            model.Categories.Insert(2, new DetailsCategory("Messages", "EntityDetails/Manage", manageModel));
            return model;
        }

        /// <summary>
        /// Does not call the base method, so the panel shows only availability, and it stays empty
        /// when the extension is missing. An item named "Enable" is relabelled "Connected".
        /// </summary>
        protected override ActivityModel CreateActivityModel(string id)
        {
            var model = new ActivityModel();

            var extensionGuiService = GuiService;
            Model ext = extensionGuiService.Get(id);
            if (ext == null)
            {
                return model;
            }
            var availItem = CreateAvailabilityItem(id);
            if (availItem.Name == "Enable")
            {
                availItem.Text = "Connected";
            }
            model.Items.Add(availItem);

            return model;
        }

        /// <summary>
        /// Adds Inbox, Outbox, Sent and Not Sent in that order. Each label ends with a count, for
        /// example "Inbox (5)" when the service reports 5 incoming messages. Each link also gets a
        /// trash image as its additional action.
        /// </summary>
        private void CreateBoxLinks(ManageModel model, string id)
        {
            var LinkItem = new DetailsPanelLinkItem()
            {
                Name = "Inbox",
                Image = FolderInbox,
                ActionLink = new ActionLink("Inbox (" + MessageManagerGuiService.GetIncomingMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = MessageFolder.Inbox, source = id }),
                AdditionalAction = GetTrashImage(MessageFolder.Inbox.ToString(), id)
            };

            model.Items.Add(LinkItem);

            LinkItem = new DetailsPanelLinkItem()
            {
                Name = "Outbox",
                Image = FolderOutbox,
                ActionLink = new ActionLink("Outbox (" + MessageManagerGuiService.GetOutgoingMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = MessageFolder.Outbox, source = id }),
                AdditionalAction = GetTrashImage(MessageFolder.Outbox.ToString(), id)
            };

            model.Items.Add(LinkItem);

            LinkItem = new DetailsPanelLinkItem()
            {
                Name = "Sent",
                Image = FolderSentbox,
                ActionLink = new ActionLink("Sent (" + MessageManagerGuiService.GetSentMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = MessageFolder.Sent, source = id }),
                AdditionalAction = GetTrashImage(MessageFolder.Sent.ToString(), id)
            };

            model.Items.Add(LinkItem);

            LinkItem = new DetailsPanelLinkItem()
            {
                Name = "NotSent",
                Image = FolderNotSentbox,
                ActionLink = new ActionLink("Not Sent (" + MessageManagerGuiService.GetNotSentMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = MessageFolder.NotSent, source = id }),
                AdditionalAction = GetTrashImage(MessageFolder.NotSent.ToString(), id)
            };

            model.Items.Add(LinkItem);
        }
        private string GetTrashImage(string folder, string source)
        {
            // For example, a ControllerName of "Foo" with folder "Inbox" and source "100" yields
            // an image whose click GETs "/Foo/DeleteFolder?folder=Inbox&source=100".
            return string.Format("&nbsp<img src='{0}' alt='empty' onclick='javascript: $.get(\"/{1}/{2}?folder={3}&source={4}\");' style='cursor: pointer;'/>", TrashIcon, ControllerName, "DeleteFolder", folder, source);
        }
    }
}
