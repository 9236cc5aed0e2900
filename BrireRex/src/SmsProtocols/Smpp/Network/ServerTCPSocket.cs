using System.Net.Sockets;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal class ServerTCPSocket : SocketClientBase
    {
        public ServerTCPSocket(Socket socket, log4net.ILog logger)
            : base(logger)
        {
            this.socket = socket;
            // The constructor arguments are passed to the pool as given, with 8192 presumably a
            // buffer size.
            this.socketEventArgsPool = new SocketEventArgsPool(this.OperationCompleted, 8192, 100, 10);
            remoteEndPoint = (System.Net.IPEndPoint)socket.RemoteEndPoint;
        }

        /// <summary>
        /// Called once the PacketReceived and ConnectionClosedbyRemote subscribers are attached,
        /// so the first data or a close is not raised to no one.
        /// </summary>
        public void StartReceiving()
        {
            this.receiveSocketAsyncEventArgs = socketEventArgsPool.CreateReceiveSocketEventArgs(remoteEndPoint);
            if (!this.socket.ReceiveAsync(this.receiveSocketAsyncEventArgs))
            {
                this.ReceiveCompleted(this.receiveSocketAsyncEventArgs);
            }
        }
    }
}
