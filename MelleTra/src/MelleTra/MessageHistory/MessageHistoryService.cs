/*
 * MEF-exported core service that copies email attachments into a content folder and trims message
 * tables on a timer. Start subscribes to the message queue's sending event, starts a ten-minute
 * trim timer and launches a background worker thread. The event handler only queues copy jobs, and
 * the worker runs them in order, then sleeps on a ManualResetEventSlim until AddAction or Stop
 * signals it. Stop reverses the subscription and timer and clears isprocessing before signaling,
 * so the worker can exit.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Concurrent;
using System.Threading;
using System.Timers;
using log4net;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Timer = System.Timers.Timer;

namespace MelleTra.MessageHistory
{
    [Export(typeof(ICoreService))]
    class MessageHistoryService : ICoreService
    {
        private IMessageQueueManager _messageManager;
        private MessageDao _messageHistoryDao;
        private ILocationHelper _locationHelper;
        private Timer _trimTimer;
        private ILog _logger;
        private Thread worker;
        /// <summary>
        /// Set true in Start and false in Stop; the worker loop runs only while it is true.
        /// </summary>
        private bool isprocessing;
        /// <summary>
        /// Signaled by AddAction and Stop; the worker waits on it when the queue is empty and
        /// resets it after waking.
        /// </summary>
        private ManualResetEventSlim threadController;
        private ConcurrentQueue<Action> actionqueue;

        public MessageHistoryService()
        {
            _messageManager = ServiceLocator.GetService<IMessageQueueManager>();
            _locationHelper = ServiceLocator.GetService<ILocationHelper>();
            _messageHistoryDao = new MessageDao();

            // 600000 ms is ten minutes; the timer does not run until Start.
            _trimTimer = new Timer(600000);
            _trimTimer.AutoReset = true;
            _trimTimer.Elapsed += TrimTimerOnElapsed;

            _logger = LogManager.GetLogger("RenlaLioService.MessageHistoryService");

            // Created unsignaled, so the worker blocks until the first job or Stop.
            threadController = new ManualResetEventSlim(false);
            actionqueue = new ConcurrentQueue<Action>();
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        public void Start()
        {
            _messageManager.MessageSending += MessageManagerOnMessageSending;
            _trimTimer.Start();

            // A background thread does not keep the process alive at shutdown.
            worker = new Thread(ProcessActionQueue);
            worker.IsBackground = true;
            // Set before the thread starts so the loop condition is already true on its first
            // check.
            isprocessing = true;
            worker.Start();
        }
        /// <summary>
        /// Call when the service is stopping.
        /// </summary>
        public void Stop()
        {
            _messageManager.MessageSending -= MessageManagerOnMessageSending;
            _trimTimer.Stop();
            // Clearing the flag before Set means the woken worker sees false and leaves its loop.
            // A batch it is already running is finished, but jobs queued after that are not run.
            isprocessing = false;
            threadController.Set();
        }

        #region Private methods
        private void MessageManagerOnMessageSending(object sender, MessageEventArgs messageEventArgs)
        {
            var message = messageEventArgs.Message;

            try
            {
                // Only messages typed "Email" are considered; others pass through untouched.
                if (message.MessageType == "Email")
                {
                    #region Save message data
                    var emailMessage = message as VeltaBex.Message.Email.EmailMessage;

                    if (emailMessage != null
                        && emailMessage.AttachmentsWithFilePaths != null
                        && emailMessage.AttachmentsWithFilePaths.Count != 0)
                    {
                        // The file copying is deferred to the worker so the sending event returns
                        // without disk I/O.
                        AddAction(() =>
                        {
                            SaveAttachments(emailMessage);
                        }
                        );
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Covers only errors raised in this handler; errors during copying are caught
                // inside SaveAttachments.
                _logger.ErrorFormat("An error occured while saving the attachment of an e-mail message: {0}", ex.Message);
            }
        }

        void TrimTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Runs on a thread-pool thread every ten minutes while the service is started.
            _messageHistoryDao.TrimTables();
        }

        void SaveAttachments(EmailMessage message)
        {
            try
            {
                // The Attachments folder under the content directory is created on first use.
                var path = System.IO.Path.Combine(_locationHelper.GetContentDirectoryLocation(), "Attachments");
                _logger.DebugFormat("Saving attachment to {0}", path);

                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                for (int i = 0; i < message.AttachmentsWithFilePaths.Count; i++)
                {
                    try
                    {
                        // Attachments whose source file no longer exists are skipped.
                        if (!System.IO.File.Exists(message.AttachmentsWithFilePaths[i].Filepath)) 
                        { 
                            continue; 
                        }

                        if (message.AttachmentsWithFilePaths[i] != null)
                        {
                            // GetFileName keeps only the last path part of the attachment name, so
                            // every copy lands directly in the Attachments folder; the message id in
                            // front keeps one message's file apart from another's of the same name.
                            var fullpath = System.IO.Path.Combine(path, message.ID + "_" + System.IO.Path.GetFileName(message.AttachmentsWithFilePaths[i].Attachment.Name));
                            // File.Copy is called without overwrite, so an existing target throws
                            // IOException. That error is logged below and the loop moves on to the
                            // next attachment.
                            System.IO.File.Copy(message.AttachmentsWithFilePaths[i].Filepath, fullpath);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorFormat("An error occured while saving an attachment to {0}: {1}", path, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("An error occured while saving an attachment: {0}", ex.Message);
            }
        }

        private void AddAction(Action act)
        {
            // Enqueuing before Set guarantees that a worker woken by the signal finds the job.
            actionqueue.Enqueue(act);
            threadController.Set();
        }

        /// <summary>
        /// Runs on the worker thread. Removes the oldest action from the queue and calls it.
        /// </summary>
        void ProcessActionQueue()
        {
            // The worker drains the queue before each wait. If a Reset clears a signal after a job
            // was enqueued, that job is still picked up on the next drain, so no job waits for
            // another signal.
            while (isprocessing)
            {
                Action action;
                while(actionqueue.TryDequeue(out action))
                {
                    // Actions are run without a catch here, so each action must handle its own
                    // exceptions, as SaveAttachments does.
                    action();
                };
                
                // Skips the wait when stopping so the loop condition ends the thread at once.
                if (!isprocessing)
                    continue;
                
                //this blocks the thread while the queue is empty
                threadController.Wait();
                //after unblocking it we resets it
                threadController.Reset();
            }
        }
        #endregion
    }
}
