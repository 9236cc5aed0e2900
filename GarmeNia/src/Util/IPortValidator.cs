/*
 * Checks whether a TCP or UDP port is free on an address.
 */
namespace GarmeNia.Util
{
    public interface IPortValidator
    {
        bool TCPPortIsAvailable(string address, int port);

        bool UDPPortIsAbailable(string address, int port);
    }
}
