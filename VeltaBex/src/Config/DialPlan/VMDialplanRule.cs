/*
 * Wraps a RuleInfo as a grid row and computes its source, condition and destination texts once, in
 * the constructor, using the PBX GUI service. Later changes to RuleInfo do not show in those texts
 * until a new instance is built. When a source or destination names a specific extension, its text
 * is the extension's id and display type from the service. If that lookup returns null, the raw id
 * is shown instead.
 */
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.GUI;
using VeltaBex.GUI.Dialplan;
using VeltaBex.GUI.Extension;
using EltaTor.Templates.Grid;
using System;
using System.Linq;
using System.ServiceModel;

namespace VeltaBex.Config.DialPlan
{
    public class VMDialplanRule : IGridControlItem
    {
        public bool Visible { get; set; }
        public RuleInfo RuleInfo { get; set; }
        public string SourceDisplayText { get; private set; }
        public string ConditionDisplayText { get; set; }
        public string DestinationDisplayText { get; private set; }
        public int RowIndex { get; set; }
        /// <summary>
        /// Throws a NullReferenceException if RuleInfo has been set to null.
        /// </summary>
        public string ID { get { return this.RuleInfo.ID; } }

        /// <summary>
        /// pbxGuiService is used only during construction and is not kept.
        /// </summary>
        public VMDialplanRule(IPBXGUIService pbxGuiService, RuleInfo ruleInfo, bool visible=true)
        {
            this.Visible = visible;
            this.RuleInfo = ruleInfo;
            this.SourceDisplayText = "";
            DestinationDisplayText = "";
            
            this.SetDisplayedFields(pbxGuiService);
        }

        private void SetDisplayedFields(IPBXGUIService pbxGuiService)
        {
            SetSourceDisplay(pbxGuiService);

            SetDestinationDisplay(pbxGuiService);
            ConditionDisplayText = RuleInfo.GetConditionsDisplayFormat();
        }

        private void SetSourceDisplay(IPBXGUIService pbxGuiService)
        {
            if (RuleInfo.Source == null)
            {
                SourceDisplayText = "";
                return;
            }

            var ruleFilterType = RuleFilterTypeEx.FromRule(RuleInfo);
            // For rules the filter classes as not-answered calls, the caller shown comes from the
            // first condition requiring DialedNum to equal a value, not from the rule's own
            // source. If there is no such condition, the normal source text is used.
            if (ruleFilterType == RuleFilterType.NotAnsweredCalls)
            {
                var dialedNumberCondition = RuleInfo.Conditions.Conditions.FirstOrDefault(c => c.Match == "DialedNum" && c.Operator == ConditionOperator.Equals);
                if (dialedNumberCondition != null)
                {
                    SourceDisplayText = PrintExtensionInfo(dialedNumberCondition.Parameter, pbxGuiService);
                    return;
                }
            }

            // Only an Extension source with a parameter gets the id-and-type text. OutsideLine and
            // every other type use RuleSource.GetDisplayFormat.
            if (RuleInfo.Source.SourceType == SourceType.Extension)
            {
                if (!String.IsNullOrEmpty(RuleInfo.Source.SourceParameter))
                {
                    SourceDisplayText = PrintExtensionInfo(RuleInfo.Source.SourceParameter, pbxGuiService);
                    return;
                }
            }

            SourceDisplayText = RuleInfo.Source.GetDisplayFormat(false);
        }

        private void SetDestinationDisplay(IPBXGUIService pbxGuiService)
        {
            if (RuleInfo.Destination == null)
            {
                DestinationDisplayText = "";
                return;
            }

            // Extension and VoiceMail destinations with an id are shown as that extension. Any
            // other destination uses its own display format.
            if (RuleInfo.Destination.DestinationType == DestinationType.Extension || RuleInfo.Destination.DestinationType == DestinationType.VoiceMail)
            {
                if (!String.IsNullOrEmpty(RuleInfo.Destination.DestinationId))
                {
                    DestinationDisplayText = PrintExtensionInfo(RuleInfo.Destination.DestinationId, pbxGuiService);
                    return;
                }
            }

            DestinationDisplayText = RuleInfo.Destination.GetDisplayFormat(false);
        }

        private string PrintExtensionInfo(string id, IPBXGUIService pbxGUIService)
        {
            var extInfo = pbxGUIService.GetExtensionInfo(id);
            if (extInfo != null)
                return string.Format("{0} {1}", extInfo.Id, extInfo.DisplayType);
            return id;
        }
    }
}
