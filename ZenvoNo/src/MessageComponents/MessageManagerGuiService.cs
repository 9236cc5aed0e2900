/*
 * Answers a GUI client's requests about stored messages: paged searches, per-folder counts,
 * deletion, status changes, and enqueueing new SMS or Email messages. The constructor resolves the
 * queue manager, license manager and extension container once through ServiceLocator and creates
 * its own MessageDao. The four static status arrays define the folders and are shared by
 * searching, counting and folder deletion. Most methods catch any exception, log it through
 * ErrorOccured and return a neutral value (null, 0 or nothing). EnqueueMessage,
 * SetMessagesPerMinuteOfHandler and GetMessagesPerMinuteOfLicense have no such handling, so their
 * errors reach the caller.
 */
using VeltaBex.GUI.MessageQueue;
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex;
using VeltaBex.MessageQueue;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using GarmeNia.ServiceLocator;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.Message.SMS;
using VeltaBex.GUI;
using GarmeNia.License;
using GarmeNia.WCF;
using DeliveryStatus = VeltaBex.Message.DeliveryStatus;

namespace ZenvoNo.MessageComponents
{
    [WCFService(typeof(MessageManagerGuiService), typeof(IMessageManagerGUIService))]
    public class MessageManagerGuiService : IMessageManagerGUIService
    {
        /// <summary>
        /// Every history read, count, delete and status change goes through this DAO, which is
        /// created per service instance.
        /// </summary>
        private MessageDao _messageHistoryDao;
        private ILog logger;

        private IMessageQueueManager messageQueueManager;
        private ILicenseManager licenseManager;
        private IExtensionContainer extensionContainer;

        /// <summary>
        /// Folder definitions as status groups: Delivered and Incoming are both inbox, Sending and
        /// Queued are outbox. The same arrays drive query filtering, the count methods and
        /// DeleteFolder, so editing one group changes all three consistently.
        /// </summary>
        private static DeliveryStatus[] inbox = new DeliveryStatus[] { DeliveryStatus.Delivered, DeliveryStatus.Incoming };
        private static DeliveryStatus[] outbox = new DeliveryStatus[] { DeliveryStatus.Sending, DeliveryStatus.Queued };
        private static DeliveryStatus[] notsent = new DeliveryStatus[] { DeliveryStatus.NotSent, DeliveryStatus.Undelivered };
        private static DeliveryStatus[] sent = new DeliveryStatus[] { DeliveryStatus.Sent };

        /// <summary>
        /// Dependencies are fetched once here; later calls reuse these references rather than
        /// asking ServiceLocator again.
        /// </summary>
        public MessageManagerGuiService()
        {
            _messageHistoryDao = new MessageDao();
            logger = LogManager.GetLogger("MessageQueueGUIService");
            messageQueueManager = ServiceLocator.GetService<IMessageQueueManager>();
            licenseManager = ServiceLocator.GetService<ILicenseManager>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
        }

        /// <summary>
        /// Text search in General takes precedence: when it is non-empty, the SearchTemplate and
        /// folder are ignored entirely. The total count is taken before paging, so it reflects the
        /// whole filtered set, not just one page. Any exception, including a null searchCriteria,
        /// yields an empty page without logging.
        /// </summary>
        public PageResult<MongoDBMessage> GetMessageHistoryInfos(int pageNum, int rowPerPage, string orderBy, string direction, SearchCriteria<MongoDBMessage> searchCriteria, MessageFolder? folder = null)
        {
            try
            {
                var queryResult = _messageHistoryDao.GetAll();

                // Case-insensitive substring match over status name, type, sender, owner,
                // recipient, text and subject; null or empty fields are skipped. For example,
                // "sms" matches a MessageType of "SMS".
                if (!string.IsNullOrEmpty(searchCriteria.General))
                {
                    String general = searchCriteria.General.ToLower();

                    queryResult = queryResult.Where(entry => entry.MessageStatus.ToString().ToLower().IndexOf(general) != -1 ||
                                                        (!string.IsNullOrEmpty(entry.MessageType) && entry.MessageType.ToLower().IndexOf(general) != -1) ||
                                                        (!string.IsNullOrEmpty(entry.From) && entry.From.ToLower().IndexOf(general) != -1) ||
                                                        (!string.IsNullOrEmpty(entry.Owner) && entry.Owner.ToLower().IndexOf(general) != -1) ||
                                                        (!string.IsNullOrEmpty(entry.To) && entry.To.ToLower().IndexOf(general) != -1) ||
                                                        (!string.IsNullOrEmpty(entry.MessageText) && entry.MessageText.ToLower().IndexOf(general) != -1) ||
                                                        (!string.IsNullOrEmpty(entry.Subject) && entry.Subject.ToLower().IndexOf(general) != -1));
                }
                else if (searchCriteria.SearchTemplate != null)
                {

                    // Without a folder, the template's status filters unless it is All. With a
                    // folder, the template's status is ignored and the folder's status group
                    // applies instead.
                    if (folder == null)
                    {
                        //Search by Status
                        if (searchCriteria.SearchTemplate.MessageStatus != DeliveryStatus.All)
                        {
                            queryResult = queryResult.Where(entry => entry.MessageStatus == searchCriteria.SearchTemplate.MessageStatus);
                        }
                    }
                    else
                    {
                        // MessageFolder values not listed here, such as All, add no status filter.
                        switch (folder.Value)
                        {
                            case MessageFolder.Inbox:
                                queryResult = queryResult.Where(entry => StatusEquals(entry.MessageStatus, inbox));
                                break;
                            case MessageFolder.Outbox:
                                queryResult = queryResult.Where(entry => StatusEquals(entry.MessageStatus, outbox));
                                break;
                            case MessageFolder.Sent:
                                queryResult = queryResult.Where(entry => StatusEquals(entry.MessageStatus, sent));
                                break;
                            case MessageFolder.NotSent:
                                queryResult = queryResult.Where(entry => StatusEquals(entry.MessageStatus, notsent));
                                break;
                        }
                    }

                    //Search by MessageType, From, To
                    if (!string.IsNullOrEmpty(searchCriteria.SearchTemplate.MessageType) && searchCriteria.SearchTemplate.MessageType != "All")
                    {
                        // Matching is a case-insensitive substring, so "em" would match "Email".
                        queryResult = queryResult.Where(entry => entry.MessageType.ToLower().IndexOf(searchCriteria.SearchTemplate.MessageType.ToLower()) != -1);
                    }

                    if (!string.IsNullOrEmpty(searchCriteria.SearchTemplate.Owner))
                    {
                        // This branch is entered only when Owner is set. An entry then passes if
                        // its Owner matches or if its Destination matches the template's
                        // Destination, so a Destination on its own never filters anything.
                        queryResult = queryResult.Where(entry => entry.Owner.ToLower().IndexOf(searchCriteria.SearchTemplate.Owner.ToLower()) != -1
                            || (entry.Destination != null && searchCriteria.SearchTemplate.Destination != null && entry.Destination.ToLower().IndexOf(searchCriteria.SearchTemplate.Destination.ToLower()) != -1));
                    }

                    if (!string.IsNullOrEmpty(searchCriteria.SearchTemplate.To))
                    {
                        // These filters skip entries whose To or From is null. Any exception goes
                        // to the outer catch, which returns an empty page.
                        queryResult = queryResult.Where(entry => entry.To != null && entry.To.ToLower().IndexOf(searchCriteria.SearchTemplate.To.ToLower()) != -1);
                    }

                    if (!string.IsNullOrEmpty(searchCriteria.SearchTemplate.From))
                    {
                        queryResult = queryResult.Where(entry => entry.From != null && entry.From.ToLower().IndexOf(searchCriteria.SearchTemplate.From.ToLower()) != -1);
                    }
                }

                // Counted before Skip/Take so the page result carries the full match total.
                int count = queryResult.Count();

                // Only the exact string "Ascending" sorts oldest first; any other value, including
                // null, sorts newest first. Pages are zero-based: pageNum 2 with rowPerPage 10
                // skips 20 entries and takes 10.
                if (direction == "Ascending")
                {
                    queryResult = (queryResult.OrderBy(entry => entry.Date).Skip(pageNum * rowPerPage).Take(rowPerPage));
                }
                else
                {
                    queryResult = (queryResult.OrderByDescending(entry => entry.Date).Skip(pageNum * rowPerPage).Take(rowPerPage));
                }

                // Materializes the paged query once so the result holds concrete items.
                var items = queryResult as IList<MongoDBMessage> ?? queryResult.ToList();

                return new PageResult<MongoDBMessage>(count, items.ToList());
            }
            catch (Exception)
            {
                // A default PageResult is returned on failure, and the caller cannot tell this
                // apart from a search that matched nothing.
                return new PageResult<MongoDBMessage>();
            }
        }

        /// <summary>
        /// Returns null when the DAO throws, after logging, so callers must handle null.
        /// </summary>
        public MongoDBMessage GetMessageFromMessageID(string messageID)
        {
            try
            {
                return _messageHistoryDao.GetMessageById(messageID);
            }
            catch (Exception e)
            {
                ErrorOccured("GetMessageFromMessageID", e.Message);
            }

            return null;
        }

        /// <summary>
        /// A license value of -1 means no fixed cap, so the queue's current per-second rate is
        /// scaled up and truncated. For example, 2.5 per second gives 150.
        /// </summary>
        public int GetMessagesPerMinuteOfLicense()
        {


            int mPM = this.licenseManager.Legitimacy.MaxSMSPerMinute;

            if (mPM == -1)
            {
                return (int)(messageQueueManager.MessagesPerSecond * 60);
            }
            else
            {
                return mPM;
            }
        }

        /// <summary>
        /// Passed straight to the queue manager with no logging or catching.
        /// </summary>
        public void SetMessagesPerMinuteOfHandler(string handler, int mpm)
        {
            messageQueueManager.SetMessagesPerMinuteOfHandler(handler, mpm);
        }

        /// <summary>
        /// Gets message count.
        /// </summary>
        /// <param name="source">Filter which specifies the message send/recieve source (phone number, extension or none). Set as null to leave out.</param>
        /// <returns></returns>
        public int GetMessageCount(string source)
        {
            // A null source counts across all sources, as the summary notes. Failures are logged
            // and reported as 0.
            try
            {
                return _messageHistoryDao.GetAllMessageCount(source);
            }
            catch (Exception e)
            {
                ErrorOccured("GetMessageCount", e.Message);
            }

            return 0;
        }

        /// <summary>
        /// The folder count methods differ only in which status group they pass. A 0 result may
        /// mean either an empty folder or a logged failure.
        /// </summary>
        public int GetIncomingMessageCount(string source)
        {
            try
            {
                return _messageHistoryDao.GetMessageCount(source, inbox);
            }
            catch (Exception e)
            {
                ErrorOccured("GetIncomingMessageCount", e.Message);
            }

            return 0;
        }

        public int GetOutgoingMessageCount(string source)
        {
            try
            {
                return _messageHistoryDao.GetMessageCount(source, outbox);
            }
            catch (Exception e)
            {
                ErrorOccured("GetOutgoingMessageCount", e.Message);
            }

            return 0;
        }

        public int GetNotSentMessageCount(string source)
        {
            try
            {
                return _messageHistoryDao.GetMessageCount(source, notsent);
            }
            catch (Exception e)
            {
                ErrorOccured("GetNotSentMessageCount", e.Message);
            }

            return 0;
        }

        public int GetSentMessageCount(string source)
        {
            try
            {
                return _messageHistoryDao.GetMessageCount(source, sent);
            }
            catch (Exception e)
            {
                ErrorOccured("GetSentMessageCount", e.Message);
            }

            return 0;
        }

        public void DeleteMessages(string[] ids)
        {
            try
            {
                // Failures are logged but not rethrown, so the caller gets no signal that nothing
                // was deleted.
                _messageHistoryDao.DeleteMessages(ids);
            }
            catch (Exception e)
            {
                ErrorOccured("DeleteMessages", e.Message);
            }
        }

        public void SetMessageStates(string[] ids, DeliveryStatus status)
        {
            try
            {
                // The DAO reports which ids actually changed; only those are passed to the queue
                // manager. If the DAO throws, no notification is sent.
                List<string> changes = _messageHistoryDao.SetMessageStates(ids, status);
                foreach (string s in changes)
                {
                    // Each changed id is reported to the queue manager one at a time.
                    messageQueueManager.NotifyMessageMovingAction(s);
                }
            }
            catch (Exception e)
            {
                ErrorOccured("SetMessageStates", e.Message);
            }
        }

        /// <summary>
        /// Sends message to the system which is forwarded to the outside.
        /// </summary>
        /// <param name="messageType">SMS or Email.</param>
        /// <param name="from">Source of message</param>
        /// <param name="to">Destination of message</param>
        /// <param name="content">Content of the message (not null)</param>
        /// <param name="subject">Subject of the message, if needed</param>
        /// <param name="destination">Destination network or extension</param>
        public EnqueueResult EnqueueMessage(string messageType, string from, string to, string content, string subject = null, string destination = null, string source = null)
        {
            // The sending extension comes from source when that names a known extension. An empty
            // or unknown source falls back to SystemExtension.Instance.
            Ozeki.VoIP.Message mes = null;
            IExtensionBase ext;
            if (!string.IsNullOrEmpty(source))
            {
                ext = extensionContainer.GetExtension(source);
                if (ext == null)
                    ext = SystemExtension.Instance;
            }
            else
            {
                ext = SystemExtension.Instance;
            }
            // Matching is exact and case-sensitive, so "sms" or "email" fall through and return
            // INVALID without touching the queue. Subject is used only for Email.
            switch (messageType)
            {
                case "SMS":
                    mes = new SmsMessage(ext, from, to, content);
                    break;
                case "Email":
                    mes = new EmailMessage(ext, from, to, content, subject);
                    break;
            }

            if (mes == null)
            {
                return new EnqueueResult(null, ResultStatus.INVALID);
            }

            // Queue errors are not caught here and propagate to the caller.
            return messageQueueManager.EnqueueMessage(mes, destination);

        }

        public void DeleteFolder(MessageFolder folder, string source)
        {
            try
            {
                // All wipes every message and ignores source; the other folders delete by status
                // group, scoped by source.
                switch (folder)
                {
                    case MessageFolder.All:
                        _messageHistoryDao.DeleteAllMessages();
                        break;

                    case MessageFolder.Inbox:
                        _messageHistoryDao.DeleteFolder(inbox, source);
                        break;

                    case MessageFolder.NotSent:
                        _messageHistoryDao.DeleteFolder(notsent, source);
                        break;

                    case MessageFolder.Outbox:
                        _messageHistoryDao.DeleteFolder(outbox, source);
                        break;

                    case MessageFolder.Sent:
                        _messageHistoryDao.DeleteFolder(sent, source);
                        break;

                }
            }
            catch (Exception e)
            {
                ErrorOccured("DeleteFolder", e.Message);
            }
        }

        private void ErrorOccured(string method, string error)
        {
            // Only the method name and exception message are logged; the stack trace is not kept.
            logger.ErrorFormat("An error occured during execution of method {0}: {1}", method, error);
        }

        private bool StatusEquals(DeliveryStatus status, IEnumerable<DeliveryStatus> statuses)
        {
            // Linear membership test against one of the small status arrays.
            return statuses.Contains(status);
        }
    }
}
