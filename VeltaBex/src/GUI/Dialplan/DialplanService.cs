/*
 * Exposes dial plan rule operations as a WCF service, and InstanceContextMode.PerCall creates a
 * new instance for each call. Each instance gets the rule store from the service locator in its
 * constructor. Nearly every method passes straight through to that store. GetLimitedRules is the
 * only one with logic of its own: it filters the full rule list and returns one page of it.
 */
using VeltaBex.Config.DialPlan;
using GarmeNia.WCF;
using GarmeNia.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace VeltaBex.GUI.Dialplan
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [WCFService(typeof(DialplanService), typeof(IDialplanService))]
    public class DialplanService : IDialplanService
    {
        private IDialplanConfigStore dialplanConfigStore;

        public DialplanService()
        {
            this.dialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();
        }

        public List<RuleInfo> GetRules()
        {
            return dialplanConfigStore.GetAll();
        }

        /// <summary>
        /// rowCount is the number of visible rules before paging, so the client can size its pager.
        /// pageIndex is zero-based: with 25 visible rules, pageIndex 1 and itemsPerPage 10 return
        /// rules 11 to 20 and set rowCount to 25. The visibility test runs twice over the whole
        /// list, once for the count and once for the page.
        /// </summary>
        public List<RuleInfo> GetLimitedRules(int pageIndex, int itemsPerPage, RuleFilterType filterType, out int rowCount)
        {
            var allRules = GetRules();
            var routeState = filterType.GetRouteState();
            rowCount = allRules.Count(r => r.IsRuleVisible(filterType, routeState));
            return allRules.Where(r => r.IsRuleVisible(filterType, routeState))
                           .Skip(pageIndex * itemsPerPage)
                           .Take(itemsPerPage)
                           .ToList();
        }

        public void RemoveRules(List<string> ruleIDs)
        {
            dialplanConfigStore.RemoveWhere(item => ruleIDs.Contains(item.ID));
        }

        public string GenerateAutoPrefix()
        {
            return this.dialplanConfigStore.GenerateAutoPrefix();
        }

        public RuleInfo GetRule(string ruleId)
        {
            return this.dialplanConfigStore.Get(ruleId);
        }

        public List<RuleInfo> GetRulesForExtension(string extnsionid, RuleFilterType filterType)
        {
            return this.dialplanConfigStore.GetRulesForExtension(extnsionid, filterType);
        }

        public bool AddRule(RuleInfo rule)
        {
            return this.dialplanConfigStore.Add(rule);
        }

        public bool RemoveRule(string ruleID)
        {
            return this.dialplanConfigStore.Remove(ruleID);
        }

        public bool ModifyRule(RuleInfo rule)
        {
            return this.dialplanConfigStore.Modify(rule);
        }

        /// <summary>
        /// Returns true whenever the store call returns without throwing.
        /// </summary>
        public bool SaveWholeDialplanConfig(List<string> ruleIds)
        {
            dialplanConfigStore.SaveWholeDialplanConfig(ruleIds);
            return true;
        }
    }
}
