/*
 * Builds the message queue details page from four parts: a title block, a Manage panel, an
 * example-solutions block and an information text. The Manage panel has a Compose link and one
 * link per folder that shows its message count. The counts come from a message manager service
 * created over WCF in the constructor, and DeleteFolder uses the same service to empty a folder.
 * Each folder link opens the ExtensionMessageHistory grid, and each carries a trash icon whose
 * click sends a GET to this controller's DeleteFolder action with that folder and source.
 */
using VeltaBex;
using Message = VeltaBex.Message;
using VeltaBex.GUI;
using EltaTor;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using EltaTor.Templates.EntityDetails;
using System;
using System.Web.Mvc;

namespace MelleTra.GUI.MessageHistory
{
    [ControllerExport("MessageHistoryDetails")]
    public class MessageHistoryDetailsController : DetailsController
    {
        public const string Name = "MessageHistoryDetails";

        /// <summary>
        /// Icon paths for the folder links, the Compose link and the trash icon built below.
        /// </summary>
        public const string FolderInbox = "DllResources/BrireRex/GUI/Content/images/finbox_icon.png";
        public const string FolderOutbox = "DllResources/BrireRex/GUI/Content/images/foutbox_icon.png";
        public const string FolderSentbox = "DllResources/BrireRex/GUI/Content/images/fsent_icon.png";
        public const string FolderNotSentbox = "DllResources/BrireRex/GUI/Content/images/fnot_sent_icon.png";
        public const string ComposeIcon = "DllResources/BrireRex/GUI/Content/images/compose.png";
        public const string TrashIcon = "DllResources/BrireRex/GUI/Content/images/ftrash_icon.png";

        /// <summary>
        /// Each controller instance has one service proxy, and every count and the folder delete go
        /// through it.
        /// </summary>
        private VeltaBex.GUI.MessageQueue.IMessageManagerGUIService MessageManagerGuiService;

        public MessageHistoryDetailsController()
        {
            // It is created in the constructor, so it exists before CreateModel or DeleteFolder
            // runs.
            MessageManagerGuiService = CreateWCFService<VeltaBex.GUI.MessageQueue.IMessageManagerGUIService>();
        }

        protected override string ConfigControllerName
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string MainTitle
        {
            get
            {
                return "Message Queue";
            }
        }

        protected override string InformationText
        {
            get
            {
                return "This message queue lets you keep track of all messages sent or received by Ozeki Phone System XE. The messages are sorted to four folder above by their current status. It is also possible to move messages from one folder to another. The message queue has limited storage capacity regarding messages. If you wish to save all your messages, please install a <a href='http://www.phonesystem.example/voip-message-reporter.html'>SQL message reporter</a>.";
            }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get
            {
                // Chooses which example solution CreateModel loads into the Solutions category.
                return SolutionCategory.Polling;
            }
        }

        protected override string BasicImage
        {
            get
            {
                return "DllResources/ZenvoNo/GUI/Content/message_icon.png";
            }
        }

        protected override NewDetailsModel CreateModel()
        {
            string header = "Messages";
            string footerMidTitle = "Message queue";
            // The footer's middle link targets the ExtensionMessageHistory Index with no route
            // values, which is the unfiltered list.
            PostURL footerMidActionlink = new PostURL("Index", "ExtensionMessageHistory", new { });
            // The right footer title is the name of the controller handling the current request.
            string footerRightTitle = EltaTor.Helpers.ControllerNameHelper.GetContextControllerName(ControllerContext);

            DetailsLayoutProperties properties = new DetailsLayoutProperties(header, header, footerMidActionlink, footerRightTitle);

            NewDetailsModel model = new NewDetailsModel(properties);

            ManageModel manageModel = new ManageModel();

            DetailsTitleModel titleModel = new DetailsTitleModel
            {
                MainTitle = this.MainTitle,
                Image = this.BasicImage
            };

            // Categories are added in this order: title, Messages, Solutions, Information.
            model.Categories.Add(new DetailsCategory("EntityDetails/Title", titleModel));

            DetailsPanelLinkItem compose = new DetailsPanelLinkItem()
            {
                Name = "Compose",
                Image = ComposeIcon,
                ActionLink = new ActionLink("Compose", "Index", "Composer", new { })
            };
            // Compose is set in bold so it stands apart from the folder links added after it.
            compose.ActionLink.HtmlAttributes.Add("style", "font-weight:bold;");
            manageModel.Items.Add(compose);

            // Here id is null, so each count call and each folder link's source route value
            // receives null.
            this.CreateBoxLinks(manageModel, null);
            model.Categories.Add(new DetailsCategory("Messages", "EntityDetails/Manage", manageModel));

            // Looked up by the Polling category from ExampleSolutionCategory.
            Solution solution = SolutionContainer.Instance.GetSolutionsByCategory(ExampleSolutionCategory);
            InformationModel infoModel = new InformationModel
            {
                Text = this.InformationText
            };
            SolutionModel solutionModel = new SolutionModel
            {
                ExampleSolution = solution
            };

            model.Categories.Add(new DetailsCategory("Solutions", "EntityDetails/Solutions", solutionModel));

            model.Categories.Add(new DetailsCategory("Information", "EntityDetails/Message", infoModel));
            return model;
        }

        protected override string GetLoggerName(string id)
        {
            return "MessageQueueManager";
        }

        public void DeleteFolder(string folder, string source)
        {
            // The folder must be a MessageFolder member name, or Enum.Parse throws before the
            // service is called. The source is passed through unchanged. The trash icon from
            // GetTrashImage calls this with, for example, folder=Inbox.
            MessageManagerGuiService.DeleteFolder((Message.MessageFolder)Enum.Parse(typeof(Message.MessageFolder), folder), source);
        }

        private void CreateBoxLinks(ManageModel model, string id)
        {
            // The All link has no route values, while the other four pass folder and source. All
            // five get a trash icon for their own folder.
            DetailsPanelLinkItem allFolderLink = new DetailsPanelLinkItem()
            {
                Name = "All",
                Image = FolderInbox,
                ActionLink = new ActionLink("All (" + MessageManagerGuiService.GetMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { }),
                AdditionalAction = GetTrashImage(Message.MessageFolder.All.ToString(), id)
            };
            model.Items.Add(allFolderLink);

            DetailsPanelLinkItem inboxFolderLink = new DetailsPanelLinkItem()
            {
                Name = "Inbox",
                Image = FolderInbox,
                ActionLink = new ActionLink("Inbox (" + MessageManagerGuiService.GetIncomingMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = Message.MessageFolder.Inbox, source = id }),
                AdditionalAction = GetTrashImage(Message.MessageFolder.Inbox.ToString(), id)
            };
            model.Items.Add(inboxFolderLink);

            DetailsPanelLinkItem outboxFolderLink = new DetailsPanelLinkItem()
            {
                Name = "Outbox",
                Image = FolderOutbox,
                ActionLink = new ActionLink("Outbox (" + MessageManagerGuiService.GetOutgoingMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = Message.MessageFolder.Outbox, source = id }),
                AdditionalAction = GetTrashImage(Message.MessageFolder.Outbox.ToString(), id)
            };
            model.Items.Add(outboxFolderLink);

            DetailsPanelLinkItem sentFolderLink = new DetailsPanelLinkItem()
            {
                Name = "Sent",
                Image = FolderSentbox,
                ActionLink = new ActionLink("Sent (" + MessageManagerGuiService.GetSentMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = Message.MessageFolder.Sent, source = id }),
                AdditionalAction = GetTrashImage(Message.MessageFolder.Sent.ToString(), id)
            };
            model.Items.Add(sentFolderLink);

            DetailsPanelLinkItem notSentFolderLink = new DetailsPanelLinkItem()
            {
                Name = "NotSent",
                Image = FolderNotSentbox,
                ActionLink = new ActionLink("Not Sent (" + MessageManagerGuiService.GetNotSentMessageCount(id) + ")", "Index", "ExtensionMessageHistory", new { folder = Message.MessageFolder.NotSent, source = id }),
                AdditionalAction = GetTrashImage(Message.MessageFolder.NotSent.ToString(), id)
            };
            model.Items.Add(notSentFolderLink);
        }

        private string GetTrashImage(string folder, string source)
        {
            // Produces an inline img whose onclick fires a jQuery GET to
            // /MessageHistoryDetails/DeleteFolder. For example, folder Sent with a null source
            // gives ?folder=Sent&source=, because string.Format writes null as empty. The response
            // is ignored, so the counts on the page stay as they were rendered.
            return string.Format("&nbsp<img src='{0}' alt='empty' onclick='javascript: $.get(\"/{1}/{2}?folder={3}&source={4}\");' style='cursor: pointer;'/>", TrashIcon, Name, "DeleteFolder", folder, source);
        }
    }
}
