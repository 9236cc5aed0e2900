/*
 * Declares a packet filter that tests each packet, gives a file name for it through an out
 * parameter, and raises an event when filtering stops.
 */
using System;


namespace GarmeNia.Util.PacketLog {

    public interface IPacketFilterClass {
        bool Filtering { get; set; }
        bool PassedByFilter(PacketFilterInfo info, out string fileName);
        bool MasterSessionEnded(string masterSessionId);
        event EventHandler<PacketFilterResult> FilterStopped;
    }
}
