using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.DialPlan;

namespace VeltaBex.GUI.Dialplan
{
    /// <summary>
    /// View model of the dial plan table: the rules (hidden ones included, to keep their order),
    /// the filter selection and which buttons the page shows.
    /// </summary>
    public class DialplanModel
    {
        public DialplanModel()
        {
            VmRules = new List<VMDialplanRule>();
            RuleFilterModel = new RuleFilterSelectionModel();
            DisplayAddNewButton = true;
        }

        public List<VMDialplanRule> VmRules { get; private set; }

        /// <summary>
        /// The number of rules shown with the selected filter.
        /// </summary>
        public int RuleCount
        {
            get { return VmRules.Count(rule => rule.Visible); }
        }

        public RuleFilterSelectionModel RuleFilterModel { get; private set; }

        public string ExtensionID { get; set; }

        public string TableTitle { get; set; }

        public bool IsManageEnabled { get; set; }

        public bool IsExtensionView { get; set; }

        public bool DisplayEditButton { get; set; }

        public bool DisplayAddNewButton { get; set; }

        public void SetRules(List<VMDialplanRule> rules)
        {
            VmRules = rules;
        }
    }
}
