/*
 * Asynchronous IPv4 TCP listener. Start binds the socket and begins accepting connections. Each
 * accepted socket is raised through ClientConnected as a TCPClient, and the accept callback
 * re-arms itself after every connection. A non-null listener field marks the server as running,
 * and Stop closes the socket and clears that field.
 */
using System;
using System.Net;
using System.Net.Sockets;
using OPSSDKPlugin.OPS.TCP;

namespace OPSSDKPlugin.OPS
{
    class TcpServer
    {
        #region Fields
        private IPAddress ipAddress;
        private int port;

        private Socket listener;
        #endregion

        #region Events
        public event EventHandler<TCPClient> ClientConnected;
        #endregion

        #region Constructors

        public TcpServer(IPAddress ipAddress, int port)
        {
            this.ipAddress = ipAddress;
            this.port = port;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false if the server is already running, or if creating, binding or listening on
        /// the socket throws, with the error text written to the console.
        /// </summary>
        public bool Start()
        {
            if (listener != null)
            {
                return false;
            }

            try
            {
                listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listener.Bind(new IPEndPoint(ipAddress, port));
                // Up to 50 connections can wait in the queue before they are accepted.
                listener.Listen(50);
                listener.BeginAccept(AcceptCallback, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This runs once for each completed accept. A null listener means Stop has already run, so
        /// nothing is accepted or re-armed.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            if (listener == null)
            {
                return;
            }
            try
            {
                Socket clientSocket = listener.EndAccept(ar);
                OnClientConnected(clientSocket);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // Accepting is re-armed even when handling the last connection threw, so one bad
            // client does not end the accept loop. After Stop this call fails, and the failure is
            // swallowed.
            try
            {
                listener.BeginAccept(AcceptCallback, null);
            }
            catch (Exception)
            {
                // listener has been closed
            }
        }

        private void OnClientConnected(Socket socket)
        {
            // A TCPClient is created only when a handler is subscribed.
            if (ClientConnected != null)
            {
                ClientConnected(this, new TCPClient(socket));
            }
        }

        internal void Stop()
        {
            if (listener == null)
            {
                return;
            }

            try
            {
                listener.Close();
            }
            catch (Exception)
            { } // ignore error if any exists
            listener = null;
        }
        #endregion
    }
}
