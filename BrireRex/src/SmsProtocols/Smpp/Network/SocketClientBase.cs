/*
 * Wraps an asynchronous socket connection: received bytes are raised as PacketReceived chunks,
 * outgoing bytes go out through pooled SocketAsyncEventArgs, and a dropped connection raises
 * ConnectionClosedbyRemote. Completions from the pool arrive at OperationCompleted, which routes
 * them by operation type to the connect, send or receive handler. The closed flag is shared by all
 * of these: once Close sets it, receives are no longer posted again and sends are ignored. socket,
 * remoteEndPoint and the pool are not set here; a derived class such as ServerTCPSocket assigns
 * them.
 */
using System;
using System.Net.Sockets;
using System.Net;
using GarmeNia;
using BrireRex.Log;
using GarmeNia.Util;
using System.Threading;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal class SocketClientBase
    {
        protected Socket socket;

        protected IPEndPoint remoteEndPoint;

        protected SocketAsyncEventArgs receiveSocketAsyncEventArgs;

        protected SocketEventArgsPool socketEventArgsPool;

        public event EventHandler ConnectionClosedbyRemote;
        public event EventHandler<GenericEventArgs<byte[]>> PacketReceived;

        protected log4net.ILog logger;

        /// <summary>
        /// 0 while open and 1 after Close; it changes only through Interlocked.Exchange in Close,
        /// so the shutdown runs once.
        /// </summary>
        protected int closed;

        public SocketClientBase(log4net.ILog logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Passed to the pool as the completion callback; Disconnect completions and any other
        /// operation type are ignored.
        /// </summary>
        protected void OperationCompleted(object sender, SocketAsyncEventArgs e)
        {
            switch (e.LastOperation)
            {
                case SocketAsyncOperation.SendTo:
                    this.SendCompleted(e);
                    break;
                case SocketAsyncOperation.Receive:
                    this.ReceiveCompleted(e);
                    break;
                case SocketAsyncOperation.Connect:
                    this.ConnectCompeted(e);
                    break;
                case SocketAsyncOperation.Disconnect:
                    break;
            }
        }

        private void ConnectCompeted(SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success 
                || e.SocketError == SocketError.IsConnected)
            {
                // A new receive args is taken for the connected endpoint; when ReceiveAsync
                // returns false the receive finished synchronously, no completion event will fire,
                // and the result has to be handled directly.
                this.receiveSocketAsyncEventArgs
                    = this.socketEventArgsPool.CreateReceiveSocketEventArgs(this.remoteEndPoint);
                if (!this.socket.ReceiveAsync(this.receiveSocketAsyncEventArgs))
                {
                    this.ReceiveCompleted(this.receiveSocketAsyncEventArgs);
                }
            }
            try
            {
                // The connect args are disposed whether or not the connect succeeded, because they
                // are not used again.
                e.Dispose();
            }
            catch
            {

            }
        }

        private void SendCompleted(SocketAsyncEventArgs e)
        {
            if (e.LastOperation != SocketAsyncOperation.SendTo)
            {
                return;
            }
            this.socketEventArgsPool.RemoveSendSocketEventArgs(e);
        }

        protected void ReceiveCompleted(SocketAsyncEventArgs e)
        {
            if (e.LastOperation != SocketAsyncOperation.Receive)
            {
                return;
            }

            if (this.closed == 1)
            {
                return;
            }

            // An args carrying a user token is handed back to the pool instead of being read.
            if (e.UserToken != null)
            {
                this.socketEventArgsPool.RemoveReceiveSocketEventArgs(e);
                return;
            }

            byte[] buffer = null;
            IPEndPoint clientEndPoint = null;

            if (e.BytesTransferred > 0 && e.SocketError == SocketError.Success)
            {
                // The data is copied out because the args' buffer is reused by the next
                // ReceiveAsync on the same args.
                buffer = new byte[e.BytesTransferred];
                Buffer.BlockCopy(e.Buffer, e.Offset, buffer, 0, e.BytesTransferred);
                clientEndPoint = (IPEndPoint)e.RemoteEndPoint;

                // The packet is raised before the next receive is posted, so chunks reach the
                // handler in the order they arrived.
                if (buffer != null && clientEndPoint != null)
                {
                    this.OnPacketReceived(buffer);
                }

                // Close may have run inside the packet handler; in that case no further receive is
                // posted on the closed socket.
                if (this.closed == 1)
                {
                    return;
                }

                if (!this.socket.ReceiveAsync(e))
                {
                    this.ReceiveCompleted(e);
                }
            }
            else
            {
                // Zero bytes means the remote side shut down the connection; any socket error is
                // handled the same way.
                this.Close();
                logger.LogWithCode(LogCodes.InfoTcpSocketClosedbyRemote);
                this.OnConnectionClosedbyRemote();
            }
        }


        public void Send(byte[] data)
        {
            if (this.closed == 1)
            {
                return;
            }
            // remoteEndPoint is null when no connection was set up; the data is dropped and a log
            // entry is written.
            if (this.remoteEndPoint == null)
            {
                logger.LogWithCode(LogCodes.InfoCommonCannotSendDataOnTransport);
                return;
            }

            SocketAsyncEventArgs sendSocketAsyncEventArgs = this.socketEventArgsPool.CreateSendSocketEventArgs(data, remoteEndPoint);
            try
            {
                if (!this.socket.SendToAsync(sendSocketAsyncEventArgs))
                {
                    SendCompleted(sendSocketAsyncEventArgs);
                }
            }
            catch (Exception exc)
            {
                // A send failure closes the connection and is reported through the same
                // ConnectionClosedbyRemote event as a remote shutdown.
                this.Close();
                this.OnConnectionClosedbyRemote();
                logger.LogWithCode(LogCodes.ErrorTcpSocketSendError, exc.Message);
            }
        }
        public void Close()
        {
            // The first caller swaps 0 for 1 and goes on; later or concurrent callers see 1 and
            // return, so the pool and the socket are disposed once.
            if (Interlocked.Exchange(ref this.closed, 1) != 0)
            {
                return;
            }
            try
            {
                this.socketEventArgsPool.Dispose();
                this.socket.Close();
            }
            catch { }
        }

        protected void OnPacketReceived(byte[] buffer)
        {
            EventHandler<GenericEventArgs<byte[]>> handler = this.PacketReceived;
            if (handler != null)
            {
                GenericEventArgs<byte[]> e = new GenericEventArgs<byte[]>(buffer);
                handler(this, e);
            }
        }

        protected void OnConnectionClosedbyRemote()
        {
            EventHandler handler = this.ConnectionClosedbyRemote;
            if(handler != null)
                handler(this, new EventArgs());
        }
    }
}
