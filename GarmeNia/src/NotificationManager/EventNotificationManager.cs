using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using log4net;

namespace GarmeNia.NotificationManager
{
    /// <summary>
    /// Raises events on a pool thread, one notification after the other in the order sent, so a
    /// slow or failing handler does not hold up the sender; a handler's exception is logged.
    /// </summary>
    [Export(typeof(IEventNotificationManager))]
    public class EventNotificationManager : IEventNotificationManager
    {
        private static readonly ILog logger = LogManager.GetLogger("EventNotificationManager");

        private readonly object sync = new object();
        private Task last = Task.FromResult(0);

        private Task Send(Delegate eventHandler, object sender, EventArgs args)
        {
            if (eventHandler == null)
                return Task.FromResult(0);
            lock (sync)
            {
                return last = last.ContinueWith(previous =>
                {
                    foreach (var handler in eventHandler.GetInvocationList())
                    {
                        try
                        {
                            handler.DynamicInvoke(sender, args);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Event handler failed: " + (ex.InnerException ?? ex).Message, ex.InnerException ?? ex);
                        }
                    }
                });
            }
        }

        public void SendNotification<T>(EventHandler eventHandler, object sender, T args) where T : EventArgs
        {
            Send(eventHandler, sender, args);
        }

        public void SendNotification<T>(EventHandler<T> eventHandler, object sender, T args) where T : EventArgs
        {
            Send(eventHandler, sender, args);
        }

        public void WaitSendNotification<T>(EventHandler eventHandler, object sender, T args, int timeout) where T : EventArgs
        {
            Send(eventHandler, sender, args).Wait(timeout);
        }

        public void WaitSendNotification<T>(EventHandler<T> eventHandler, object sender, T args, int timeout) where T : EventArgs
        {
            Send(eventHandler, sender, args).Wait(timeout);
        }
    }
}
