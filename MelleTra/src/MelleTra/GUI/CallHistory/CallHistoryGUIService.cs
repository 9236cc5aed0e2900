/*
 * Web GUI core service whose Start creates and starts a session-notification subscriber, held in a
 * field.
 */
using System.ComponentModel.Composition;
using EltaTor;

namespace MelleTra.GUI.CallHistory
{

    [Export(typeof(IWebGUICoreService))]
    class CallHistoryGUIService : IWebGUICoreService
    {
        private SessionNotificationSubscriber sessionNotificationSubscriber;

        public void Start()
        {
            sessionNotificationSubscriber = new SessionNotificationSubscriber();
            sessionNotificationSubscriber.Start();
        }
    }
}
