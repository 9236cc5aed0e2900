/*
 * Connects one configured CAPI ISDN controller to the PBX as an outside line and bridges calls in
 * both directions through per-call handlers. The constructor reads the provider settings, then
 * InitializeClientConnection opens CAPI and moves State to Success or Failed. Incoming ISDN
 * connections arrive through ISDNOnIncomingPhysicalConnection and PBX calls through OnCalled. Both
 * check State and maxCalls under sync, then build an ISDNCallHandler, add it to callHandlers and
 * start it. HandlerCompleted removes finished handlers and can force the line into Failed.
 * CloseClientConnection force-closes live handlers and releases CAPI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mommosoft.Capi;
using log4net;
using ElraRio.CallHandlers;
using VeltaBex.Config.ISDN;
using GarmeNia;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;

using GarmeNia.Concurrent;
using GarmeNia.Util;
using ElraRio.Log;

using VeltaBex;
using VeltaBex.Helpers;
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;

namespace ElraRio
{
    internal class ISDNProviderExtension : IISDNProviderExtension
    {
        public const string TypeName = "ISDNProvider";

        private IPBXCallFactory pbxCallFactory;
        private string device;
        /// <summary>
        /// -1 means no limit; any other value is the number of live handlers at which new calls are
        /// turned away.
        /// </summary>
        private int maxCalls;
        private CapiApplication capi;
        private Controller capiController;
        /// <summary>
        /// Live handlers for calls in either direction; its Count is compared with maxCalls for
        /// capacity, and HandlerCompleted removes entries.
        /// </summary>
        private ConcurrentList<ICallHandler> callHandlers = new ConcurrentList<ICallHandler>();
        private readonly ILog logger;
        private readonly ICallManager callManager;

        /// <summary>
        /// Guards the capacity and state check in both call entry points.
        /// </summary>
        private readonly object sync;
        private ISDNProviderState _state;
        /// <summary>
        /// The first comma-separated configured phone number, trimmed, and passed to every call
        /// handler; set to an empty string if reading it throws.
        /// </summary>
        private readonly string _isdnSourceNumber;

        private readonly List<string> phoneNumbers;
        private readonly INotificationManager notificationManager;

        private readonly ISDNProviderInfo config;

        /// <summary>
        /// internalRecreation only suppresses the initializing and initialized info log lines; the
        /// rest of setup is the same.
        /// </summary>
        public ISDNProviderExtension(ISDNProviderInfo providerConfig, bool internalRecreation = false)
        {
            sync = new object();
            LineId = providerConfig.ID;
            ExtensionID = providerConfig.ID;
            device = providerConfig.Device;
            maxCalls = providerConfig.MaxCalls;
            pbxCallFactory = ServiceLocator.GetService<IPBXCallFactory>();
            logger = LogManager.GetLogger("OutsideLine.ISDNProvider." + providerConfig.ID);

            callManager = ServiceLocator.GetService<ICallManager>();
            notificationManager = ServiceLocator.GetService<INotificationManager>();

            State = ISDNProviderState.Init;
            // Entries are not trimmed here, so "100, 200" yields "100" and " 200"; PhoneNumbers
            // and GetPhoneNumbers return this same list instance.
            phoneNumbers = providerConfig.PhoneNumbers.Split(',').ToList();
            PhoneNumbers = phoneNumbers;

            try
            {
                _isdnSourceNumber = providerConfig.PhoneNumbers.Split(',').First().Trim();

            }
            catch (Exception)
            {
                _isdnSourceNumber = "";
            }

            config = providerConfig;
            InitializeClientConnection(internalRecreation);
        }

        private void InitializeClientConnection(bool internalRecreation)
        {
            if (!internalRecreation)
            {
                logger.LogWithCode(LogCodes.InfoInitializing);
            }

            try
            {
                // The first argument grows with the connection count, 1024 plus 1024 per
                // connection: a CapiMaxConnections of 4 gives 5120.
                capi = new CapiApplication(
                    1024 + 1024 * config.CapiMaxConnections,
                    config.CapiMaxConnections,
                    config.CapiMaxBDataBlocks,
                    config.CapiMaxBDataLength);
                capiController = null;
                // With no device selected, this returns before any controller lookup, so State
                // stays Init rather than becoming Failed.
                if (string.IsNullOrEmpty(device))
                {
                    logger.LogWithCode(LogCodes.WarnISDNDeviceNotSelected);
                    CloseClientConnection();
                    return;
                }

                // Controllers are matched by their ID rendered as text against the configured
                // device string, and the first match wins.
                foreach (Controller controller in capi.Controllers)
                {
                    var controllerID = string.Format("{0}", controller.ID);
                    if (controllerID == device)
                    {
                        capiController = controller;
                        logger.LogWithCode(LogCodes.InfoUsingController, controller);
                        break;
                    }
                }

                if (capiController == null)
                {
                    logger.LogWithCode(LogCodes.WarnSelectedISDNNotFound, device);
                    // service in not working state
                    State = ISDNProviderState.Failed;
                    CloseClientConnection();
                    return;
                }

                // Only a controller that reports Down is used; any other status counts as in use
                // and fails the line.
                if (capiController.Status != ControllerStatus.Down)
                {
                    logger.LogWithCode(LogCodes.WarnCAPIAlreadyinUse, capiController.Status);
                    State = ISDNProviderState.Failed;
                    CloseClientConnection();
                    return;
                }

                capi.IncomingPhysicalConnection += ISDNOnIncomingPhysicalConnection;

                capiController.Listen(CIPMask.OutgoingCalls
                                      | CIPMask.Internode
                                      | CIPMask.ExPublicNetwork
                                      | CIPMask.ExPublicNetworkWithoutPreemption
                                      | CIPMask.ExPublicNetworkInversedPreemption);
                State = ISDNProviderState.Success;
                if (!internalRecreation)
                {
                    logger.LogWithCode(LogCodes.InfoISDNInitialized); 
                }
            }
            catch (Exception)
            {
                // Any exception during CAPI setup leaves the line Failed and releases whatever was
                // opened.
                logger.LogWithCode(LogCodes.ErrorCannotInitializeCAPI);
                State = ISDNProviderState.Failed;
                CloseClientConnection();
            }

        }

        #region IOutsideLine

        public string LineId { get; private set; }

        public IEnumerable<string> GetPhoneNumbers()
        {
            return phoneNumbers;
        }

        #endregion

        /// <summary>
        /// For each incoming ISDN connection, this rejects with Busy when the line is full or not
        /// in Success. Otherwise it turns the ISDN numbers into SIP addresses, starts a handler
        /// that owns e.Connection, and gives the PBX call to the call manager for routing.
        /// </summary>
        private void ISDNOnIncomingPhysicalConnection(object sender, IncomingPhysicalConnectionEventArgs e)
        {
            logger.LogWithCode(LogCodes.DebugIncomingISDNCall,
                               string.IsNullOrEmpty(e.Connection.CallingPartyNumber) ? "BLOCKED NUMBER" : e.Connection.CallingPartyNumber,
                               e.Connection.CalledPartyNumber);

            string calledPhoneNumber = e.Connection.CalledPartyNumber;

            lock (sync)
            {
                // Example: maxCalls 2 with two live handlers gives 2 <= 2, so the call is
                // rejected; maxCalls -1 skips the count test.
                if ((maxCalls != -1 && maxCalls <= callHandlers.Count)
                    || State != ISDNProviderState.Success)
                {
                    // The limit message is logged only when capacity, not state, caused the
                    // rejection.
                    if (State == ISDNProviderState.Success)
                    {
                        logger.LogWithCode(LogCodes.DebugMaxcallLimitReached, maxCalls, "ISDN");
                    }
                    logger.LogWithCode(LogCodes.WarnRejectingCall, "ISDN");
                    e.Connection.Answer(Reject.Busy, B1Protocol.Audio, B2Protocol.Transparent, B3Protocol.Transparent);
                    return;
                }
            }

            // An empty calling number becomes BLOCKED NUMBER in the second SIPAddress argument,
            // while the raw, possibly empty, number is still passed as the first.
            string callerAddress =
                string.IsNullOrEmpty(e.Connection.CallingPartyNumber)
                    ? "BLOCKED NUMBER"
                    : e.Connection.CallingPartyNumber;

            string host = DialInfoHelper.GetPBXHost();
            var callerSIPAddress = new SIPAddress(e.Connection.CallingPartyNumber, callerAddress, host);
            var calledSIPAddress = new SIPAddress(calledPhoneNumber, calledPhoneNumber, host);
            {
                IPBXCall pbxCall = pbxCallFactory.CreateServerCall(
                            this,
                            new DialParameters(new DialInfo(calledSIPAddress, callerSIPAddress)));

                ICallHandler callHandler = new ISDNCallHandler(
                            pbxCall,
                            capiController,
                            logger,
                            _isdnSourceNumber,
                            config,
                            e.Connection);
                callHandlers.Add(callHandler);
                logger.LogWithCode(LogCodes.DebugCreatingCallHandler, callHandlers.Count, maxCalls == -1 ? "Unlimited" : maxCalls.ToString(CultureInfo.InvariantCulture));
                // Completed is subscribed before Start, so a Completed raised during Start still
                // reaches HandlerCompleted.
                callHandler.Completed += HandlerCompleted;
                callHandler.Start();
                // Routing is the last step, after the handler is registered and started.
                callManager.RouteCall(pbxCall);
            }
        }

        /// <summary>
        /// Messages are ignored by this extension.
        /// </summary>
        public void OnMessageReceived(Message message)
        {
        }
        #region IExtension

        public string ExtensionID { get; private set; }

        public string Type
        {
            get
            {
                return TypeName;
            }
        }

        /// <summary>
        /// Handles a call the PBX sends to this line. The handler gets a null connection argument,
        /// where the ISDN-incoming path passes e.Connection.
        /// </summary>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            logger.LogWithCode(LogCodes.DebugIncomingPBXCall);

            lock (sync)
            {
                if ((maxCalls != -1 && maxCalls <= callHandlers.Count)
                    || State != ISDNProviderState.Success)
                {
                    if (State == ISDNProviderState.Success)
                    {
                        logger.LogWithCode(LogCodes.DebugMaxcallLimitReached, maxCalls, "PBX");
                    }
                    // When the line is full or not in Success, the call is not refused at once:
                    // this hook rejects it when it reaches Setup, and the handler below is still
                    // created for the call.
                    call.CallStateChanged += (sender, args) =>
                    {
                        if (args.State != CallState.Setup)
                        {
                            return;
                        }
                        logger.LogWithCode(LogCodes.WarnRejectingCall, "PBX");
                        ((ICall) sender).Reject();
                    };
                }

                ISDNCallHandler callHandler = new ISDNCallHandler(call, capiController, logger, _isdnSourceNumber, config, null);
                callHandlers.Add(callHandler);
                callHandler.Completed += HandlerCompleted;
                callHandler.Start();
                logger.LogWithCode(LogCodes.DebugCreatingCallHandler, callHandlers.Count, maxCalls == -1 ? "Unlimited" : maxCalls.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        /// <summary>
        /// The sender is cast to ISDNCallHandler, which is the type both entry points create.
        /// Unsubscribing drops this extension's link to the handler, and TryRemove frees a capacity
        /// slot.
        /// </summary>
        private void HandlerCompleted(object sender, GenericEventArgs<bool> e)
        {
            var handler = (ISDNCallHandler)sender;
            handler.Completed -= HandlerCompleted;
            callHandlers.TryRemove(handler);
            logger.LogWithCode(LogCodes.DebugRemoveCallHandler,
                callHandlers.Count,
                maxCalls == -1 ? "Unlimited" : maxCalls.ToString(CultureInfo.InvariantCulture));
            // you can turn ISDN to artifically failed
            // state - all further call request will be rejected
            if (e.Item)
            {
                State = ISDNProviderState.Failed;
                CloseClientConnection();
            }
        }

        /// <summary>
        /// A notification fires only when ExtensionID is set and the previous state was Failed or
        /// Success, and it reports whether the new value is Success. For example, Success to Failed
        /// sends false, while Init to Success sends nothing.
        /// </summary>
        public ISDNProviderState State
        {
            get
            {
                return _state;
            }
            private set
            {
                if (ExtensionID != null && (_state == ISDNProviderState.Failed || _state == ISDNProviderState.Success))
                {
                    notificationManager.OutsideLineStateChanged(value == ISDNProviderState.Success, ExtensionID);
                }
                _state = value;
            }
        }

        public List<string> PhoneNumbers { get; private set; }


        /// <summary>
        /// Live handlers are force-closed before the event is detached and CAPI is disposed. capi
        /// is set to null, so a later call skips that block, but capiController is disposed
        /// whenever it is non-null. Exceptions are logged by message and not rethrown.
        /// </summary>
        public void CloseClientConnection()
        {
            try
            {
                if (capi != null)
                {
                    foreach (ICallHandler callHandler in callHandlers) { callHandler.ForceClose(); }
                    capi.IncomingPhysicalConnection -= ISDNOnIncomingPhysicalConnection;
                    capi.Dispose();
                    capi = null;
                }
                
                if (capiController != null)
                {
                    capiController.Dispose();
                }
            }
            catch(Exception e)
            {
                logger.LogWithCode(LogCodes.ErrorWhileClosingClientconnections, e.Message);
            }
        }
    }
}
