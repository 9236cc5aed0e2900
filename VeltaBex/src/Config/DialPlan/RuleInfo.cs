/*
 * Describes one dial-plan rule: its source and destination, scope, route state, enabled flag, its
 * MultipleCondition set and its list of routing-property modifiers. Two rules are equal, and hash
 * alike, by ID alone. GetConditionsDisplayFormat combines a source prefix, the condition text from
 * MultipleCondition and the modifier text into one display string. ModifyDestinationTo and
 * ModifyProperties run the modifiers over values in list order. RuleInfoEx.IsRuleVisible uses
 * route state, scope, filter and source type to decide whether a rule appears under a given GUI
 * filter.
 */
using GarmeNia.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.DialPlan.Conditions;
using GarmeNia.Settings.Attributes;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex.GUI.Dialplan;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VeltaBex.Config.DialPlan
{
    [Serializable]
    [ConfigClass(AllField = true)]
    [DataContract]
	/// <summary>
	/// <para>
	/// Stores basic rule information and lets you retrieve more complex informaion mainly using the various Conditions (SingleCondition) objects that may get returned by multiple functions.
	/// 
	/// Every instance of this class should be contain a full set of source, destination pairs with rules and routing properties.  The idea is this object contains anything that is broken
	/// out into visualalized configuration.
	/// 
	/// </para>
	/// </summary>
	public class RuleInfo : EventArgs, IComparable<RuleInfo>
    {
		[DataMember]
		public const string DefaultIDPrefix = "rule-";
		[DataMember]
		public const int DefaultRingTime = 90;


		[DataMember]
		public string ID { get; set; }

        [DataMember]
        public bool RuleEnabled { get; set; }

		[DataMember]
		public RuleSource Source { get; set; }
		
		[DataMember]
		public RuleDestination Destination { get; set; }

		[DataMember]
		public MultipleCondition Conditions { get; set; }

		[DataMember]
		public List<RoutingPropertyModifier> Modifiers { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public RuleScope Scope { get; set; }

        [DataMember]
        public RouteState RouteState { get; set; }

		[DataMember]
		public List<DialPlanParameter> AdditionalParameters { get; set; }

        /// <summary>
        /// Sets ID to an empty string and creates empty Conditions, Modifiers and
        /// AdditionalParameters, so the display and modify methods can use them without null
        /// checks. Source and Destination stay null until set.
        /// </summary>
        public RuleInfo()
        {
            ID = String.Empty;
			Conditions = new MultipleCondition();
			Modifiers = new List<RoutingPropertyModifier>();
			AdditionalParameters = new List<DialPlanParameter>();
			RuleEnabled = true;
        }

		public RuleInfo(string id) : this()
		{
			ID = id;
		}

		/// <summary>
		/// Same as the RouteState overload, with RouteState.Normal.
		/// </summary>
		public RuleInfo(RuleSource source, RuleDestination dest, RuleScope scope, bool skip = false, string ruleOwner = "") : this(RouteState.Normal, source, dest, scope, skip, ruleOwner)
		{

		}

        /// <summary>
        /// Takes its ID from UniqueIdGenerator through the id constructor. Passing skip as true
        /// creates the rule disabled.
        /// </summary>
        public RuleInfo(RouteState routeState, RuleSource source, RuleDestination dest, RuleScope scope, bool skip = false, string ruleOwner = "") : this(UniqueIdGenerator.GenerateId())
		{
			Source = source;
			Destination = dest;
			Scope = scope;
            RouteState = routeState;
			RuleEnabled = !skip;
		}

		public string GetConditionsDisplayFormat()
		{
		    string ret = string.Empty;

		    RuleFilterType ruleFilterType = RuleFilterTypeEx.FromRule(this);
            // In the not-answered-calls view, a specific source is shown as a Source condition,
            // because MultipleCondition leaves Source conditions out of that view. A null
            // parameter, or the literal text "null", falls back to the name of the source type.
            if (ruleFilterType == RuleFilterType.NotAnsweredCalls && Source.SourceType != SourceType.Any)
            {
                SingleCondition sourceNumberCondition = new SingleCondition("Source", ConditionOperator.Equals, Source.SourceParameter == null || Source.SourceParameter == "null" ? Source.SourceType.ToString() : Source.SourceParameter);
                ret += sourceNumberCondition.GetDisplayFormat(true) + ";";
		    }

			// This check runs after the prefix is built, so a rule with no conditions and no
			// modifiers shows "All" and the prefix is not returned.
			if (!Conditions.Conditions.Any() && Modifiers.Count == 0)
			{
				return "All";
			}

			ret += Conditions.GetDisplayFormat(ruleFilterType == RuleFilterType.NotAnsweredCalls);


		    // The separator is skipped when ret is still empty. Conditions are joined with "; "
		    // and modifiers with ";" alone. Example: conditions "A; B" and modifiers "M1;M2" give
		    // "A; B; M1;M2".
		    string modifiersDisplay = GetModifiersDisplayFormat();
            if (modifiersDisplay != null)
			{
				if (ret != "")
				{
					ret += "; ";
				}

                ret += modifiersDisplay;
			}

			return ret;
		}

		/// <summary>
		/// Returns null rather than an empty string when there are no modifiers; the caller tests
		/// for null.
		/// </summary>
		string GetModifiersDisplayFormat()
		{
			if (Modifiers.Count == 0)
			{
				return null;
			}

			List<string> list = new List<string>();

			foreach (RoutingPropertyModifier modifier in Modifiers)
			{
				list.Add(modifier.GetDisplayFormat());
			}

			return String.Join(";", list);
		}

		/// <summary>
		/// Hashes by ID only, matching Equals, so ID must be non-null here.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override bool Equals(Object obj)
		{
			RuleInfo other = obj as RuleInfo;
            if (other == null)
            {
                return false;
            }

            if (other.ID != ID)
            {
                return false;
            }

            return true;
		}

		public int CompareTo(RuleInfo other)
		{
            return 1;
		}

		[OperationContract]
        public SingleCondition GetDialedCondition(ConditionOperator op)
		{
			// GetByType matches DialedNum case-insensitively. The first such condition with the
			// given operator, in array order, is returned, or null if there is none.
			List<SingleCondition> conditions = Conditions.GetByType("DialedNum");
			foreach (SingleCondition s in conditions)
			{
				if (s.Operator == op)
				{
					return s;
				}
			}

			return null;
		}

		[OperationContract]
		public string ModifyDestinationTo(string userId)
		{
			string result = userId;

            // Only modifiers whose Property is exactly DialedNum apply, in list order, and each
            // receives the previous result. Example: if the first modifier turns 100 into 9100,
            // the second one receives 9100.
            foreach (RoutingPropertyModifier m in Modifiers)
			{
                if (m.Property == "DialedNum")
				{
					result = m.Modify(result);
				}
			}

            return result;
		}

		public ModifierArguments ModifyProperties(ModifierArguments args)
		{
			// Keys are copied into a dictionary first, so the loop does not enumerate
			// args.Properties while args.Set runs. ToDictionary throws if the properties hold a
			// duplicate key.
			Dictionary<string, string> dict = args.Properties.ToDictionary(modifier => modifier.Key, modifier => modifier.Value);

			foreach (RoutingPropertyModifier modifier in Modifiers)
			{
				// Property names match case-insensitively. Each modifier reads the current value
				// through args.Get, so a later modifier on the same property works on an earlier
				// one's output.
				string val = modifier.Property.ToLower();

				foreach (var kvp in dict)
				{
					if (kvp.Key.ToLower() != val)
					{
						continue;
					}

					string arg = args.Get(kvp.Key);
					arg = modifier.Modify(arg);

					args.Set(kvp.Key, arg);
				}
			}

			// Returns the same args instance, changed in place.
			return args;
		}
    }

    public static class RuleInfoEx
    {
        /// <summary>
        /// For every filter, the rule's RouteState must equal routeState. The Messages filter shows
        /// only Messages-scope rules, and every other filter needs Calls scope.
        /// </summary>
        public static bool IsRuleVisible(this RuleInfo ruleInfo, VeltaBex.GUI.Dialplan.RuleFilterType ruleFilterType, RouteState routeState)
        {
            if (ruleInfo.RouteState != routeState)
            {
                return false;
            }

            if (ruleFilterType == RuleFilterType.Messages)
            {
                if (ruleInfo.Scope == RuleScope.Messages)
                {
                    return true;
                }
                return false;
            }
            if (ruleInfo.Scope != RuleScope.Calls)
            {
                return false;
            }

            // The inbound filter hides rules with no source and rules whose source is an
            // extension, any extension or a range.
            if (ruleFilterType == RuleFilterType.InboundCalls)
            {
                if (ruleInfo.Source == null) { return false; }
                if (ruleInfo.Source.SourceType == SourceType.AnyExtension) { return false; }
                if (ruleInfo.Source.SourceType == SourceType.Extension) { return false; }
                if (ruleInfo.Source.SourceType == SourceType.Range) { return false; }
            }

            // The outbound filter hides rules with no source and rules whose source is an outside
            // line or any outside line.
            if (ruleFilterType == RuleFilterType.OutboundCalls)
            {
                if (ruleInfo.Source == null) { return false; }
                if (ruleInfo.Source.SourceType == SourceType.AnyOutsideLine) { return false; }
                if (ruleInfo.Source.SourceType == SourceType.OutsideLine) { return false; }
            }

            // The not-answered-calls filter shows rules only when the requested routeState is
            // Missed. Since RouteState already matched, the rule's own state is then Missed too.
            // Example: the InboundCalls filter with Calls scope and an Extension source returns
            // false at the inbound check.
            if (ruleFilterType == RuleFilterType.NotAnsweredCalls && routeState != RouteState.Missed)
            {
                return false;
            }

            return true;
        }
    }
}
