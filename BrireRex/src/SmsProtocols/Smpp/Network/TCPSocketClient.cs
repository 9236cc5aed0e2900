/*
 * Opens a TCP client connection to an SMPP peer and starts the first asynchronous receive on it.
 * Connect resolves the host to an endpoint, connects synchronously, then takes receive event args
 * from a pool that was given the OperationCompleted handler at construction. Connect logs and
 * returns false when the endpoint cannot be resolved or when connecting or starting the receive
 * throws.
 */
using BrireRex.Log;
using System.Net.Sockets;
using GarmeNia;
using System;
using log4net;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    class TCPSocketClient : SocketClientBase
    {
        public string RemoteAddress { get; private set; }
        public string LocalAddress { get; private set; }
        public int LocalPort { get; private set; }
        public int RemotePort { get; private set; }
        private object unusableEventArg;

        public TCPSocketClient(ILog logger)
            : base(logger) 
        {
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            
            // Create SocketEventArgsPool
            const int backlog = 10;
            this.socketEventArgsPool = new SocketEventArgsPool(new EventHandler<SocketAsyncEventArgs>(this.OperationCompleted), 8192, 100, backlog);
            unusableEventArg = new Object();
        }

        public bool Connect(string host, int port) 
        { 
            ILogEx.LogWithCode(this.logger, LogCodes.InfoTcpSocketConnecting,
                     host, port);

            this.remoteEndPoint = GarmeNia.Util.Network.IPEndPointResolver.CreateIPEndPoint(host, port);       
            if (this.remoteEndPoint == null)
            {
                ILogEx.LogWithCode(this.logger, LogCodes.InfoTCPSocketCannotConnectToSmsc, 
                           string.Format("{0}:{1}", host, port));
                return false; 
            }

            this.RemoteAddress = host;
            this.RemotePort = port;
            // Any receive args left from an earlier connection get the sentinel object as their
            // UserToken before being replaced below.
            if (this.receiveSocketAsyncEventArgs != null)
            {
                this.receiveSocketAsyncEventArgs.UserToken = unusableEventArg;
            }
           
            SocketAsyncEventArgs connectafe = new SocketAsyncEventArgs();
            connectafe.RemoteEndPoint = this.remoteEndPoint;
            connectafe.Completed += new EventHandler<SocketAsyncEventArgs>(this.OperationCompleted);

            try 
            {
                this.socket.Connect(host, port);
           
                this.receiveSocketAsyncEventArgs = this.socketEventArgsPool.CreateReceiveSocketEventArgs(this.remoteEndPoint);
                // ReceiveAsync returns false when the receive finished synchronously; then no
                // Completed event is raised, so the result must be handled here or the received
                // data would never be processed.
                if (!this.socket.ReceiveAsync(this.receiveSocketAsyncEventArgs))
                {
                    this.ReceiveCompleted(this.receiveSocketAsyncEventArgs);
                }

                ILogEx.LogWithCode(this.logger, LogCodes.InfoTCPSocketCommunicationChannelOpened,
                        this.socket.LocalEndPoint.ToString(), this.RemoteAddress, this.RemotePort);
            }
            catch (Exception e)
            {
                // Failures from the synchronous connect, the pool or the first receive all end
                // here; the message goes to the log and the caller only sees false.
                ILogEx.LogWithCode(this.logger, LogCodes.InfoTCPSocketCannotConnectToSmsc, 
                   string.Format("Error: {0}", e.Message));
                // Terminate this connection
                return false;
            }
            return true;
        }
    }
}
