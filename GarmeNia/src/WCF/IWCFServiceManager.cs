/*
 * Declares how to register and unregister WCF services described by ServiceInfo.
 */
namespace GarmeNia.WCF {
    public interface IWCFServiceManager {
        void RegisterService(ServiceInfo serviceInfo);
        void UnregisterService(ServiceInfo serviceInfo);
    }
}
