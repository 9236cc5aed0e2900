using System;

namespace OPSSDKCommon.Remote
{
   /// <summary>
    ///  Class attribute.
    ///  i.e.  [RemoteClass(Name="Customer")] public class Customer
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RemoteClassAttribute : System.Attribute
    {
        /// <summary>
        /// Default construcotr.
        /// </summary>
        public RemoteClassAttribute()
        {
            // Applying [RemoteClass] alone therefore serialises every property not marked
            // RemoteIgnoreField.
            this.AllField = true;
        }
        /// <summary>
        /// Get or set name.
        /// </summary>
        public string Name
        {
            // Null makes the element use the friendly type name instead.
            set;
            get;
        }

        /// <summary>
        /// Get or set all field, if ture then all properties will be serialize
        /// </summary>
        public bool AllField
        {
            set;
            get;
        }

    }
}
