using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.DialPlan;
using GarmeNia.ServiceLocator;
using VeltaBex.GUI.Extension;
using EltaTor;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex.GUI.Dialplan;
using VeltaBex.Config.TimeProfiles;

namespace VeltaBex.GUI.Dialplan
{
    /// <summary>
    /// The model that represents the HTML page data for Dial plan rule editing.
    /// </summary>
    public class RuleEditorModel
    {
        /// <summary>
        /// Gets or sets the ID of the rule. If the rule does not exist (this is a new rule), the ID can be string.Empty.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the state of PABX routing the rule applies on. This is used to control the visibility of various elements.
        /// </summary>
        public RouteState RouteState { get; set; }

        /// <summary>
        /// Gets or sets the scope of the rule.
        /// </summary>
        public RuleScope Scope { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rule is enabled.
        /// </summary>
        public bool RuleEnabled { get; set; }

        /// <summary>
        /// Gets or sets the description of the rule that the System Administrator provided.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the number of seconds to wait before the call is terminated if the other party is not answering.
        /// </summary>
        public int RingTime { get; set; }

        /// <summary>
        /// Gets or sets the type of the source for the routing. The rule applies to calls that travel from the source.
        /// </summary>
        public SourceType SourceType { get; set; }

        /// <summary>
        /// Gets or sets the specific outside line number (for the conditions and the source) if <see cref="SourceType"/> is equal to
        /// <see cref="SourceType.OutsideLine"/>.
        /// </summary>
        public string Source_SpecificOutsideLine { get; set; }

        /// <summary>
        /// Gets or sets the specific extension number (for the conditions and the source) if <see cref="SourceType"/> is equal to
        /// <see cref="SourceType.Extension"/>.
        /// </summary>
        public string Source_SpecificExtension { get; set; }

        /// <summary>
        /// Gets or sets the first extension or outside line number if <see cref="SourceType"/> is equal to
        /// <see cref="SourceType.Range"/>.
        /// </summary>
        public string Source_ExtensionRangeFrom { get; set; }

        /// <summary>
        /// Gets or sets the last extension or outside line number if <see cref="SourceType"/> is equal to
        /// <see cref="SourceType.Range"/>.
        /// </summary>
        public string Source_ExtensionRangeTo { get; set; }

        /// <summary>
        /// Gets or sets the type of the source extension if <see cref="Source_SpecificExtension"/> is not null.
        /// </summary>
        public string Source_SpecificExtensionType { get; set; }

        /// <summary>
        /// Gets or sets the type of the destination for the routing. The rule causes the call to travel to the specified destination.
        /// </summary>
        public DestinationType DestinationType { get; set; }

        /// <summary>
        /// Gets or sets the specific outside line number (destination) if <see cref="DestinationType"/> is equal to
        /// <see cref="DestinationType.OutsideLine"/>.
        /// </summary>
        public string Destination_SpecificOutsideLine { get; set; }

        /// <summary>
        /// Gets or sets the ID of the voice mail that is used as the destination when <see cref="DestinationType"/> is equal to
        /// <see cref="DestinationType.VoiceMail"/>.
        /// </summary>
        public string Destination_SpecificVoiceMail { get; set; }

        /// <summary>
        /// Gets or sets the specific extension number (destination) if <see cref="DestinationType"/> is equal to
        /// <see cref="DestinationType.Extension"/>.
        /// </summary>
        public string Destination_SpecificExtension { get; set; }

        /// <summary>
        /// Gets or sets the type of the destination extension if <see cref="Destination_SpecificExtension"/> is not null.
        /// </summary>
        public string Destination_SpecificExtensionType { get; set; }

        /// <summary>
        /// Gets or sets an additional parameter for the destination. Can be used if the destination type has an additional
        /// parameter.
        /// </summary>
        public string Destination_AdditionalParameter { get; set; }

        /// <summary>
        /// Gets or sets the behaviour of the voice mail if the destination is the voice mail.
        /// </summary>
        public string Destination_VoiceMailBehaviour { get; set; }

        /// <summary>
        /// Gets or sets the list of conditions that must be applied to the call for selecting the rule for routing.
        /// </summary>
        public List<RuleEditorSelectModel> Conditions { get; set; }

        /// <summary>
        /// Gets or sets the list of modifiers that can be applied to the call when the rule is applied.
        /// </summary>
        public List<RuleEditorSelectModel> Modifiers { get; set; }

        /// <summary>
        /// Gets or sets the list of extensions in the system grouped by extension type.
        /// </summary>
        public List<ExtensionSelectionItem> Extensions { get; set; }

        /// <summary>
        /// Gets or sets the list of outside lines that are defined in the system.
        /// </summary>
        public List<ExtensionInfo> OutsideLines { get; set; }

        /// <summary>
        /// Gets or sets the list of time profiles that are defined in the system.
        /// </summary>
        public List<TimeProfileInfo> TimeProfiles { get; set; }

        /// <summary>
        /// Gets or sets the type of the rule filter that determines which options are available in the dial plan rule editor.
        /// <para>It basically tells whether the rule is for </para>
        /// <para>- inbound calls </para>
        /// <para>- outbound calls</para>
        /// <para>- not answered calls or</para>
        /// <para>- messages</para>
        /// </summary>
        public RuleFilterType FilterType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the editor is embedded in a call details window.
        /// </summary>
        public bool InlineEdit { get; set; }

        /// <summary>
        /// Gets or sets the call state choices that are used when <see cref="RouteState"/> is equal to <see cref="RouteState.Missed"/>
        /// </summary>
        public Dictionary<string, string> CallStateChoices { get; set; }

        /// <summary>
        /// Gets or sets the chosen call state condition that is used when <see cref="RouteState"/> is equal to <see cref="RouteState.Missed"/>
        /// </summary>
        public string SelectedCallStateCondition { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleEditorModel"/> class.
        /// </summary>
        public RuleEditorModel()
        {
            Source_ExtensionRangeFrom = string.Empty;
            Source_ExtensionRangeTo = string.Empty;
            Source_SpecificExtension = string.Empty;
            Source_SpecificOutsideLine = string.Empty;
            // Extension types default to "SIP" so the page has a type selected before any
            // extension is chosen.
            Source_SpecificExtensionType = "SIP";

            Destination_SpecificOutsideLine = string.Empty;
            Destination_SpecificExtension = string.Empty;
            Destination_SpecificExtensionType = "SIP";

            Conditions = new List<RuleEditorSelectModel>();
            Extensions = new List<ExtensionSelectionItem>();
            OutsideLines = new List<ExtensionInfo>();
            TimeProfiles = new List<TimeProfileInfo>();

            CallStateChoices = new Dictionary<string, string>();
            SelectedCallStateCondition = "";
        }

        /// <summary>
        /// Creates a new <see cref="RuleEditorModel"/> based on the specified <see cref="RuleInfo"/>.
        /// </summary>
        /// <param name="rule">The rule that must be converted.</param>
        /// <param name="guiService">The GUI service to re
        /// trieve extension information from.</param>
        /// <returns>The created <see cref="RuleEditorModel"/> instance that represents the specified rule.</returns>
        public static RuleEditorModel FromRuleInfo(RuleInfo rule, IPBXGUIService guiService)
        {
            RuleEditorModel result = new RuleEditorModel();

            result.ID = rule.ID;
            result.RouteState = rule.RouteState;
            result.Scope = rule.Scope;
            result.Description = rule.Description;
            result.RingTime = rule.Destination.RingTimeout;
            result.RuleEnabled = rule.RuleEnabled;
            result.FilterType = RuleFilterTypeEx.FromRule(rule);

            result.Conditions = RuleEditorModel.SerializeConditions(rule);
            
            if (rule.RouteState == RouteState.Missed && rule.Scope == RuleScope.Calls)
            {
                // Keys are the routing state strings stored in CallState conditions and values are
                // the page labels; the empty key means no CallState condition, which ToRuleInfo
                // then leaves out.
                result.CallStateChoices = new Dictionary<string, string> {
                    {RoutingStateEx.AsString(Ozeki.VoIP.PBX.Dialplan.RoutingState.Busy), "Phone was busy"},
                    {RoutingStateEx.AsString(Ozeki.VoIP.PBX.Dialplan.RoutingState.Unanswered), "Call was not answered"},
                    {RoutingStateEx.AsString(Ozeki.VoIP.PBX.Dialplan.RoutingState.Offline), "The phone was offline"},
                    {"", "Any reason"},
                };
                // The first key whose CallState Equals condition exists wins; the empty "Any
                // reason" key is last, so a stored busy, unanswered or offline condition is picked
                // before it.
                foreach (KeyValuePair<string, string> item in result.CallStateChoices)
                {
                    if (rule.Conditions.Contains("CallState", item.Key, ConditionOperator.Equals))
                    {
                        result.SelectedCallStateCondition = item.Key;
                        break;
                    }
                }
            }

            if (rule.Source != null)
            {
                if (result.FilterType == RuleFilterType.NotAnsweredCalls)
                {
                    // Call state is not answered, so the source can be converted from condition
                    SingleCondition cond = rule.Conditions.Conditions.FirstOrDefault(c => c.Match == "DialedNum");
                    if (cond != null)
                    {
                        // The DialedNum condition carries the source type name in its additional
                        // parameter, as written by ToRuleInfo; Enum.Parse throws if that value is
                        // null or not a SourceType name.
                        result.SourceType = (SourceType)Enum.Parse(typeof(SourceType), cond.AdditionalParameter);
                        string extType = "SIP";
                        ExtensionInfo info = guiService.GetExtensionInfo(cond.Parameter);
                        if (info != null)
                        {
                            extType = info.Type;
                        }
                        // Both the extension and outside line fields get the same value so the
                        // page shows it whichever source type is selected.
                        result.Source_SpecificExtension = cond.Parameter;
                        result.Source_SpecificOutsideLine = cond.Parameter;
                        result.Source_SpecificExtensionType = extType;

                        // Remove the condition from the list to prevent displaying it twice
                        RuleEditorSelectModel existingCond = result.Conditions.FirstOrDefault(m => m.Match == "DialedNum" && m.Operator == ConditionOperator.Equals.ToString());
                        if (existingCond != null)
                        {
                            result.Conditions.Remove(existingCond);
                        }
                    }
                    else
                    {
                        result.SourceType = SourceType.Any;
                    }

                    // The "Source" condition is added to the page conditions so ToRuleInfo can
                    // rebuild the source from it, unless the stored conditions already hold one; a
                    // range is given in the "from;to" form.
                    if (rule.Source.SourceType != SourceType.Any && !result.Conditions.Any(c => c.Match == "Source"))
                    {
                        string srcParam = rule.Source.SourceParameter;
                        if (rule.Source.SourceType == SourceType.Range && srcParam != null)
                        {
                            srcParam = srcParam.Replace('-', ';');
                        }
                        result.Conditions.Add(new RuleEditorSelectModel()
                        {
                            Match = "Source",
                            Operator = ConditionOperator.Equals.ToString(),
                            Parameter = rule.Source.SourceType.ToString(),
                            OptionalParameter = srcParam,
                        });
                    }
                }
                else
                {
                    result.SourceType = rule.Source.SourceType;
                    if (rule.Source.SourceType == SourceType.Range)
                    {
                        if (!string.IsNullOrEmpty(rule.Source.SourceParameter))
                        {
                            // Only the first '-' matters for the bounds: "100-199" gives From
                            // "100" and To "199"; a value with no '-' fills From only and leaves
                            // To empty, and parts after the second are ignored.
                            string[] parts = rule.Source.SourceParameter.Split(new char[] { '-' });
                            if (parts.Length > 0)
                            {
                                result.Source_ExtensionRangeFrom = parts[0].Trim();
                            }
                            if (parts.Length > 1)
                            {
                                result.Source_ExtensionRangeTo = parts[1].Trim();
                            }
                        }
                    }
                    else if (rule.Source.SourceType == SourceType.Extension
                        || rule.Source.SourceType == SourceType.OutsideLine)
                    {
                        // A null parameter leaves the constructor defaults, so the page fields
                        // stay empty and the type stays "SIP".
                        if (rule.Source.SourceParameter != null)
                        {
                            string extType = "SIP";
                            // When the number is not a known extension, the type falls back to
                            // "SIP", matching the constructor default.
                            ExtensionInfo info = guiService.GetExtensionInfo(rule.Source.SourceParameter);
                            if (info != null)
                            {
                                extType = info.Type;
                            }
                            result.Source_SpecificExtension = rule.Source.SourceParameter;
                            result.Source_SpecificOutsideLine = rule.Source.SourceParameter;
                            result.Source_SpecificExtensionType = extType;
                        }
                    }
                }
            }
            if (rule.Destination != null)
            {
                result.DestinationType = rule.Destination.DestinationType;
                // The same DestinationId fills every destination field, so the page keeps the
                // value whatever destination type is shown.
                if (rule.Destination.DestinationId != null)
                {
                    string extType = "SIP";
                    ExtensionInfo info = guiService.GetExtensionInfo(rule.Destination.DestinationId);
                    if (info != null)
                    {
                        extType = info.Type;
                    }
                    result.Destination_SpecificExtension = rule.Destination.DestinationId;
                    result.Destination_SpecificOutsideLine = rule.Destination.DestinationId;
                    result.Destination_SpecificExtensionType = extType;
                    if (result.DestinationType == DestinationType.VoiceMail)
                    {
                        result.Destination_SpecificVoiceMail = rule.Destination.DestinationId;
                        // Missing voice mail parameters become empty strings rather than null, so
                        // the page always gets a value.
                        result.Destination_AdditionalParameter = rule.AdditionalParameters.Contains("VoiceMailExt") ?
                            rule.AdditionalParameters.GetParameter("VoiceMailExt") : string.Empty;
                        result.Destination_VoiceMailBehaviour = rule.AdditionalParameters.Contains("VoiceMailBehaviour")
                            ? rule.AdditionalParameters.GetParameter("VoiceMailBehaviour") : string.Empty;
                    }
                }
            }

            result.Modifiers = RuleEditorModel.SerializeModifiers(rule);

            // Load time profile list
            List<TimeProfile> profiles = guiService.GetTimeProfiles();
            foreach (TimeProfile profile in profiles)
            {
                result.TimeProfiles.Add(TimeProfileInfo.FromTimeProfile(profile));
            }

            // Load outside lines
            List<ExtensionInfo> outsideLines = guiService.GetExtensionsByType(ExtensionType.OutsideLine);
            // A null result keeps the empty list from the constructor so the page never sees a
            // null OutsideLines.
            if (outsideLines != null)
            {
                result.OutsideLines = outsideLines;
            }

            // Load extension types
            IExtensionCategoryContainer catContainer = ServiceLocator.GetService<IExtensionCategoryContainer>();
            // Groups are built for every registered phone extension type, even if empty, so the
            // page shows each type; extensions whose type is not registered are left out.
            List<string> extensionTypes = catContainer.GetExtensionTypes(ExtensionType.Extension);
            List<ExtensionInfo> allExtensions = guiService.GetExtensionsByType(ExtensionType.Extension);
            List<ExtensionSelectionItem> selectList = new List<ExtensionSelectionItem>();
            foreach (string extensionType in extensionTypes)
            {
                ExtensionSelectionItem extSet = new ExtensionSelectionItem(extensionType);
                foreach (ExtensionInfo ext in allExtensions)
                {
                    if (ext.Type == extensionType)
                    {
                        extSet.Extensions.Add(ext);
                    }
                }
                // Each group is sorted on its own, so the page order follows ExtensionComparer
                // inside a type group.
                extSet.Extensions.Sort(new ExtensionComparer());
                selectList.Add(extSet);
            }
            result.Extensions = selectList;


            return result;
        }

        /// <summary>
        /// Converts this instance to a <see cref="RuleInfo"/>.
        /// </summary>
        /// <param name="conditions">The serialized condition list.</param>
        /// <param name="modifiers">The serialized modifier list.</param>
        /// <returns>The <see cref="RuleInfo"/> instance that represents this rule.</returns>
        public RuleInfo ToRuleInfo(List<string> conditions, List<string> modifiers)
        {
            RuleInfo result = new RuleInfo();

            result.ID = this.ID;
            result.Description = this.Description;
            result.RuleEnabled = this.RuleEnabled;
            result.Scope = this.Scope;

            MultipleCondition cond = new MultipleCondition();
            IEnumerable<SingleCondition> condResult = RuleEditorModel.DeserializeConditions(conditions);
            foreach (SingleCondition cnd in condResult)
            {
                cond.AddCondition(cnd);
            }
            // The call state choice is turned back into a CallState Equals condition; an empty
            // choice means "Any reason" and adds nothing.
            if (FilterType == RuleFilterType.NotAnsweredCalls)
            {
                if (!string.IsNullOrEmpty(SelectedCallStateCondition))
                {
                    cond.AddCondition(new SingleCondition("CallState", ConditionOperator.Equals, SelectedCallStateCondition));
                }
            }
            result.Conditions = cond;

            result.Source = new RuleSource();
            if (FilterType == RuleFilterType.NotAnsweredCalls)
            {
                // For not-answered rules the stored source is rebuilt from the "Source" condition
                // the page sends back, not from the SourceType fields.
                SingleCondition srcCond = result.Conditions.Conditions.FirstOrDefault(c => c.Match == "Source");
                if (srcCond != null)
                {
                    result.Source.SourceType = (SourceType)Enum.Parse(typeof(SourceType), srcCond.Parameter);
                    if (result.Source.SourceType == SourceType.Range)
                    {
                        // The stored additional parameter is split on ';' and both halves are
                        // used, so a Range source condition needs at least one ';' in its
                        // additional parameter or indexing values[1] throws; "100;199" becomes the
                        // source parameter "100-199".
                        string[] values = srcCond.AdditionalParameter.Split(new char[] { ';' });
                        result.Source.SourceParameter = string.Format("{0}-{1}", values[0], values[1]);
                    }
                    else
                    {
                        result.Source.SourceParameter = srcCond.AdditionalParameter;
                    }
                }
                else
                {
                    result.Source.SourceType = SourceType.Any;
                }
                // Only Extension and OutsideLine sources give a specific value; any other type
                // leaves it null and no DialedNum condition is added.
                string specificSourceValue = null;
                {
                    switch (SourceType)
                    {
                        case SourceType.Extension:
                            specificSourceValue = Source_SpecificExtension;
                            break;
                        case SourceType.OutsideLine:
                            specificSourceValue = Source_SpecificOutsideLine;
                            break;
                    }
                }

                if (specificSourceValue != null)
                {
                    // The source type name is kept in the additional parameter so FromRuleInfo can
                    // parse it back into SourceType.
                    SingleCondition newCond = new SingleCondition("DialedNum", ConditionOperator.Equals, specificSourceValue)
                    {
                        AdditionalParameter = SourceType.ToString()
                    };
                    result.Conditions.AddCondition(newCond);
                }
            }                
            else 
            {
                result.Source.SourceType = this.SourceType;
                switch (this.SourceType)
                {
                    case SourceType.Extension:
                        result.Source.SourceParameter = this.Source_SpecificExtension;
                        break;
                    case SourceType.OutsideLine:
                        result.Source.SourceParameter = this.Source_SpecificOutsideLine;
                        break;
                    case SourceType.Range:
                        result.Source.SourceParameter = string.Format("{0}-{1}", this.Source_ExtensionRangeFrom, this.Source_ExtensionRangeTo);
                        break;
                }
            }

            result.Destination = new RuleDestination();
            result.Destination.DestinationType = DestinationType;
            // RingTime is clamped before storing: values below 1 become 90 and values above 3600
            // become 3600; the model property itself is changed too.
            if (RingTime < 1)
            {
                RingTime = RuleInfo.DefaultRingTime;
            }
            else if (RingTime > 3600)
            {
                RingTime = 3600;
            }
            result.Destination.RingTimeout = RingTime;
            switch (this.DestinationType)
            {
                case DestinationType.Extension:
                    result.Destination.DestinationId = Destination_SpecificExtension;
                    break;
                case DestinationType.OutsideLine:
                    result.Destination.DestinationId = Destination_SpecificOutsideLine;
                    break;
                case DestinationType.VoiceMail:
                    result.Destination.DestinationId = Destination_SpecificVoiceMail;
                    // Both voice mail parameters are always written for a voice mail destination,
                    // even when empty.
                    result.AdditionalParameters.Add(new DialPlanParameter("VoiceMailExt", Destination_AdditionalParameter));
                    result.AdditionalParameters.Add(new DialPlanParameter("VoiceMailBehaviour", Destination_VoiceMailBehaviour));
                    break;
            }

            result.Modifiers = this.DeserializeModifiers(modifiers);

            // The route state is derived only from FilterType, so the stored RouteState is
            // replaced on every save.
            if (this.FilterType == RuleFilterType.NotAnsweredCalls)
            {
                result.RouteState = RouteState.Missed;
            }
            else
            {
                result.RouteState = RouteState.Normal;
            }
            return result;
        }

        /// <summary>
        /// Serializes the condition info of the rule to an array of <see cref="RuleEditorSelectModel"/>.
        /// </summary>
        /// <param name="rule">The rule that contains the conditions to serialize.</param>
        /// <returns>The serialized conditions.</returns>
        private static List<RuleEditorSelectModel> SerializeConditions(RuleInfo rule)
        {
            List<RuleEditorSelectModel> result = new List<RuleEditorSelectModel>();
            foreach (SingleCondition cond in rule.Conditions.Conditions)
            {
                RuleEditorSelectModel item = new RuleEditorSelectModel()
                {
                    Match = cond.Match,
                    Operator = cond.Operator.ToString(),
                    Parameter = cond.Parameter,
                    OptionalParameter = cond.AdditionalParameter,
                };
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Deserializes the conditions defined with string types to <see cref="SingleCondition" /> classes.
        /// </summary>
        /// <param name="conditions">The conditions that must be deserialized.</param>
        /// <returns>The deserialized conditions.</returns>
        private static IEnumerable<SingleCondition> DeserializeConditions(IEnumerable<string> conditions)
        {
            List<SingleCondition> result = new List<SingleCondition>();
            foreach (string cond in conditions)
            {
                // Each entry has the form "Match--Operator--Parameter" with an optional
                // "--AdditionalParameter"; entries with fewer than three parts or an unknown
                // operator are dropped without an error.
                string[] parts = cond.Split(new string[] { "--" }, StringSplitOptions.None);
                if (parts.Length >= 3)
                {
                    string Match = parts[0];
                    ConditionOperator Operator;
                    if (Enum.TryParse<ConditionOperator>(parts[1], out Operator))
                    {
                        string Parameter = parts[2];
                        SingleCondition resultCond = new SingleCondition(Match, Operator, Parameter);
                        // A fifth or later part makes the length other than 4, so the additional
                        // parameter is then ignored.
                        if (parts.Length == 4 && ! string.IsNullOrEmpty(parts[3]))
                        {
                            resultCond.AdditionalParameter = parts[3];
                        }
                        result.Add(resultCond);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Serializes the modifier list to an array of <see cref="RuleEditorSelectModel" />.
        /// </summary>
        /// <param name="rule">The rule that contains the modifiers.</param>
        /// <returns>The serialized modifier list.</returns>
        private static List<RuleEditorSelectModel> SerializeModifiers(RuleInfo rule)
        {
            List<RuleEditorSelectModel> result = new List<RuleEditorSelectModel>();
            foreach (RoutingPropertyModifier mod in rule.Modifiers)
            {
                RuleEditorSelectModel item = new RuleEditorSelectModel()
                {
                    Match = mod.Property.ToString(),
                    Operator = mod.Operation.ToString(),
                    Parameter = mod.Parameter,
                    OptionalParameter = mod.OptionalParameter
                };
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Deserializes the modifier list to an array of <see cref="RoutingPropertyModifier" />.
        /// </summary>
        /// <param name="modifiers">The modifiers that must be deserialized.</param>
        /// <returns>The deserialized modifier list.</returns>
        private List<RoutingPropertyModifier> DeserializeModifiers(IEnumerable<string> modifiers)
        {
            List<RoutingPropertyModifier> result = new List<RoutingPropertyModifier>();
            foreach (string mod in modifiers)
            {
                string[] parts = mod.Split(new string[] { "--" }, StringSplitOptions.None);
                if (parts.Length >= 3)
                {
                    string Prop = parts[0];
                    RoutingPropertyModifierOperation Operation;
                    if (Enum.TryParse<RoutingPropertyModifierOperation>(parts[1], out Operation))
                    {
                        string Param = parts[2];
                        string OptionalParam = null;
                        // A Regex modifier needs a fourth part; without it the whole modifier is
                        // skipped. Other operations always get a null optional parameter, even if
                        // a fourth part was sent.
                        if (Operation == RoutingPropertyModifierOperation.Regex)
                        {
                            if (parts.Length > 3)
                            {
                                OptionalParam = parts[3];
                            }
                            else
                            {
                                continue;
                            }
                        }
                        RoutingPropertyModifier resultCond = new RoutingPropertyModifier(Prop, Operation, Param, OptionalParam);
                        result.Add(resultCond);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the editor data.
        /// </summary>
        /// <returns>List of input errors</returns>
        public List<RuleSaveError> Validate()
        {
            List<RuleSaveError> errors = new List<RuleSaveError>();
            string requiredErrorMsg = "Required field.";

            // Only required fields are checked, and each missing one yields an error keyed by its
            // input name so the page can mark that control; an empty list means the data passed.
            if (SourceType == SourceType.Range)
            {
                if (string.IsNullOrEmpty(Source_ExtensionRangeFrom))
                {
                    errors.Add(new RuleSaveError() { InputID = "Source_ExtensionRangeFrom", ErrorMessage = requiredErrorMsg });
                }
                if (string.IsNullOrEmpty(Source_ExtensionRangeTo))
                {
                    errors.Add(new RuleSaveError() { InputID = "Source_ExtensionRangeTo", ErrorMessage = requiredErrorMsg });
                }
            }
            if (SourceType == SourceType.Extension && string.IsNullOrEmpty(Source_SpecificExtension))
            {
                errors.Add(new RuleSaveError() { InputID = "Source_SpecificExtension", ErrorMessage = requiredErrorMsg });
            }

            if (SourceType == SourceType.OutsideLine && string.IsNullOrEmpty(Source_SpecificOutsideLine))
            {
                errors.Add(new RuleSaveError() { InputID = "Source_SpecificOutsideLine", ErrorMessage = requiredErrorMsg });
            }

            if (DestinationType == DestinationType.Extension && string.IsNullOrEmpty(Destination_SpecificExtension))
            {
                errors.Add(new RuleSaveError() { InputID = "Destination_SpecificExtension", ErrorMessage = requiredErrorMsg });
            }

            if (DestinationType == DestinationType.OutsideLine && string.IsNullOrEmpty(Destination_SpecificOutsideLine))
            {
                errors.Add(new RuleSaveError() { InputID = "Destination_SpecificOutsideLine", ErrorMessage = requiredErrorMsg });
            }

            return errors;
        }

        
    }

    /// <summary>
    /// Provides methods that extend the functionality of <see cref="RuleFilterType" />.
    /// </summary>
    public static class RuleFilterTypeEx
    {
        /// <summary>
        /// Gets the routing state corresponding to the specified rule scope value.
        /// </summary>
        /// <param name="type">The rule filter type.</param>
        /// <returns>The route state.</returns>
        public static RouteState GetRouteState(this RuleFilterType type)
        {
            RouteState result = RouteState.Normal;
            if (type == RuleFilterType.NotAnsweredCalls)
            {
                result = RouteState.Missed;
            }
            return result;
        }

        /// <summary>
        /// Gets the rule scope corresponding to the specified rule filter type value.
        /// </summary>
        /// <param name="type">The rule filter type.</param>
        /// <returns>The rule scope.</returns>
        public static RuleScope GetScope(this RuleFilterType type)
        {
            if (type == RuleFilterType.Messages)
            {
                return VeltaBex.Config.DialPlan.RuleScope.Messages;
            }
            else
            {
                return VeltaBex.Config.DialPlan.RuleScope.Calls;
            }
        }

        /// <summary>
        /// Gets the rule filter type from the specified <see cref="RuleInfo" />.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <returns>The rule filter type.</returns>
        public static RuleFilterType FromRule(RuleInfo rule)
        {
            // Missed route state wins over scope, so a missed message rule is treated as a
            // not-answered rule.
            if (rule.RouteState == RouteState.Missed)
            {
                return RuleFilterType.NotAnsweredCalls;
            }
            else if (rule.Scope == RuleScope.Messages)
            {
                return RuleFilterType.Messages;
            }
            else if (rule.Source.SourceType == SourceType.AnyExtension)
            {
                return RuleFilterType.OutboundCalls;
            }
            else if (rule.Source.SourceType == SourceType.Extension)
            {
                return RuleFilterType.OutboundCalls;
            }
            else if (rule.Source.SourceType == SourceType.Range)
            {
                return RuleFilterType.OutboundCalls;
            }
            return RuleFilterType.InboundCalls;
        }
    }

    /// <summary>
    /// Represents an error that occured when saving a Dial plan rule
    /// </summary>
    public class RuleSaveError
    {
        public string InputID { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// The model that provides data for the select control of "Add extension condition" and "Add outside line condition".
    /// </summary>
    public class SelectControlItemModel
    {
        public string Value { get; set; }
        public string Text { get; set; }
        public bool HasOptionalValue { get; set; }
    }

    /// <summary>
    /// The data model for the Add condition select control.
    /// </summary>
    public class SelectControlModel
    {
        public string ID { get; set; }
        public List<SelectControlItemModel> Types { get; set; }
        public List<SelectControlItemModel> OperationTypes { get; set; }
        public List<SelectControlItemModel> TimeProfiles { get; set; }
        public RuleFilterType RuleScope { get; set; }
        public string AddButtonLabel { get; set; }

        public SelectControlModel(string id)
        {
            ID = id;
            Types = new List<SelectControlItemModel>();
            OperationTypes = new List<SelectControlItemModel>();
            TimeProfiles = new List<SelectControlItemModel>();
        }
    }
}
