/*
 * Builds "rule missing" notices for an outside line by asking the dial plan store for its rules in
 * one direction and scope. Each of the four methods makes a single lookup with the given id. On an
 * empty result it wraps a fixed text at Information level, with a notice id and type named after
 * that direction and scope. The store is resolved once in the constructor and shared by all
 * methods, which keep no other state and can be called in any order.
 */
using System.Collections.Generic;
using VeltaBex.Config.DialPlan;
using EltaTor.Templates.Notifications;
using GarmeNia.ServiceLocator;
using System.ComponentModel.Composition;

namespace VeltaBex.GUI.Notifications
{
    /// <summary>
    /// Exported through MEF. Each method returns a notice only when no rule exists for the given
    /// direction and scope, otherwise null.
    /// </summary>
    [Export(typeof(INotificationEntryFactory))]
    internal class NotificationEntryFactory : INotificationEntryFactory
    {
        private readonly IDialplanConfigStore dialplanConfigStore;

        public NotificationEntryFactory()
        {
            // Resolved once here and reused by every method, not looked up again per call.
            dialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();
        }

        public NotificationEntry CreateOutboundCallEntry(string id)
        {
            List<RuleInfo> rules = dialplanConfigStore.GetRulesForExtension(id, RuleDirection.Outbound, RuleScope.Calls);
            // Only an empty list yields a notice; one rule of any kind in this direction and scope
            // is enough to suppress it.
            if (rules.Count == 0)
            {
                // The checked id is passed on as the entry's first argument, so the notice refers
                // to the line that was looked up.
                return new NotificationEntry(id, NotificationIds.OutboundCallRule, NotificationLevel.Information,
                    "No outbound rule is set for this outside line.", NotificationTypes.OutboundCallRule);
            }
            return null;
        }

        public NotificationEntry CreateInboundCallEntry(string id)
        {
            List<RuleInfo> rules = dialplanConfigStore.GetRulesForExtension(id, RuleDirection.Inbound, RuleScope.Calls);
            if (rules.Count == 0)
            {
                return new NotificationEntry(id, NotificationIds.InboundCallRule, NotificationLevel.Information,
                    "No inbound rule is set for this outside line.", NotificationTypes.InboundCallRule);
            }
            return null;
        }

        /// <summary>
        /// The message entries reuse the call texts; they differ only in notice id and type.
        /// </summary>
        public NotificationEntry CreateInboundMessageEntry(string id)
        {
            // Same store as the call variants but with Messages scope, so a line with inbound call
            // rules and no inbound message rules still gets this notice.
            List<RuleInfo> rules = dialplanConfigStore.GetRulesForExtension(id, RuleDirection.Inbound, RuleScope.Messages);
            if (rules.Count == 0)
            {
                return new NotificationEntry(id, NotificationIds.InboundMessageRule, NotificationLevel.Information,
                    "No inbound rule is set for this outside line.", NotificationTypes.InboundMessageRule);
            }
            return null;
        }

        public NotificationEntry CreateOutboundMessageEntry(string id)
        {
            // Outbound with Messages scope is independent of the outbound call lookup; each of the
            // four combinations is checked on its own.
            List<RuleInfo> rules = dialplanConfigStore.GetRulesForExtension(id, RuleDirection.Outbound, RuleScope.Messages);
            if (rules.Count == 0)
            {
                return new NotificationEntry(id, NotificationIds.OutboundMessageRule, NotificationLevel.Information,
                    "No outbound rule is set for this outside line.", NotificationTypes.OutboundMessageRule);
            }
            return null;
        }
    }
}
