/*
 * Receives calls and messages for one API extension and starts a handler for each one, passing
 * along the extension's HttpNotifier. Each handler stays in a list from the time it starts until
 * its Completed event removes it.
 */
using System;
using System.Collections.Generic;
using DradaRia.Config;
using DradaRia.IncomingHandlers;
using VeltaBex.ApiExtension;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;


namespace DradaRia
{
    class HttpExtensionClient : IApiExtensionClient
    {
        private readonly IApiExtension _extension;
        private readonly HttpNotifier _notifier;
        private List<IncomingCallHandler> _callHandlers;
        private List<IncomingMessageHandler> _messageHandlers;

        public HttpExtensionClient(IApiExtension extension, HttpNotifier notifier)
        {
            _extension = extension;
            _notifier = notifier;
            _callHandlers = new List<IncomingCallHandler>();
            _messageHandlers = new List<IncomingMessageHandler>();
        }

        /// <summary>
        /// Completed is subscribed before Start because Start can raise it synchronously, as it
        /// does for an email message. The handler must still be removed from the list in that case.
        /// </summary>
        public void OnMessageReceived(Ozeki.VoIP.Message message)
        {
            IncomingMessageHandler msgHandler = new IncomingMessageHandler(message, _notifier);
            _messageHandlers.Add(msgHandler);
            msgHandler.Completed += MessageHandlerCompleted;            
            msgHandler.Start();
        }

        private void CallHandlerCompleted(object sender, EventArgs e)
        {
            _callHandlers.Remove((IncomingCallHandler) sender);
        }

        private void MessageHandlerCompleted(object sender, EventArgs e)
        {
            _messageHandlers.Remove((IncomingMessageHandler)sender);
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Same order as for messages: add to the list, subscribe to Completed, then call Start,
        /// which attaches to the call's state changes.
        /// </summary>
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            IncomingCallHandler callHandler = new IncomingCallHandler(call, _notifier);
            _callHandlers.Add(callHandler);

            callHandler.Completed += CallHandlerCompleted;
            callHandler.Start();
        }
    }
}
