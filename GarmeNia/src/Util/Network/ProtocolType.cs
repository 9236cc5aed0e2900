/*
 * Enumerates the two transport protocols, TCP and UDP.
 */
namespace GarmeNia.Util.Network {
    public enum ProtocolType {
        TCP,
        UDP
    }
}
