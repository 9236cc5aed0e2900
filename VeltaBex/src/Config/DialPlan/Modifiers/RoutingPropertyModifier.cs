/*
 * Describes one rewrite of a routing property value, an operation plus a numeric, text or regex
 * parameter, which Modify applies to produce the new string. GetDisplayFormat renders the same
 * settings as a compact label.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using GarmeNia.Settings.Attributes;


namespace VeltaBex.Config.DialPlan.Modifiers
{
    [DataContract()]
    [Serializable()]
    [ConfigClass(AllField = true)]
    public class RoutingPropertyModifier
    {
        [DataMember()]
        public string Property { get; set; }
        [DataMember()]
        public RoutingPropertyModifierOperation Operation { get; set; }
        [DataMember()]
        public string Parameter { get; set; }
        [DataMember()]
        public string OptionalParameter { get; set; }

        public RoutingPropertyModifier()
        {
            
        }

        public RoutingPropertyModifier(string property, RoutingPropertyModifierOperation op, string parameter, string optionalParameter = null)
        {
            Property = property;
            Operation = op;
            Parameter = parameter;
            OptionalParameter = optionalParameter;
        }

        public string Modify(string value)
        {
            int no;
            // A non-numeric or empty Parameter leaves no at 0, so the two remove operations then
            // return the value unchanged; no is used only by them.
            int.TryParse(Parameter, out no);

            switch (Operation)
            {
                case RoutingPropertyModifierOperation.AddDigitsEnd:
                    return string.Format("{0}{1}", value, Parameter);
                case RoutingPropertyModifierOperation.AddDigitsFront:
                    return string.Format("{0}{1}", Parameter, value);
                case RoutingPropertyModifierOperation.Replace:
                    return Parameter;
                case RoutingPropertyModifierOperation.RemoveDigitsFront:

                    // Drops the first no characters: value "0036123" with Parameter "2" gives
                    // "36123". A count outside 0 to the value's length throws
                    // ArgumentOutOfRangeException.
                    string removedFrontDigit = value.Substring(no, value.Length-no);
                    return removedFrontDigit;

                case RoutingPropertyModifierOperation.RemoveDigitsEnd:
                    // Keeps all but the last no characters: "12345" with Parameter "2" gives
                    // "123".
                    string removedEndDigit = value.Substring(0, (value.Length) -no);
                    return removedEndDigit;
                case RoutingPropertyModifierOperation.Regex:

                    // Parameter is the pattern and OptionalParameter the replacement; a null or
                    // empty replacement returns the value as it is, so matches are not removed.
                    if (string.IsNullOrEmpty(OptionalParameter))
                    {
                        return value;
                    }

                    // Example: Parameter "^00" with OptionalParameter "+" turns "0036" into "+36".
                    return Regex.Replace(value, Parameter, OptionalParameter);

                default:
                    return value;
            }
        }


        internal string GetDisplayFormat()
        {
            if (string.IsNullOrEmpty(OptionalParameter))
            {
                // Operation prints by its name, so Property "DialedNum", AddDigitsFront and
                // Parameter "9" give "DialedNumAddDigitsFront(9)"; the second form adds the
                // optional parameter after a comma.
                return string.Format("{0}{1}({2})", Property, Operation, Parameter);
            }

            return string.Format("{0}{1}({2},{3})", Property, Operation, Parameter, OptionalParameter);
        }

       
    }
}
