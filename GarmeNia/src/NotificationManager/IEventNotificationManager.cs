/*
 * Raises events on behalf of callers through either a plain or a generic EventHandler. The Wait
 * variants also take an integer timeout.
 */
using System;

namespace GarmeNia.NotificationManager
{
    public interface IEventNotificationManager{

        void SendNotification<T>(System.EventHandler eventHandler, object sender, T args) where T : EventArgs;

        void SendNotification<T>(System.EventHandler<T> eventHandler, object sender, T args) where T : EventArgs;

        void WaitSendNotification<T>(System.EventHandler eventHandler, object sender, T args, int timeout) where T : EventArgs;

        void WaitSendNotification<T>(System.EventHandler<T> eventHandler, object sender, T args, int timeout) where T : EventArgs;
    }
}
