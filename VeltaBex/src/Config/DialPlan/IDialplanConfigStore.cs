/*
 * Stores dial-plan rules as a collection and adds rule-specific operations. These create automatic
 * inbound and outbound rules for outside lines, generate a prefix, and insert a rule before
 * another. They also enable or disable a rule by id, save the whole plan, remove rules tied to an
 * extension and list an extension's rules.
 */
using GarmeNia.Settings;
using System.Collections.Generic;
using VeltaBex.GUI.Dialplan;

namespace VeltaBex.Config.DialPlan
{
    public interface IDialplanConfigStore : IBaseCollectionConfigStore<RuleInfo>
    {
        RuleInfo AddOutsideLineAutoOutboundRule(string owner, string prefix = null);

        RuleInfo AddOutsideLineAutoInboundRule(string extensionid, string destinationext, RuleScope scope);

        string GenerateAutoPrefix();

        bool AddBeforeRule(RuleInfo rule, string addBeforeRule);

        bool EnableDisableRule(string ruleID, bool enable);

        void SaveWholeDialplanConfig(List<string> rules);

        void RemoveAtSpecificSourceorOrDestination(string extensionid);

        List<RuleInfo> GetRulesForExtension(string extensionid, RuleFilterType filterType);

        List<RuleInfo> GetRulesForExtension(string extensionid, RuleDirection direction, RuleScope scope);
    }
}
