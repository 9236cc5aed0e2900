/*
 * Listens for TCP connections on an IPv4 port and passes each accepted socket to subscribers of
 * UnknownClientTryingToConnect. Start binds the socket and posts the first accept. EndAccept
 * raises the event and posts the next accept, so accepting runs as a chain of callbacks until Stop
 * closes the socket.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using BrireRex.Log;
using GarmeNia;
using GarmeNia.Util;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal class SeverClientListener
    {
        private Socket listenerSocket;

        private log4net.ILog logger;

        public SeverClientListener()
        {
            logger = log4net.LogManager.GetLogger("SmppServerService");
        }

        /// <summary>
        /// Raised on the accept callback thread with the newly accepted socket; this class keeps no
        /// reference to that socket.
        /// </summary>
        public event EventHandler<GenericEventArgs<Socket>> UnknownClientTryingToConnect;

        public void Start(int port)
        {
            try
            {
                listenerSocket = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);
                listenerSocket.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, port));
                listenerSocket.Listen(-1);
                this.listenerSocket.BeginAccept(this.EndAccept, null);
            }
            catch (Exception)
            {
                // A failure in creating, binding or listening ends up here and is logged under the
                // port-busy code with the port number; no exception reaches the caller.
                logger.LogWithCode(LogCodesServer.ErrorSmppServerPortBusy, port);
            }
        }

        public void Stop()
        {
            try
            {
                // Closing makes the pending accept complete, and its EndAccept then throws
                // ObjectDisposedException, which ends the accept chain.
                listenerSocket.Close();
                listenerSocket.Dispose();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Accepting is re-armed after the handler returns, even if accepting or the handler throws.
        /// Once the socket is closed, accepting stops silently.
        /// </summary>
        private void EndAccept(IAsyncResult ar)
        {
            try
            {
                this.OnClientTryToConnect(listenerSocket.EndAccept(ar));
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (Exception)
            { }

            try
            {
                this.listenerSocket.BeginAccept(this.EndAccept, null);
            }
            catch (Exception)
            { }
        }

        private void OnClientTryToConnect(Socket socket)
        {
            EventHandler<GenericEventArgs<Socket>> handler = this.UnknownClientTryingToConnect;
            if (handler != null)
            {
                handler(this, new GenericEventArgs<Socket>(socket));
            }
        }
    }
}
