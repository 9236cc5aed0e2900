/*
 * Describes one test of a string value: IsMatch lowercases both sides and applies Operator against
 * Parameter, and GetDisplayFormat renders Match, Operator and Parameter as text. The constructors
 * set Name to a value from the caller or to a generated ID, and AdditionalParameter is set only
 * through its property.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text.RegularExpressions;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;

namespace VeltaBex.Config.DialPlan.Conditions
{
    [Serializable]
    [ConfigClass(AllField = true)]
    [DataContract]
    public class SingleCondition : IDisplayableRuleMember
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Match { get; set; }
        [DataMember]
        public ConditionOperator Operator { get; set; }
        [DataMember]
        public string Parameter { get; set; }
        [DataMember]
        public string AdditionalParameter { get; set; }
        public SingleCondition()
        {

        }
        public SingleCondition(string match, ConditionOperator op, string parameter = null)
            : this(match, op, parameter, UniqueIdGenerator.GenerateId())
        {

        }

        public SingleCondition(string match, ConditionOperator op, string parameter, string name)
        {
            Match = match;
            Operator = op;
            Parameter = parameter;
            Name = name;
        }
        /// <summary>
        /// Joins the three values without separators, so Match "DialedNum", StartsWith and "06"
        /// give "DialedNumStartsWith(06)"; missedCall does not change the result.
        /// </summary>
        [OperationContract]
        public string GetDisplayFormat(bool missedCall = false)
        {
            return String.Format("{0}{1}({2})", Match, Operator, Parameter);
        }


        /// <summary>
        /// A null value never matches, and any operator without a case below returns false.
        /// </summary>
        public bool IsMatch(string value)
        {
            if (value == null)
                return false;
            string val = value.ToLower();
            // A null Parameter becomes an empty string, so Contains, StartsWith and EndsWith then
            // match any value.
            string parameter = (Parameter == null) ? "" : Parameter.ToLower();
            string addparam = (AdditionalParameter == null) ? null : AdditionalParameter.ToLower();
            switch (Operator)
            {
                case ConditionOperator.Equals:
                    // Equals accepts either parameter, ignoring case; a null AdditionalParameter
                    // never equals the non-null value, and NotEqual checks only Parameter.
                    return val == parameter || val == addparam;
                case ConditionOperator.NotEqual:
                    return val != parameter;
                case ConditionOperator.Contains:
                    return val.Contains(parameter);
                case ConditionOperator.StartsWith:
                    return val.StartsWith(parameter);
                case ConditionOperator.EndsWith:
                    return val.EndsWith(parameter);
                // The length checks use the original value and the raw Parameter; if Parameter is
                // not an integer, such as "x", the case breaks out and returns false.
                case ConditionOperator.Length:
                    {
                        int length;
                        if (int.TryParse(Parameter, out length))
                            return value.Length == length;
                    }
                    break;
                case ConditionOperator.LengthMin:
                    {
                        int length;
                        if (int.TryParse(Parameter, out length))
                            return value.Length >= length;
                    }
                    break;
                case ConditionOperator.LengthMax:
                    {
                        int length;
                        if (int.TryParse(Parameter, out length))
                            return value.Length <= length;
                    }
                    break;
                // The pattern is used as written with IgnoreCase rather than lowercased; null
                // becomes an empty pattern that matches anything, and an invalid pattern makes
                // Regex.IsMatch throw.
                case ConditionOperator.Matches:
                    return Regex.IsMatch(value, Parameter ?? "", RegexOptions.IgnoreCase);
            }
            return false;
        }
    }
}
