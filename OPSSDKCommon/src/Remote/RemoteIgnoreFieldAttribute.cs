using System;

namespace OPSSDKCommon.Remote
{
    /// <summary>
    /// Property or field attribute.
    /// </summary> 
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public class RemoteIgnoreFieldAttribute : System.Attribute
    {
    }
}
