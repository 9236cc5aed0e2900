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
            // Receiving starts in the constructor, so PacketReceived subscribers attached
            // afterwards can miss the first data.
            this.StartReceiving();
        }

        private void StartReceiving()
        {
            this.receiveSocketAsyncEventArgs = socketEventArgsPool.CreateReceiveSocketEventArgs(remoteEndPoint);
            if (!this.socket.ReceiveAsync(this.receiveSocketAsyncEventArgs))
            {
                this.ReceiveCompleted(this.receiveSocketAsyncEventArgs);
            }
        }
    }
}
