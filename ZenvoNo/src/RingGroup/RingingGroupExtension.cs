using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.SDK;
using ZenvoNo.RingGroup;
using VeltaBex;
using VeltaBex.Config;
using VeltaBex.Config.RingGroup;
using VeltaBex.GroupCaller;
using VeltaBex.Log;
using VeltaBex.Message.Email;
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.MessageQueue;
using GarmeNia;

namespace ZenvoNo.RingGroup
{
    /// <summary>
    /// A ring group extension: rings members on incoming calls and fans messages out to every
    /// member.
    /// </summary>
    public class RingingGroupExtension : IRingingGroupExtension, IMainCallGetter
    {
        /// <summary>
        /// List of the ringGroup's members' usernames
        /// </summary>
        private List<string> _members;

        /// <summary>
        /// Logging instance for logging the actions of the ringGroup extension
        /// </summary>
        private ILog _logger;

        /// <summary>
        /// Internal list of call handlers that ring the members of the ringGroup using the strategy in the configuration
        /// </summary>
        private List<RingingGroupCallHandler> _callHandlers;

        private IMessageQueueManager msgManager;

        /// <summary>
        /// Object for thread-safe purposes (locking thread)
        /// </summary>
        private object _sync;

        private bool enabled;

        public static String TypeName = "RingingGroup";

        /// <summary>
        /// Object containing the ringGroup extension's settings from the database 
        /// </summary>
        private RingingGroupConfig _config;

        /// <summary>
        /// The constructor initializes and sets the ringGroup extension's functionality from the passed configuration
        /// </summary>
        /// <param name="config">Object containing the ringGroup extension's settings from the database</param>
        public RingingGroupExtension(RingingGroupConfig config)
        {
            _sync = new object();

            ExtensionID = config.ID;

            _logger = LogManager.GetLogger("Extension.RingGroup." + ExtensionID);

            msgManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<IMessageQueueManager>();

            _callHandlers = new List<RingingGroupCallHandler>();

            Modify(config);
        }

        /// <summary>
        /// Getter of the member list
        /// </summary>
        /// <returns>Returns the copy of the list of the ringGroup's members' usernames</returns>
        public List<string> Members
        {
            get
            {
                // A copy is returned so callers cannot change the member list used for ringing and
                // messaging.
                return new List<string>(_members);
            }
        }

        public RingingStrategyType RingingStrategy
        {
            get;
            private set;
        }

        public int RingTime
        {
            get;
            private set;
        }

        public void OnMessageReceived(Ozeki.VoIP.Message message)
        {
            EmailMessage ems = message as EmailMessage;

            // Each member gets its own copy of the message addressed to that member; with no
            // members nothing is sent.
            foreach (var member in _members)
            {
                if (ems != null)
                {
                    // Email messages are rebuilt field by field so the recipient can be replaced
                    // while the other email fields are kept.
                    EmailMessage newMessage = new EmailMessage(ems.ID, ems.Source, ems.Sender, member, ems.Content, ems.Subject, ems.HopCount, ems.IsBodyHtml, ems.Headers as List<IMessageHeader>);
                    msgManager.EnqueueMessage(newMessage, null);
                }
                else
                {
                    Ozeki.VoIP.Message newMessage = message.CloneAndModify(message.Sender, member, message.Content);
                    msgManager.EnqueueMessage(newMessage, null);
                }
            }
        }

        public string ExtensionID
        {
            get;
            private set;
        }

        public string Type 
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Rejects the incoming call if the ring group is disabled, otherwise creates a call handler that rings the members of the ring group
        /// </summary>
        /// <param name="call">The incoming call from the Ozeki.VoIP.SDK</param>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            // A disabled group rejects at once and creates no handler.
            if (!enabled)
            {
                call.Reject();
                return;
            }
            lock (_sync)
            {
                // The handler captures the current configuration, so a later Modify affects only
                // new calls.
                RingingGroupCallHandler _callHandler = new RingingGroupCallHandler(call, this, _logger, _config);

                _callHandlers.Add(_callHandler);

                _callHandler.Completed += HandlerCompleted;
            }
        }

        private void HandlerCompleted(object sender, EventArgs e)
        {
            lock (_sync)
            {
                RingingGroupCallHandler callHandler = (RingingGroupCallHandler)sender;

                ILogEx.LogWithCode(_logger, PBXLogCodes.HandlingOnHandlerEnded);

                // Unsubscribing before removal keeps the extension from holding the handler after
                // its call ends.
                callHandler.Completed -= HandlerCompleted;

                _callHandlers.Remove(callHandler);
            }
        }

        public ICall GetMainCall(ICall call)
        {
            // The first handler that recognises the call wins; null means no handler owns it.
            List<RingingGroupCallHandler> handlers;
            lock (_sync) handlers = new List<RingingGroupCallHandler>(_callHandlers);
            foreach (RingingGroupCallHandler handler in handlers)
            {
                ICall firstRingGroupCall = handler.GetFirstRingGroupCall(call);
                if(firstRingGroupCall != null)
                    return firstRingGroupCall;
            }
            return null;
        }

        public void HangUpRootCall(ICall call)
        {
            List<RingingGroupCallHandler> handlers;
            lock (_sync) handlers = new List<RingingGroupCallHandler>(_callHandlers);
            foreach (RingingGroupCallHandler handler in handlers)
            {
                var hungUp = handler.HangUpRootCall(call);
                // Only one handler can own a given outgoing call, so the search stops at the first
                // match.
                if (hungUp) break;
            }
        }
        /// <summary>
        /// Modifies the ringInGroup according to the passed configuration file
        /// </summary>
        /// <param name="config">Configuration that sets the ringInGroup's settings in database</param>
        public void Modify(RingingGroupConfig config)
        {
            lock (_sync)
            {
                // A configuration for a different ID is ignored, so the extension ID never changes
                // after construction.
                if (config.ID != ExtensionID)
                {
                    return;
                }
                enabled = config.Enabled;
                RingingStrategy = config.RingingStrategy;
                RingTime = config.RingTime;
                _members = config.Members;
                _config = config;
            }
        }
    }
}
