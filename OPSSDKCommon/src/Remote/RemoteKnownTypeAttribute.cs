/*
 * Repeatable class attribute naming one related type per use; the constructor's argument is
 * exposed through KnowType.
 */
using System;

namespace OPSSDKCommon.Remote
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RemoteKnownTypeAttribute : Attribute
    {
        public RemoteKnownTypeAttribute(Type knownType)
        {
            this.KnowType = knownType;
        }

        public Type KnowType
        {
            get;
            private set;
        }
    }
}
