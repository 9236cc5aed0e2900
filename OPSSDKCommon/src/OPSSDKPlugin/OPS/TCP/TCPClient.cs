/*
 * Wraps one TCP socket, either passed in or created as IPv4, and turns its reads into DataReceived
 * events and its closure into Disconnected. Receiving is a loop of asynchronous reads into one
 * shared buffer, and the receiveStarted flag keeps at most one read pending. Sends are
 * asynchronous and also start the receive loop. Receive or send errors and zero-byte transfers go
 * through CleanUp, which closes the socket and raises Disconnected only on its first call.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OPSSDKCommon;
using OPSSDKCommon.TCP;

namespace OPSSDKPlugin.OPS.TCP
{
    public class TCPClient : EventArgs
    {
        /// <summary>
        /// Sets both kernel buffers and the receive buffer, so one DataReceived event carries at
        /// most 100000 bytes and not necessarily one whole message.
        /// </summary>
        public const int BufferSize = 100000;

        Socket socket;
        byte[] buffer;
        string host;
        int port;

        public TCPClient(Socket socket = null)
        {
            if (socket == null)
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }

            this.socket = socket;
            this.socket.NoDelay = true;

            socket.ReceiveBufferSize = BufferSize;
            socket.SendBufferSize = BufferSize;

            buffer = new byte[BufferSize];

            // Read once here; a socket that connects later leaves this value unchanged.
            this.RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;

        }

        public event EventHandler<GenericEventArgs<byte[]>> DataReceived;

        public event EventHandler Disconnected;

        #region Connect


        public IPEndPoint RemoteEndPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses the host and port stored by Connect(host, port). Failures raise Disconnected
        /// directly without closing the socket, and success starts receiving.
        /// </summary>
        public void Connect()
        {
            try
            {
                if (socket.Connected)
                    return;
                socket.Connect(host, port);
                if (!socket.Connected)
                {
                    OnClientDisconnected();
                    return;
                }
                StartReceive();
            }
            catch (Exception ex)
            {
                OnClientDisconnected();
            }

        }

        void ReceiveCallback(IAsyncResult ar)
        {
            byte[] result = null;
            try
            {
                // Zero bytes read means the peer closed the stream.
                int length = socket.EndReceive(ar);
                if (length == 0)
                {
                    CleanUp();
                    return;
                }
                // The bytes are copied out because the shared buffer is refilled by the next read.
                result = new byte[length];
                Buffer.BlockCopy(buffer, 0, result, 0, length);
                // Cleared before the event so that a Send from a handler can start the next read;
                // the StartReceive below then finds the flag set and returns.
                Interlocked.Exchange(ref receiveStarted, 0);
                OnDataReceived(result);
            }
            catch (Exception ex)
            {
                CleanUp();
                return;
            }

            StartReceive();
        }

        /// <summary>
        /// Set to 1 while a read is pending; it is swapped atomically so that concurrent callers
        /// start only one read.
        /// </summary>
        int receiveStarted;

        public void StartReceive()
        {
            try
            {
                if (Interlocked.Exchange(ref receiveStarted, 1) != 0)
                    return;

                if (!SocketConnected())
                {
                    CleanUp();
                    return;
                }
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveCallback, null);
            }
            catch (Exception e)
            {
                CleanUp();
            }


        }

        /// <summary>
        /// Connects synchronously and lets exceptions escape, without starting to receive. Call
        /// StartReceive or Send next, since Connect() returns early once the socket is connected.
        /// </summary>
        public void Connect(string host, int port)
        {
            this.host = host;
            this.port = port;
            if (socket.Connected)
                return;
            socket.Connect(host, port);
        }

        void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                socket.EndConnect(ar);
                if (!socket.Connected)
                {
                    OnClientDisconnected();
                    return;
                }

            }
            catch (Exception ex)
            {
                OnClientDisconnected();
            }


        }

        void OnDataReceived(byte[] result)
        {
            try
            {
                if (result == null)
                    return;

                // The local copy keeps an unsubscribe between the check and the call from nulling
                // the handler; handler exceptions are swallowed so the read loop continues.
                var callback = DataReceived;
                if (callback != null)
                    callback(this, new GenericEventArgs<byte[]>(result));

            }
            catch (Exception ex)
            {
            }

        }
        #endregion

        #region Send

        public void Send(byte[] data)
        {
            try
            {
                // A null data array throws inside the try and closes the connection.
                StartReceive();
                socket.BeginSend(data, 0, data.Length, SocketFlags.None, SendCallback, null);
            }
            catch (Exception ex)
            {
                CleanUp();
            }
        }

        void SendCallback(IAsyncResult ar)
        {
            try
            {
                int bytesSent = socket.EndSend(ar);
                // Zero bytes sent counts as a closed connection.
                if (bytesSent == 0)
                {
                    CleanUp();
                    return;
                }

            }
            catch (Exception ex)
            {
                CleanUp();
            }
        }
        #endregion

        int cleanedUp;

        void CleanUp()
        {
            // Only the first call continues, so receive and send failures happening together raise
            // Disconnected once.
            if (Interlocked.Exchange(ref cleanedUp, 1) != 0)
                return;

            try
            {
                socket.Close();
            }
            catch
            {

            }


            OnClientDisconnected();

        }

        void OnClientDisconnected()
        {
            try
            {
                var callback = Disconnected;
                if (callback != null)
                    callback(this, EventArgs.Empty);
            }
            catch
            {

            }
        }

        public void Close()
        {
            CleanUp();
        }


        /// <summary>
        /// Poll waits up to 1 ms, and a readable socket with nothing available means closed. Peer
        /// closed: true and 0, so false; data waiting: true and more than 0, so true; idle: false,
        /// so true.
        /// </summary>
        private bool SocketConnected()
        {
            try
            {
                bool readableOrClosed = socket.Poll(1000, SelectMode.SelectRead);
                bool noDataAvailable = (socket.Available == 0);
                if (readableOrClosed && noDataAvailable)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }
    }
}
