/*
 * Keeps the ordered list of dial rules in a persisted collection store and offers ordered
 * insertion, reordering, enabling, removal and lookups by extension. Add, Remove,
 * EnableDisableRule and SaveWholeDialplanConfig change the elements under the base store's Sync
 * lock and then call SaveSettings. Automatic outbound rules pair a StartsWith condition on
 * DialedNum with a modifier that strips that many leading digits, and they are inserted at the
 * front through AddBeforeRule. Queries read GetAll and test rules with MatchSource and
 * MatchDestination; how direction is read depends on whether the extension is an outside line or
 * PSTN device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex.GUI.Dialplan;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using System.Globalization;

namespace ZenvoNo.Config
{
    /// <summary>
    /// Dialplan configuration store. Contains dialrules.
    /// </summary>

    [Export(typeof(IDialplanConfigStore))]
    class DialplanConfigStore : BaseCollectionConfigStore<RuleInfo>, IDialplanConfigStore
    {
        /// <summary>
        /// Resolved once in the constructor and read only by GetRulesForExtension, which uses it to
        /// decide whether an ID names an outside line, a PSTN device or another extension.
        /// </summary>
        private IExtensionContainer extensionContainer;

        /// <summary>
        /// "ZenvoNo.Config.DialplanConfigStore"
        /// </summary>
        protected override string LoggerName
        {
            get
            {
                return "ZenvoNo.Config.DialplanConfigStore";
            }
        }

        /// <summary>
        /// Gets the configuration file's name. "DialplanSettings"
        /// </summary>
        protected override string ConfigName
        {
            get
            {
                return "DialplanSettings";
            }
        }

        /// <summary>
        /// Creates instance of DialplanConfigStore
        /// </summary>
        public DialplanConfigStore()
        {
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
        }

        /// <summary>
        /// Gets id from a config
        /// </summary>
        protected override string GetId(RuleInfo config)
        {
            // Rules are keyed by ID, which is why Add and AddBeforeRule fill in an empty ID before
            // the rule reaches the store.
            return config.ID;
        }

        /// <summary>
        /// Adds a RuleInfo to the Dialplan
        /// </summary>
        /// <returns>Whether configuration saved or not.</returns>
        public override bool Add(RuleInfo rule)
        {
            bool result;
            lock (Sync)
            {
                // A null or empty ID gets a freshly generated one, so the rule can later be found
                // by Get, Remove and EnableDisableRule.
                if ((string.IsNullOrEmpty(rule.ID)))
                {
                    rule.ID = GarmeNia.Util.UniqueIdGenerator.GenerateId();    
                }
                result = base.Add(rule);
                // When base.Add returns false, SaveSettings is not called.
                if (result)
                    SaveSettings();
            }
            return result;
        }
        /// <summary>
        /// Add a rule before a referenced rule
        /// </summary>
        public bool AddBeforeRule(RuleInfo rule, string addBeforeRuleId)
        {
            lock (Sync)
            {
                if ((string.IsNullOrEmpty(rule.ID)))
                {
                    rule.ID = GarmeNia.Util.UniqueIdGenerator.GenerateId();
                }
                RuleInfo addBeforeRule = null;
                List<RuleInfo> items = this.GetAll();
                // A null or empty reference means "insert at the very front": the first rule is
                // picked, whose index is 0.
                if (string.IsNullOrEmpty(addBeforeRuleId))
                {
                    addBeforeRule = items.FirstOrDefault();
                }
                else
                {
                    addBeforeRule = items.FirstOrDefault(item => item.ID == addBeforeRuleId);
                }
                // If the reference ID is not found, or the store is empty, the index stays 0 and
                // the rule goes to the front instead of failing.
                int index = 0;
                if (addBeforeRule != null)
                {
                    index = items.IndexOf(addBeforeRule);
                }
                // Example: rules [A, B, C] with addBeforeRuleId "C" give index 2, so the list
                // becomes [A, B, new, C].
                items.Insert(index, rule);
                // The new order takes effect by clearing the store and re-adding every rule in
                // list order.
                this.RemoveWhere(item => true);
                AddAll(items);

                return true;
            }
        }

        /// <summary>
        /// Remove a dialplan rule from the dialplan saved settings
        /// </summary>
        /// <param name="id">id of the DialplanRule/></param>
        /// <returns>Whether configuration file saved or not.</returns>
        public override bool Remove(string id)
        {
            lock (Sync)
            {
                // A RuleInfo built from the id is handed to the element list's Remove; the
                // settings are saved only when that call reports a removal.
                if (Settings.Elements.Remove(new RuleInfo(id)))
                {
                    SaveSettings();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Enable or Disable a rule in the config
        /// </summary>
        public bool EnableDisableRule(string ruleID , bool enable)
        {
            lock (Sync)
            {
                // An unknown ID returns false and nothing is saved.
                var rule = this.Get(ruleID);
                if (rule == null)
                    return false;

                rule.RuleEnabled = enable;
                SaveSettings();
                return true;
            }
        }

        //                                                                  Auto Dialplan
        /// <summary>
        /// Creates a default prefixed outbound rule and push it in front of the dialplan
        /// </summary>
        /// <param name="owner">the outsidelines name</param>
        /// <param name="dialPrefix">the prefix</param>
        /// <returns>the created rule or null</returns>
        public RuleInfo AddOutsideLineAutoOutboundRule(string owner, string dialPrefix = null)  
        {
            // Returns null when some rule already sends to this owner with a DialedNum StartsWith
            // condition whose parameter equals the owner string itself.
            if (IsThereRuleWithPrefixFor(owner))
                return null;

            string prefix;
            // Without an explicit prefix, GenerateAutoPrefix picks the lowest free two-digit value
            // from 81 to 98.
            if (string.IsNullOrEmpty(dialPrefix))
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_for_0;
                Logger.LogWithCode(logCode, owner);
                
                prefix = GenerateAutoPrefix();
                
                if (string.IsNullOrEmpty(prefix))
                {
                    logCode = PBXLogCodes.Generating_prefix_couldnt_allocate_prefix;
                    Logger.LogWithCode(logCode);

                    return null;
                }
            }
            else
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_Registering_with_prefix_of_0;
                Logger.LogWithCode(logCode, dialPrefix);
                
                prefix = dialPrefix.ToString(CultureInfo.InvariantCulture);
            }

            var ruleSource = new RuleSource(SourceType.Any, null);
            var ruleDestination = new RuleDestination(DestinationType.OutsideLine, owner, 90);

            var conditionPrefix = new SingleCondition("DialedNum", ConditionOperator.StartsWith,
                prefix);

            // Cuts as many characters from the dialed number as the prefix has, e.g. "8355" dialed
            // with prefix "83" is routed as "55", and "9123" with prefix "9" as "123".
            var strip = new RoutingPropertyModifier("DialedNum",
                RoutingPropertyModifierOperation.RemoveDigitsFront, prefix.Length.ToString(CultureInfo.InvariantCulture), null);
            
            // The source is Any, so the rule applies to every caller who dials the prefix.
            var rule = new RuleInfo(ruleSource, ruleDestination, default(RuleScope), false, owner);
            rule.Conditions.AddCondition(conditionPrefix);
            rule.Modifiers.Add(strip);
            rule.Description = string.Format("Auto rule for {0}", owner);
            // A null reference puts the rule at position 0 of the dialplan.
            if (AddBeforeRule(rule, null))
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_Successfully_added_to_dialplan;
                Logger.LogWithCode(logCode);
            }
            else
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_Couldnt_add_to_dialplan;
                Logger.LogWithCode(logCode);

                return null;
            }
            return rule;
        }


        /// <summary>
        /// Builds a rule that sends calls arriving from outside line extensionid to extension
        /// destinationext with the given scope, and inserts it at position 0. Unlike the outbound
        /// variant, it does not check for an existing rule first.
        /// </summary>
        public RuleInfo AddOutsideLineAutoInboundRule(string extensionid, string destinationext, RuleScope scope)
        {
            var rule = new RuleInfo
            {
                Destination = new RuleDestination(DestinationType.Extension, destinationext, 90),
                Source = new RuleSource(SourceType.OutsideLine, extensionid),
                RouteState = default(RouteState),
                Scope = scope,
                Description = string.Format("Auto inbound rule for {0}", extensionid)
            };
  
            if (AddBeforeRule(rule, null))
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_Successfully_added_to_dialplan;
                Logger.LogWithCode(logCode);
            }
            else
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_Couldnt_add_to_dialplan;
                Logger.LogWithCode(logCode);

                return null;
            }
            return rule;
        }
        /// <summary>
        /// Generates an Auto prefix for automatic rule registering
        /// </summary>
        /// <returns>the prefix on successfull generation or else null</returns>
        public string GenerateAutoPrefix()
        {
            // Collects the numeric parameters of the StartsWith dialed condition that each
            // existing rule returns, so the new prefix will not collide with them.
            List<int> prefixes = new List<int>();
            SingleCondition condition;
            int i;
            foreach (RuleInfo rule in this.GetAll())
            {
                // A parameter that is not a plain integer, such as "9*" or null, makes int.Parse
                // throw; the catch skips that rule. A parameter such as "083" parses as 83 and so
                // blocks 83.
                try
                {
                    condition = rule.GetDialedCondition(ConditionOperator.StartsWith);
                    if (condition != null)
                    {
                        i = int.Parse(condition.Parameter);
                        prefixes.Add(i);
                    }

                }
                catch (Exception) {}
            }
            int candidate = -1;
            // Tries 81 up to 98; 99 is never reached because the loop stops there. Example: with
            // 81 and 82 taken, the result is "83".
            for (int prefix = 81; prefix != 99; prefix++)
            {
                if (!prefixes.Contains(prefix))
                {
                    candidate = prefix;
                    break;
                }
            }

            // All 18 candidates are in use, so no prefix is returned.
            if (candidate == -1)
            {
                PBXLogCodes logCode = PBXLogCodes.Generating_prefix_No_available_generated_prefix_found;
                Logger.LogWithCode(logCode);
                
                return null;
            }

            return candidate.ToString(CultureInfo.InvariantCulture);
        }
            

        /// <summary>
        /// Rebuilds the dialplan in the order of the given IDs. Unknown IDs are skipped and stored
        /// rules not listed are dropped. Example: store [A, B, C] and input ["C", "X", "A"] leave
        /// [C, A].
        /// </summary>
        public void SaveWholeDialplanConfig(List<string> p_rules)
        {
            lock (Sync)
            {
                List<RuleInfo> l_rules = new List<RuleInfo>();
                foreach (string l_ruleID in p_rules)
                {
                    // Rules are fetched before the store is cleared; clearing first would make
                    // every Get here return null and empty the dialplan.
                    var rule = this.Get(l_ruleID);
                    if (rule != null)
                        l_rules.Add(rule);
                }

                this.RemoveWhere(item => true);

                AddAll(l_rules);
                SaveSettings();
            }
        }

        /// <summary>
        /// Removes every rule whose source or destination is this extension or outside line.
        /// </summary>
        public void RemoveAtSpecificSourceorOrDestination(string extensionid)
        {
            lock (Sync)
            {
                // Matching rules are gathered in a first pass and removed by ID in a second.
                List<RuleInfo> l_rules = GetAll();
                List<RuleInfo> l_removerlist = new List<RuleInfo>();
                foreach (RuleInfo rule in l_rules)
                {
                    // A source counts only when it is typed as an extension or an outside line;
                    // other source types with an equal parameter are kept.
                    if (rule.Source != null)
                        if (rule.Source.SourceType == SourceType.Extension || rule.Source.SourceType == SourceType.OutsideLine)
                            if (rule.Source.SourceParameter == extensionid)
                            {
                                l_removerlist.Add(rule);
                                // The continue keeps a rule that matches by both source and
                                // destination from being listed twice.
                                continue;
                            }
                    if (rule.Destination != null)
                        if (rule.Destination.DestinationType == DestinationType.Extension || rule.Destination.DestinationType == DestinationType.OutsideLine)
                            if (rule.Destination.DestinationId == extensionid)
                            {
                                l_removerlist.Add(rule);
                                continue;
                            }
                }
                foreach (RuleInfo removableRule in l_removerlist)
                {
                    this.RemoveWhere(item => item.ID == removableRule.ID);
                }
            }
        }
        /// <summary>
        /// Retyrns a list of dialplan rules of specific extension
        /// </summary>
        public List<RuleInfo> GetRulesForExtension(string extensionid, RuleFilterType filterType)
        {
            lock (Sync)
            {
                List<RuleInfo> l_returnlist = new List<RuleInfo>();
                // The extension's type decides below whether "inbound" means the rule's source or
                // the rule's destination.
                IExtensionBase extension = extensionContainer.GetExtension(extensionid);
                List<RuleInfo> l_rules = this.GetAll();
                foreach (RuleInfo l_rule in l_rules)
                {
                    // For the unmated filters, or when no extension is found for the ID, any
                    // source or destination match is accepted regardless of RouteState.
                    if (filterType == RuleFilterType.UnmatedIncoming || filterType == RuleFilterType.UnmatedOutgoing || extension == null)
                    {
                        if (this.MatchSource(l_rule, extensionid))
                        {
                            l_returnlist.Add(l_rule);
                            // The continue stops a rule already taken here from being added again
                            // by the checks below.
                            continue;
                        }
                        else if (this.MatchDestination(l_rule, extensionid))
                        {
                            l_returnlist.Add(l_rule);
                            continue;
                        }
                    }
                    // UnmatedIncoming also picks NoneRoute rules that have a Called Equals
                    // condition whose parameter is this ID.
                    if (filterType == RuleFilterType.UnmatedIncoming)
                    {
                        if (l_rule.RouteState == RouteState.NoneRoute)
                        {
                            foreach (SingleCondition condition in l_rule.Conditions.Conditions)
                            {
                                if (condition.Match == "Called" && condition.Operator == ConditionOperator.Equals && condition.Parameter == extensionid)
                                {
                                    l_returnlist.Add(l_rule);
                                }
                            }
                        }
                    }
                    else if (l_rule.RouteState != RouteState.NoneRoute && extension != null)
                    {
                        // For an outside line or PSTN device, inbound rules are those whose source
                        // is that line; for any other extension, those whose destination is that
                        // extension.
                        if (filterType == RuleFilterType.InboundCalls)
                        {
                            if (extension is IOutsideLine || extension.Type == "PSTNDevice")
                            {
                                if(this.MatchSource(l_rule, extensionid))
                                    l_returnlist.Add(l_rule);
                            }
                            else if(this.MatchDestination(l_rule, extensionid))
                                l_returnlist.Add(l_rule);
                        }
                        else if (filterType == RuleFilterType.OutboundCalls)
                        {
                            // The mirror of the inbound case: a line's outbound rules send to it,
                            // and another extension's outbound rules come from it.
                            if (extension is IOutsideLine || extension.Type == "PSTNDevice")
                            {
                                if (this.MatchDestination(l_rule, extensionid))
                                    l_returnlist.Add(l_rule);
                            }
                            else if (this.MatchSource(l_rule, extensionid))
                                l_returnlist.Add(l_rule);
                        }
                    }
                }
                return l_returnlist;
            }
        }

        /// <summary>
        /// Maps direction to InboundCalls or OutboundCalls, but an Unmated scope overrides both
        /// with UnmatedOutgoing. Only rules whose Scope equals the requested scope are kept. No
        /// lock is taken here; the inner call takes Sync.
        /// </summary>
        public List<RuleInfo> GetRulesForExtension(string extensionid, RuleDirection direction, RuleScope scope)
        {
            List<RuleInfo> l_returnlist = new List<RuleInfo>();
            RuleFilterType l_filtertype = RuleFilterType.InboundCalls;
            if (direction == RuleDirection.Outbound)
                l_filtertype = RuleFilterType.OutboundCalls;
            if (scope == RuleScope.Unmated)
                l_filtertype = RuleFilterType.UnmatedOutgoing;

            List<RuleInfo> l_rules = GetRulesForExtension(extensionid, l_filtertype);
            foreach (RuleInfo l_rule in l_rules)
            {
                if (l_rule.Scope == scope)
                    l_returnlist.Add(l_rule);
            }
            return l_returnlist;
        }
        public override List<RuleInfo> GetAll()
        {
            return base.GetAll();
        }
        /// <summary>
        /// Finds a rule that sends to this extension or line and whose DialedNum StartsWith
        /// condition has the extension ID itself as its parameter.
        /// </summary>
        private bool IsThereRuleWithPrefixFor(string extensionId)
        {
            lock (Sync)
            {
                foreach (var rule in GetAll())
                {
                    if (rule.Destination != null)
                        if (rule.Destination.DestinationType == DestinationType.OutsideLine || rule.Destination.DestinationType == DestinationType.Extension)
                            if (rule.Destination.DestinationId == extensionId)
                                if (rule.Conditions.Contains("DialedNum", extensionId, ConditionOperator.StartsWith))
                                    return true;
                }
                return false;
            }
        }

        private bool MatchSource(RuleInfo ruleInfo, string extensionID)
        {
            // The decision is left entirely to RuleSource.Match.
            if (!ruleInfo.Source.Match(extensionID))
                return false;
            return true;
        }

        /// <summary>
        /// Only destinations of type extension or outside line can match, and only by exact ID.
        /// </summary>
        private bool MatchDestination(RuleInfo ruleInfo, string extensionID)
        {
            if (ruleInfo.Destination == null)
                return false;
            if (ruleInfo.Destination.DestinationType != DestinationType.Extension && ruleInfo.Destination.DestinationType != DestinationType.OutsideLine)
                return false;
            if (ruleInfo.Destination.DestinationId != extensionID)
                return false;
            return true;
        }
    }
}
