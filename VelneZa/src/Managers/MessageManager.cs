using System;
using Ozeki.VoIP;
using VelneZa.Client.Clients;
using Ozeki.VoIP.PBX.Services;
using GarmeNia.ServiceLocator;

namespace VelneZa.Managers
{
    /// <summary>
    /// Handles messages sent by clients
    /// </summary>
    class MessageManager
    {
        /// <summary>
        /// Extension container
        /// </summary>
        private IExtensionContainer _extensionContainer;

        /// <summary>
        /// Client provider
        /// </summary>
        private IRtmpClientContainer _rtmpClientContainer;

        /// <summary>
        /// Constructor of the message manager
        /// </summary>
        public MessageManager()
        {
            // Existing clients are wired in the loop below; clients that connect later are wired
            // by RtmpClientContainerOnRtmpClientAdded.
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            _rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            _rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;

            foreach (RTMPClient client in _rtmpClientContainer.GetRtmpClients())
            {
                client.SendMessageRequestReceived += RtmpClientOnSendMessageRequestReceived;
            }
        }

        /// <summary>
        /// Handler for the event when an rtmp client is removed from client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The removed client</param>
        private void RtmpClientContainerOnRtmpClientRemoved(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            // Must remove exactly the handler added on connect, or the removed client keeps a
            // reference to this manager.
            voIPEventArgs.Item.SendMessageRequestReceived -= RtmpClientOnSendMessageRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtmp client is added to client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The added client</param>
        private void RtmpClientContainerOnRtmpClientAdded(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.SendMessageRequestReceived += RtmpClientOnSendMessageRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtmp client requests sending a sip message
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Recipient extension and the text of the message</param>
        private void RtmpClientOnSendMessageRequestReceived(object sender, VoIPEventArgs<Tuple<string, string>> voIPEventArgs)
        {
            try
            {
                // Item1 is the recipient extension id and Item2 the message text.
                string recipient = voIPEventArgs.Item.Item1;
                string text = voIPEventArgs.Item.Item2;

                var client = sender as RTMPClient;
                // Requests from senders that are not RTMP clients are dropped.
                if (client == null)
                {
                    return;
                }

                var extension = _extensionContainer.GetExtension(recipient);
                // An unknown recipient drops the message without telling the sender. Any exception
                // is swallowed the same way.
                if (extension == null)
                {
                    return;
                }

                // The requesting client is passed as the message's sender, and the message is
                // delivered straight to the recipient extension.
                extension.OnMessageReceived(new Message(client, recipient, text));
            }
            catch
            {
                
            } 
        }
    }
}
