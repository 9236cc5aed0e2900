using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo.Subscription
{
    /// <summary>
    /// Wrapper that stays valid across engine restarts: notifiers registered before an engine
    /// exists are kept and handed to each engine notifier service it is pointed at.
    /// </summary>
    [Export(typeof(NotifierService))]
    internal class NotifierService : INotifierService
    {
        private readonly List<INotifier> notifiers = new List<INotifier>();
        private INotifierService notifierService;

        public void SetCurrentNotifierService(INotifierService notifierService)
        {
            lock (notifiers)
            {
                this.notifierService = notifierService;
                if (notifierService == null)
                    return;

                foreach (INotifier notifier in notifiers)
                    notifierService.RegisterNotifier(notifier);
            }
        }

        public void RegisterNotifier(INotifier notifier)
        {
            lock (notifiers)
            {
                notifiers.Add(notifier);
                if (notifierService != null)
                    notifierService.RegisterNotifier(notifier);
            }
        }

        public void SendNotification(string account, string eventPackage, string contentType, string content)
        {
            INotifierService current;
            lock (notifiers)
                current = notifierService;
            if (current != null)
                current.SendNotification(account, eventPackage, contentType, content);
        }
    }
}
