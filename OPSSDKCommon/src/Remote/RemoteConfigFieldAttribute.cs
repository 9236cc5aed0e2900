using System;

namespace OPSSDKCommon.Remote
{
    /// <summary>
    /// Property attribute.
    /// i.e.  [RemoteConfigField(IsAttribute=true)] public string ID {get; set;} 
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public class RemoteConfigFieldAttribute : System.Attribute
    {
        /// <summary>
        /// Is attribute.
        /// </summary>
        public bool IsAttribute
        {
            // Only valid for simple-typed values; a complex value with this set throws
            // SerializationException.
            set;
            get;
        }

        /// <summary>
        /// The name of property.
        /// </summary>
        public string Name
        {
            // Null keeps the property name as the element or attribute name.
            set;
            get;
        }
    }
}
