using System;

namespace OPSSDKCommon.Remote
{
    /// <summary>
    /// A remote class that names, per field, the type a received field value is read as (for
    /// fields declared with a base or interface type).
    /// </summary>
    public interface IRemoteTypeResolver
    {
        Type GetType(string fieldName);
    }
}
