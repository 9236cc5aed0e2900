/*
 * Routes text messages through the dialplan. Rules in the Messages scope are matched against the
 * message's source extension and checked against its sender, recipient and type, and the first
 * matching rule decides whether the message is dropped or where it goes. The rule also rewrites
 * sender and recipient, and the rewritten recipient travels with the destination. A built-in rule
 * that accepts any source and routes to the dialed recipient serves as the default.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Dialplan;
using ZenvoNo.CallManager;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Log;
using VeltaBex.Message;
using GarmeNia;
using GarmeNia.Util.Log;

namespace ZenvoNo.MessageManager
{
    internal class PhoneSystemMessageRoutingProvider : AbstractDialplanProvider, IMessageRoutingProvider
    {
        private RuleInfo defaultRule;
        protected override string LoggerName
        {
            get { return "ZenvoNo.MessageRoutingProvider"; }
        }

        protected override RuleScope Scope
        {
            get { return RuleScope.Messages; }
        }

        public PhoneSystemMessageRoutingProvider()
        {
            var source = new RuleSource(SourceType.Any, null);
            var dest = new RuleDestination(DestinationType.Dialed, null, 90);
            defaultRule = new RuleInfo(source, dest, RuleScope.Calls, false, "");
        }

        public MessageDestination GetDestination(Ozeki.VoIP.Message msg)
        {
            var args = new ConditionCheckArguments();
            args.Checks.Add("Sender", msg.Sender);
            args.Checks.Add("Recipient", msg.Recipient);
            args.Checks.Add("MessageType", msg.MessageType);

            var rules = GetMatchingRules(msg.Source, RoutingState.Start);
            var ruleInfo = GetFirstMatchingRule(rules, args, RoutingState.Start);

            var modArgs = new ModifierArguments();
            modArgs.Add("Sender", msg.Sender);
            modArgs.Add("Recipient", msg.Recipient);
            // ModifyProperties returns the rewritten arguments, which replace modArgs; the
            // destination below is built from these rewritten values.
            modArgs = ruleInfo.ModifyProperties(modArgs);

            // Drop the message
            if (ruleInfo.Destination.DestinationType == DestinationType.Disconnect)
            {
                ILogEx.LogWithCode(Logger, PBXLogCodes.MESSAGE_DECLINE_BY_DIALPLAN);
                return null;
            }

            // A Dialed rule sends the message to the rewritten recipient; any other destination
            // type uses the rule's own DestinationId.
            string destination = ruleInfo.Destination.DestinationId;
            if (ruleInfo.Destination.DestinationType == DestinationType.Dialed)
            {
                destination = modArgs.Get("Recipient");
            }

            return new MessageDestination(destination, modArgs.Get("Recipient"));
        }

        protected override RuleInfo GetDefaultRule(RoutingState state)
        {
            return defaultRule;
        }

        /// <summary>
        /// A null extension never matches, an Any rule matches every extension, and a System rule
        /// matches a SystemExtension at once. Every other case, including a System rule with a
        /// non-system extension, must match on the extension id.
        /// </summary>
        protected override bool MatchSource(RuleInfo ruleInfo, IExtensionBase from)
        {
            try
            {
                if (from == null)
                    return false;

                if (ruleInfo.Source.SourceType == SourceType.Any)
                    return true;
                if (ruleInfo.Source.SourceType == SourceType.System && from is SystemExtension)
                    return true;
                if (!ruleInfo.Source.Match(from.ExtensionID))
                    return false;
            }
            catch (System.Exception e)
            {
                // Any exception during matching is logged under two codes and treated as no match,
                // so routing moves on to the remaining rules.
                ILogEx.LogWithCode(Logger, PBXLogCodes.MATCHING_RULE_ERROR);
                ILogEx.LogWithCode(Logger, PBXLogCodes.ERROR, e.Message);
                return false;
            }

            return true;
        }
    }
}
