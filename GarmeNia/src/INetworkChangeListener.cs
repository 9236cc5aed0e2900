/*
 * Receives callbacks when a network address is added, removed or replaced by another.
 */
namespace GarmeNia
{
    public interface INetworkChangeListener
    {
        void AddressAdded(string address);

        void AddressRemoved(string address);

        void AddressChanged(string fromAddress, string toAddress);
    }
}
