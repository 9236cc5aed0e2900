/*
 * Declares a packet logger that takes filter registrations and raises an event with a string when
 * capture completes.
 */
using System;


namespace GarmeNia.Util.PacketLog {
    public interface IPacketLogger {
        void RegisterPacketFilterClass(IPacketFilterClass filterClass);
        event EventHandler<GenericEventArgs<string>> CaptureCompleted;
    }
}
