using System;

namespace GarmeNia.WCF
{
    /// <summary>
    /// A WCF service registered at run time through IWCFServiceManager.
    /// </summary>
    public class ServiceInfo : IWCFContract
    {
        public ServiceInfo(Type serviceType, Type contractType, bool perCall)
        {
            WCFServiceType = serviceType;
            WCFContractType = contractType;
            PerCall = perCall;
        }

        public Type WCFServiceType { get; private set; }

        public Type WCFContractType { get; private set; }

        public bool PerCall { get; private set; }
    }
}
