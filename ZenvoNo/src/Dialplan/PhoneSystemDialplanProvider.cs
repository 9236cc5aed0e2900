using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;

using log4net;

using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.CallHistory;
using VeltaBex.Config.Addressbook;
using VeltaBex.Config.DialPlan;
using VeltaBex.Log;
using VeltaBex.Util;
using GarmeNia;
using GarmeNia.ServiceLocator;
using ZenvoNo.CallManager;

namespace ZenvoNo.Dialplan
{
    /// <summary>
    /// The phone system dialplan is an implementation of the dialplan provider interface. It is the 
    /// built in dialplan of the phone system. Its task is to deliver desired destination 
    /// information based on the call information that is passed to it. Desired destination  
    /// information means the calling party's side (caller) and the called party's side (callee), 
    /// plus some additional call related information. (For example, the routing timeout for the 
    /// given call). 
    /// </summary>
    [Export(typeof(IPhoneSystemDialplanProvider))]
    internal class PhoneSystemDialplanProvider : AbstractDialplanProvider, IPhoneSystemDialplanProvider
    {
        /// <summary>
        /// The extension registrar static object.
        /// </summary>
        private IExtensionContainer extensionContainer;

        /// <summary>
        /// Addressbook service.
        /// </summary>
        private IAddressbookService addressbookService;

        /// <summary>
        /// List of Call Routing Interceptors. 
        /// </summary>
        private List<ICallRoutingInterceptor> routingInterceptors;

        /// <summary>
        /// Default rule for initial call.
        /// </summary>
        private RuleInfo defaultRule;

        /// <summary>
        /// Default rule for transfer targets.
        /// </summary>
        private RuleInfo defaultNotAnsweredRule;

        /// <summary>
        /// Call History Log Dao
        /// </summary>
        CallHistoryDao callHistoryLogDao;

        /// <summary>
        /// Addressbook specific log.
        /// </summary>
        private ILog addressbookLoggger;

        /// <summary>
        /// The name of the logger used by this dial plan.
        /// </summary>
        protected override string LoggerName
        {
            get { return "ZenvoNo.Dialplan.PhoneSystemDialplanProvider"; }
        }

        /// <summary>
        /// The rule scope of this dial plan.
        /// </summary>
        protected override RuleScope Scope
        {
            get { return RuleScope.Calls; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PhoneSystemDialplanProvider()
        {
            this.callHistoryLogDao = new CallHistoryDao();

            this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            this.addressbookService = ServiceLocator.GetService<IAddressbookService>();

            // The interceptors found at construction are copied into a list. RegisterInterceptor
            // and UnregisterInterceptor then change it under a lock on the list itself.
            this.routingInterceptors = new List<ICallRoutingInterceptor>(
                ServiceLocator.GetServices<ICallRoutingInterceptor>());

            this.addressbookLoggger = LogManager.GetLogger("Addressbook");

            // These are the fallback rules returned by GetDefaultRule. An initial call goes to the
            // dialed number with a ring timeout of 90. Any later routing state disconnects.
            RuleSource ruleSource = new RuleSource(SourceType.None, null);
            RuleDestination defaultDestination = new RuleDestination(
                DestinationType.Dialed, null, 90);
            this.defaultRule =
                new RuleInfo(ruleSource, defaultDestination, RuleScope.Calls, false, string.Empty);

            RuleDestination notAnsweredDestination = new RuleDestination(
                DestinationType.Disconnect, null, 90);
            this.defaultNotAnsweredRule =
                new RuleInfo(ruleSource, notAnsweredDestination, RuleScope.Transfer, false, string.Empty);
        }

        /// <summary>
        /// From IDialplanProvider: Should return the call info to be taken to setup a call. 
        /// Intended to let a very simple dial plan to determine the session mode in your custom 
        /// dial plan provider. Override the GetSessionMode method of the dial plan to customize 
        /// the session mode for the given call. The sessoion mode may be set to decide 
        /// relaying or direct connection.
        /// </summary>
        /// <param name="caller">call info of the caller</param>
        /// <param name="callee">call info of the callee</param>
        /// <param name="defaultSessionMode">session mode that comes from the route source or 
        /// destination settings</param>
        /// <returns>session mode</returns>
        public SessionMode GetSessionMode(IBaseCall caller, IBaseCall callee, SessionMode defaultSessionMode)
        {
            return defaultSessionMode;
        }

        /// <summary>
        /// From IDialplanProvider: Its name is PhoneSystemDialplanProvider. Used to identify the 
        /// dialplan provider you are using.
        /// </summary>
        public string Name
        {
            get { return "PhoneSystemDialplanProvider"; }
        }

        /// <summary>
        /// Process the incoming call and gets call destination for it based on the configured 
        /// rules.
        /// </summary>
        /// <param name="routeInfo">Contains all the info needed to process the call (CallerID, 
        /// Dialed number, ect.)</param>
        /// <returns>Returns the destination of the incomming call. Returns null if there is no 
        /// match found in the configuration, or there isn't a valid destination specified.</returns>
        public IDialplanResult GetDestination(RouteInfo routeInfo)
        {
            #region CallerID transformation based on addressbook

            if (this.addressbookService != null)
            {
                AddressbookConfig abConfig = this.addressbookService.GetAddressbookConfiguration();
                // Caller display rewriting happens only when the addressbook service exists and
                // its configuration enables dial plan integration.
                if (abConfig.IntegrateWithDialPlan)
                {
                    string callerId = routeInfo.DialInfo.CallerID;
                    AddressbookEntry addressbookEntry = this.addressbookService.GetEntryByPhoneNumber(
                        callerId, "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3", null);

                    if (addressbookEntry != null)
                    {
                        string newCallerDisplay = addressbookEntry.GetCallerIdPatterMatch(abConfig.CallerIdPattern);

                        // The log is written before the assignment, so it records both the old and
                        // the new display together with the number that matched.
                        this.addressbookLoggger.LogWithCode(
                            PBXLogCodes.AccourdanceCallerIDBasedOnAddressbook,
                            routeInfo.DialInfo.CallerDisplay, newCallerDisplay, callerId);

                        // Only CallerDisplay on routeInfo.DialInfo is changed; CallerID is left as
                        // received.
                        routeInfo.DialInfo.CallerDisplay = newCallerDisplay;
                    }
                }
            }

            #endregion

            #region Call routing interception by external plugins

            // The list is copied under the lock and the lock is released before plugin code runs.
            // Interceptors may register or unregister during routing without changing this loop.
            ICallRoutingInterceptor[] interceptorsSnapshot;
            lock (this.routingInterceptors)
            {
                interceptorsSnapshot = this.routingInterceptors.ToArray();
            }

            // The first interceptor that returns a non-null result wins. Its result is returned as
            // is, so no rule matching, self-call check or ringing-group ring time applies to it.
            foreach (ICallRoutingInterceptor routingInterceptor in interceptorsSnapshot)
            {
                IDialplanResult interceptDest = routingInterceptor.GetDestination(routeInfo);
                if (interceptDest != null)
                {
                    this.LogRoute(routeInfo, Format("Routing intercepted by {0} destination {1}",
                        routingInterceptor.Name,
                        this.GetDestinationDisplayFormat(interceptDest)));

                    return interceptDest;
                }
            }


            #endregion

            string currentDestination = routeInfo.DialInfo.Dialed;
            RuleInfo matchingRule;
            Destination dest = this.GetDestination(routeInfo, out matchingRule);

            this.LogRoute(routeInfo, this.GetRuleDisplayFormat(matchingRule));


            // A null destination here covers a Disconnect rule, an empty destination ID, and a
            // refused self-call.
            if (dest == null)
            {
                Logger.LogWithCode(PBXLogCodes.NoDestinationForCall,
                    routeInfo.SourceExtension.ExtensionID, currentDestination);
                return null;
            }

            string destinationDialed = dest.ExtensionID;
            // The ringing-group lookup below uses the dialed number from the destination's dial
            // info when present, and otherwise the destination extension ID.
            if ((dest.DialInfo != null) && (dest.DialInfo.Dialed != null))
            {
                destinationDialed = dest.DialInfo.Dialed;
            }

            Logger.LogWithCode(PBXLogCodes.CallRoute, routeInfo.SourceExtension.ExtensionID,
                currentDestination, currentDestination, dest.ExtensionID, destinationDialed);

            IRingingGroupExtension ringingGroupExt =
                this.extensionContainer.GetExtension(destinationDialed) as IRingingGroupExtension;
            // This overrides whatever ring timeout the matching rule set, for every ringing-group
            // destination.
            if (ringingGroupExt != null)
            {
                // HACK: In order to trigger a forwarding on the no answer on ringing group, 
                // we need to ring it for 54 seconds. After that ExtensionBase class handles 
                // the call timeout and redirects the call.
                dest.RingTime = 54680;
            }

            return dest;
        }

        /// <summary>
        /// Returns a human readable form of the interception result.
        /// </summary>
        /// <param name="interceptDest">Interception result from an external plugin.</param>
        /// <returns>Returns a human readable form of the interception result.</returns>
        private string GetDestinationDisplayFormat(IDialplanResult interceptDest)
        {
            if (interceptDest == null)
            {
                return string.Empty;
            }

            return interceptDest.ToString();
        }

        /// <summary>
        /// Format the given string with the given array of parameters. In the array if any 
        /// element is null then an empty string is formatted in its place.
        /// </summary>
        /// <param name="format">Format string</param>
        /// <param name="parameters">The parameters of the format string</param>
        /// <returns>Formatted string</returns>
        private string Format(string format, params object[] parameters)
        {
            // Nulls are replaced inside the passed parameter array itself.
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i] == null)
                {
                    parameters[i] = string.Empty;
                }
            }

            return string.Format(format, parameters);
        }

        private void LogRoute(RouteInfo routeInfo, string info)
        {
            // Routes whose source type is FakeOutsideLine are neither logged nor written to call
            // history.
            if (routeInfo == null || routeInfo.SourceExtension.Type == "FakeOutsideLine")
            {
                return;
            }

            ILog extensionLogger = ExtensionEx.GetLogger(routeInfo.SourceExtension);
            ILog callLogger = log4net.LogManager.GetLogger("Call." + routeInfo.SessionIds.SessionId);

            // The same route description goes to the source extension's logger, to a per-call
            // logger named "Call." plus the session ID, and to call history.
            extensionLogger.LogWithCode(PBXLogCodes.CallRoutingDescription, routeInfo.SessionIds.SessionId, GetRouteParamsDisplayFormat(routeInfo), info);
            callLogger.LogWithCode(PBXLogCodes.CallRoutingDescription, routeInfo.SessionIds.SessionId, GetRouteParamsDisplayFormat(routeInfo), info);
            this.callHistoryLogDao.Save(
                new CallHistoryLogEntry(routeInfo.SessionIds.SessionId,
                    string.Format(
                        "Call is being routed. Route params: {0}. {1}",
                        this.GetRouteParamsDisplayFormat(routeInfo),
                        info)));
        }

        private string GetRuleDisplayFormat(RuleInfo ruleInfo)
        {
            if (ruleInfo == null)
            {
                return string.Empty;
            }

            return string.Format("Rule: source: {0}, condition: {1}, destination: {2}",
                ruleInfo.Source.GetDisplayFormat(false),
                ruleInfo.GetConditionsDisplayFormat(),
                ruleInfo.Destination.GetDisplayFormat(false));
        }


        private string GetRouteParamsDisplayFormat(RouteInfo routeParams)
        {
            return string.Format("source: {0}, caller id: {1}, dialed number: {2}, call state: {3}",
                routeParams.SourceExtension.ExtensionID,
                routeParams.SourceInitialDialInfo.CallerID,
                routeParams.SourceInitialDialInfo.Dialed,
                routeParams.State);
        }

        /// <summary>
        /// <para>This is where the real work happens. It goes over the rules until the right destination
        /// is matched. If a rule is indicated for applying (the source is matched) then it qualifies the
        /// destination. A given rule can reserve a destination or can be just an extended source criterion 
        /// for evaluation. Let me explain it with an example: a source can be 8080 for example. But two 
        /// rules can be applied for that source. For example the first rule qualifies 505 as destination 
        /// and the second one qualifies 737 as destination with some additional criterion. Such in this 
        /// case DateTime criterion that means that the 8080 will be only transferred to 737 if the 
        /// additional criterion are met, otherwise it will be transferred to 505.</para>
        /// </summary>
        /// <param name="routeInfo">Route related params.</param>
        /// <param name="matchingRule">Matching rule to the route params.</param>
        /// <returns>Destination for the given call. Null if no destination for the call.</returns>
        private Destination GetDestination(RouteInfo routeInfo, out RuleInfo matchingRule)
        {
            string callerDisplay = routeInfo.SourceInitialDialInfo.CallerDisplay;
            string callerId = routeInfo.SourceInitialDialInfo.CallerID;
            IExtensionBase caller = routeInfo.SourceExtension;
            RoutingState state = routeInfo.State;
            // The dialed ID is percent-decoded before rule matching, so "%2A100" is matched as
            // "*100". A null ExtensionID becomes an empty string.
            string calledId = Uri.UnescapeDataString(routeInfo.DialedDestination.ExtensionID ?? string.Empty);

            if (routeInfo.DialedDestination.ExtensionID != null)
            {
                Uri.UnescapeDataString(routeInfo.DialedDestination.ExtensionID);
            }

            // Every state other than Initial counts as a transfer. Only then, and only when a
            // previous destination exists, are the Called and CallState checks available to
            // conditions.
            bool isTransfer = (state != RoutingState.Initial);

            ConditionCheckArguments conditionCheckArguments = new ConditionCheckArguments();
            conditionCheckArguments.Checks.Add("CallerID", callerId);
            conditionCheckArguments.Checks.Add("DialedNum", calledId);
            // Time conditions receive the current local time as a string in the current culture's
            // format.
            conditionCheckArguments.Checks.Add("TimeProfile", DateTime.Now.ToString());
            if (isTransfer && routeInfo.PrevDialedDestination != null)
            {
                conditionCheckArguments.Checks.Add("Called", routeInfo.PrevDialedDestination.ExtensionID);
                conditionCheckArguments.Checks.Add("CallState", RoutingStateEx.AsString(state));
            }
            IEnumerable<RuleInfo> rules = GetMatchingRules(caller, state);

            matchingRule = GetFirstMatchingRule(rules, conditionCheckArguments, state);

            ModifierArguments modifierArguments = new ModifierArguments();
            modifierArguments.Add("CallerID", callerId);
            modifierArguments.Add("DialedNum", calledId);
            modifierArguments.Add("CallerDisplay", callerDisplay);
            // Rule modifiers may rewrite CallerID, DialedNum and CallerDisplay. The rewritten
            // values, not the originals, drive the destination and dial info built below.
            modifierArguments = matchingRule.ModifyProperties(modifierArguments);

            if (matchingRule.Destination.DestinationType == DestinationType.Disconnect)
            {
                Logger.LogWithCode(PBXLogCodes.NoDestinationDueToHangup);
                return null;
            }

            string destinationExtensionId = matchingRule.Destination.DestinationId;
            // A Dialed destination routes to the possibly modified dialed number instead of a
            // fixed DestinationId.
            if (matchingRule.Destination.DestinationType == DestinationType.Dialed)
            {
                destinationExtensionId = modifierArguments.Get("DialedNum");
            }

            if (string.IsNullOrEmpty(destinationExtensionId))
            {
                return null;
            }

            // CallerId could be changed by ModifierDisplayHandlers
            string callerNumber = modifierArguments.Get("CallerID");
            string newCallerDisplay = modifierArguments.Get("CallerDisplay");
            string destinationDialed = modifierArguments.Get("DialedNum");

            Destination dest = new Destination(destinationExtensionId);
            dest.RingTime = matchingRule.Destination.RingTimeout;

            if (IsOutsideLine(destinationExtensionId))
            {
                // Direct call to group and call to landline.
                destinationDialed = destinationDialed;
            }
            else
            {
                // If the modifiers left the dialed number unchanged, the destination ID is dialed
                // instead. Example: dialing 100 with a rule to 200 gives Dialed "200". If a
                // modifier rewrote 100 to 0100, Dialed stays "0100" while the call still goes to
                // extension 200.
                destinationDialed = (destinationDialed.Equals(calledId) ? destinationExtensionId : destinationDialed);
            }

            dest.DialInfo = new DialInfo(destinationDialed, callerNumber);
            dest.DialInfo.CallerDisplay = newCallerDisplay;

            bool destinationAllowed = IsDestinationAllowed(routeInfo, dest);
            if (!destinationAllowed)
            {
                return null;
            }

            // An exception while copying, such as a duplicate key on Add, silently stops the copy.
            // The destination is still returned with the parameters added so far.
            try
            {
                foreach (DialPlanParameter dialPlanParameter in matchingRule.AdditionalParameters)
                {
                    dest.AdditionalParameters.Add(dialPlanParameter.Key, dialPlanParameter.Value);
                }
            }
            catch
            {
            }

            return dest;
        }

        private bool IsDestinationAllowed(RouteInfo routeInfo, Destination destination)
        {
            string callerExtensionID = routeInfo.SourceExtension.ExtensionID;
            string destExtensionID = destination.ExtensionID;
            IExtensionBase destExtension = extensionContainer.GetExtension(destExtensionID);
            // Destinations unknown to the extension container are always allowed; the self-call
            // checks apply only to known extensions.
            if (destExtension == null)
            {
                return true;
            }

            bool isTransfer = (routeInfo.State != RoutingState.Initial);

            IExtensionBase caller = routeInfo.SourceExtension;

            bool result = IsDestinationAllowed(
                routeInfo.SessionIds.SessionId,
                callerExtensionID,
                destExtensionID,
                caller,
                destExtension,
                destination.DialInfo.CallerID,
                destination.DialInfo.Dialed);

            if (!result)
            {
                return false;
            }
            // A ringing group as source in any non-initial state is refused, and only after the
            // self-call check has passed.
            if (isTransfer && caller is IRingingGroupExtension)
            {
                return false;
            }

            // For transfers, the transferee is checked against the destination as well, using its
            // own CallerID. This refuses transferring a party to itself.
            if (routeInfo.Transferee != null)
            {
                IExtensionBase transferee = routeInfo.Transferee.Owner;

                this.callHistoryLogDao.Save(new CallHistoryLogEntry(routeInfo.SessionIds.SessionId,
                    "Transferred call checking transferee: " + transferee.ExtensionID));

                bool transfereeResult = IsDestinationAllowed(
                    routeInfo.SessionIds.SessionId,
                    transferee.ExtensionID,
                    destExtensionID,
                    transferee,
                    destExtension,
                    routeInfo.Transferee.DialInfo.CallerID,
                    destination.DialInfo.Dialed);

                if (!transfereeResult)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsDestinationAllowed(string sessionId, string callerExtensionID, string destExtensionID, IExtensionBase caller, IExtensionBase callee, string callerID, string dialedNumber)
        {
            // Only a source and destination sharing one extension ID are examined; everything else
            // is allowed.
            if (callerExtensionID != destExtensionID)
            {
                return true;
            }

            // The same ID on an outside line means a call going out on the line it came in on.
            // That is allowed unless the dialed number equals the caller ID or is one of the
            // line's own phone numbers.
            IOutsideLine outsideLineCallee = callee as IOutsideLine;
            if (outsideLineCallee != null)
            {
                if (callerID == dialedNumber)
                {
                    this.callHistoryLogDao.Save(new CallHistoryLogEntry(sessionId, string.Format("IsDestinationAllowed Caller id {0}, dialed number {1}", callerID, dialedNumber)));
                    Util.ExtensionLogger.Log(caller).LogWithCode(PBXLogCodes.LackOfRegistrationInfo, caller.ExtensionID, "called themself.");
                    return false;
                }

                IEnumerable<string> outsideLinePhoneNumbers = outsideLineCallee.GetPhoneNumbers();
                if (outsideLinePhoneNumbers != null)
                {
                    foreach (string outsideLineNumber in outsideLinePhoneNumbers)
                    {
                        if (outsideLineNumber == dialedNumber)
                        {
                            Util.ExtensionLogger.Log(caller).LogWithCode(PBXLogCodes.LackOfRegistrationInfo, caller.ExtensionID, "called its own number.");
                            return false;
                        }
                    }
                }

                return true;
            }

            // An internal extension calling itself is always refused.
            this.callHistoryLogDao.Save(new CallHistoryLogEntry(sessionId, "IsDestinationAllowed !outside line"));

            // Generates the "Calling a self is not allowed." event log msg and returns it 
            // to the method caller.           
            Util.ExtensionLogger.Log(caller).LogWithCode(
                PBXLogCodes.LackOfRegistrationInfo, caller.ExtensionID, "called themself.");

            return false;
        }

        protected override RuleInfo GetDefaultRule(RoutingState state)
        {
            if (state == RoutingState.Initial)
            {
                return this.defaultRule;
            }

            return this.defaultNotAnsweredRule;
        }

        /// <summary>
        /// Check if the source is matched to the caller extension.
        /// </summary>
        /// <param name="ruleInfo">The rule info that contains the source that we have to check.</param>
        /// <param name="caller">The current caller.</param>
        /// <returns>True if the source is matched to the caller extension, otherwise false.</returns>
        protected override bool MatchSource(RuleInfo ruleInfo, IExtensionBase caller)
        {
            try
            {
                // Outside lines are matched against the rule source by LineId, other extensions by
                // ExtensionID.
                IOutsideLine outsideLine = caller as IOutsideLine;
                if (outsideLine != null)
                {
                    if (!ruleInfo.Source.Match(outsideLine.LineId))
                    {
                        return false;
                    }

                    return true;
                }

                if (!ruleInfo.Source.Match(caller.ExtensionID))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception from source matching is logged and treated as a non-match, so it
                // does not propagate out of MatchSource.
                Logger.LogWithCode(PBXLogCodes.ErrorTryingToMatchSource);
                Logger.LogWithCode(PBXLogCodes.ErrorWArgument, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Interceptor registration.
        /// </summary>
        /// <param name="routingInterceptor">Interceptor for route modification.</param>
        public void RegisterInterceptor(ICallRoutingInterceptor routingInterceptor)
        {
            lock (this.routingInterceptors)
            {
                // A duplicate registration is ignored. Unregistering an interceptor that is not in
                // the list changes nothing.
                if (!this.routingInterceptors.Contains(routingInterceptor))
                {
                    this.routingInterceptors.Add(routingInterceptor);
                }
            }
        }

        /// <summary>
        /// Interceptor unregistration.
        /// </summary>
        /// <param name="routingInterceptor">Interceptor to be unregistered.</param>
        public void UnregisterInterceptor(ICallRoutingInterceptor routingInterceptor)
        {
            lock (this.routingInterceptors)
            {
                this.routingInterceptors.Remove(routingInterceptor);
            }
        }

        /// <summary>
        /// IDs unknown to the extension container are not treated as outside lines.
        /// </summary>
        private bool IsOutsideLine(string extensionID)
        {
            IExtensionBase extension = this.extensionContainer.GetExtension(extensionID);
            if (extension == null)
            {
                return false;
            }

            return (extension as VeltaBex.IOutsideLine) != null;
        }

    }
}
