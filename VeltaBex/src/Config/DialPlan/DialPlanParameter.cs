using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.DialPlan
{
    /// <summary>
    /// Represents a parameter usable in a dial plan rule. A key-value pair.
    /// </summary>
    [DataContract]
    [ConfigClass]
    [Serializable]
    public class DialPlanParameter
    {
        /// <summary>
        /// Setters are private, so values are set only through the constructor or by
        /// deserialization.
        /// </summary>
        [DataMember]
        public string Key { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DialPlanParameter() { }

        /// <summary>
        /// Initializes a new instance of <see cref="DialPlanParameter"/>.
        /// </summary>
        /// <param name="key">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        public DialPlanParameter(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// Provides extensions for <see cref="DialPlanParameter"/>.
    /// </summary>
    public static class DialPlanParameterEx
    {
        /// <summary>
        /// Determines wether the collection contains an element with the specified key.
        /// </summary>
        /// <param name="parameters">The collection to search in.</param>
        /// <param name="key">The key to check for.</param>
        /// <returns>True if the collection contains a parameter with this key, false otherwise.</returns>
        public static bool Contains(this IEnumerable<DialPlanParameter> parameters, string key)
        {
            // Key comparison is ordinal and case-sensitive, so "voicemailext" does not match
            // VoiceMailExt. A null key matches only parameters whose Key is null.
            return (parameters.Any((param) => (param.Key == key)));
        }

        /// <summary>
        /// Gets the value of the element with the specified key.
        /// </summary>
        /// <param name="parameters">The collection to search in.</param>
        /// <param name="key">The key of the element to get.</param>
        /// <returns>
        /// The value of the element with the specified key.
        /// If the collection doesn't contain an element with the specified key, null is returned.
        /// </returns>
        public static string GetParameter(this IEnumerable<DialPlanParameter> parameters, string key)
        {
            // The first match wins when keys are duplicated. Null is returned both for a missing
            // key and for a parameter whose value is null, so use Contains to tell the two apart.
            DialPlanParameter param = parameters.FirstOrDefault((p) => ( p.Key == key ));
            return (param != null) ? param.Value : null;
        }
    }

    /// <summary>
    /// Defines constants for commonly used PBX default dial plan keys.
    /// </summary>
    public class DialPlanParameters
    {
        /// <summary>
        /// The dial plan's voicemail extension.
        /// </summary>
        public const string VoiceMailExt = "VoiceMailExt";
        /// <summary>
        /// The dial plan's voicemail behaviour.
        /// </summary>
        public const string VoiceMailBehaviour = "VoiceMailBehaviour";
    }
}
