/*
 * Extends the shared extension detail page for outside lines by adding a Messages category to the
 * modify model, built from a compose link and a message template link. Subclasses supply the
 * message type that the compose link opens with.
 */
using System;
using System.Web.Mvc;
using VeltaBex.Config;
using VeltaBex.Config.DialPlan;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.Abstract;
using EltaTor;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;

namespace VeltaBex.GUI.MessageQueue
{
    /// <summary>
    /// Outside line variant: compose and message template links, with no mail folders.
    /// </summary>
    public abstract class AbstractMessageOutsideLineDetailsController<Model, Service> : ExtensionDetailsController<Model, Service>
        where Model : IBaseExtensionConfig
        where Service : class, IExtensionGUIService<Model>
    {
        public const string ComposeIcon = "DllResources/BrireRex/GUI/Content/images/compose.png";

        /// <summary>
        /// Passed as messageType to the Composer controller's Index action, along with this
        /// entity's id as source.
        /// </summary>
        protected abstract string DefaultMessageType { get; }

        protected override NewDetailsModel CreateModifyModel(string id)
        {
            var model = base.CreateModifyModel(id);
            // With no base model there is nothing to extend, so null is passed on.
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

            // The template grid link carries this entity's id as its route id.
            var messageTemplateLink = new DetailsPanelLinkItem()
            {
                Name = "Message Templates",
                Image = "/Content/_images/EntityDetails/notification_icon_16x16.png",
                ActionLink = new ActionLink("Message Templates", "Index", "MessageTemplateGrid", new { id = id })
            };

            // Compose is added before templates, so it is the first item in the list.
            manageModel.Items.Add(composeLink);
            manageModel.Items.Add(messageTemplateLink);
            // Index 2 requires at least two categories in the base model.
            model.Categories.Insert(2, new DetailsCategory("Messages", "EntityDetails/Manage", manageModel));
            return model;
        }


    }
}
