/*
 * Recycles SocketAsyncEventArgs objects for sends and receives. Idle objects wait in two
 * concurrent queues, and handed-out objects are tracked in a set. The Create methods take a queued
 * object or build one wired to the shared callback, then mark it in use. The Remove methods unmark
 * it and either requeue or dispose it. Dispose releases all three collections once.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    class SocketEventArgsPool : IDisposable
    {
        /// <summary>
        /// Idle send objects; their buffer is replaced on each reuse.
        /// </summary>
        private ConcurrentQueue<SocketAsyncEventArgs> sendSocketEventArgsPool;
        /// <summary>
        /// Idle receive objects, each keeping the buffer allocated when it was created.
        /// </summary>
        private ConcurrentQueue<SocketAsyncEventArgs> receiveSocketEventArgsPool;
        /// <summary>
        /// Handed-out objects, kept so Dispose can reach ones that were never returned.
        /// </summary>
        private ConcurrentHashSet<SocketAsyncEventArgs> usedSocketEventArgs;
        // buffersize是socket收发缓冲的大小
        private int bufferSize;
        //socketargs池的最大量
        private int maxSendSocketEventArgs;
        private int maxReceiveSocketEventArgs;
        //传入socketargs的处理函数
        private EventHandler<SocketAsyncEventArgs> callback;
        /// <summary>
        /// Swapped atomically from 0 to 1, so repeated or concurrent Dispose calls release objects
        /// only once.
        /// </summary>
        private int disposed;

        /// <summary>
        /// The callback is attached to Completed only when an object is first created, so reused
        /// objects keep it. The default bufferSize is 8192 bytes.
        /// </summary>
        public SocketEventArgsPool(EventHandler<SocketAsyncEventArgs> callback, int bufferSize = 1024 * 8 * 1,
            int maxSendSocketEventArgs = 100, int maxReceiveSocketEventArgs = 100)
        {
            this.bufferSize = bufferSize; this.maxSendSocketEventArgs = maxSendSocketEventArgs;
            this.maxReceiveSocketEventArgs = maxReceiveSocketEventArgs;
            this.callback = callback;
            this.sendSocketEventArgsPool = new ConcurrentQueue<SocketAsyncEventArgs>();
            this.receiveSocketEventArgsPool = new ConcurrentQueue<SocketAsyncEventArgs>();
            this.usedSocketEventArgs = new ConcurrentHashSet<SocketAsyncEventArgs>();
        }

        ~SocketEventArgsPool()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Exchange returns the old value, so only the first caller sees 0 and continues.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }
            foreach (var item in sendSocketEventArgsPool)
            {
                try
                {
                    // Per-item failures are swallowed so one bad object does not stop the rest
                    // from being released.
                    item.Dispose();
                }
                catch { }
            }
            foreach (var item in receiveSocketEventArgsPool)
            {
                try
                {
                    item.Dispose();
                }
                catch { }
            }
            foreach (var item in usedSocketEventArgs)
            {
                try
                {
                    item.Dispose();
                }
                catch { }
            }
        }

        /// <param name="data">数据缓冲</param>
        /// <param name="endpoint">远端地址</param>
        public SocketAsyncEventArgs CreateSendSocketEventArgs(byte[] data, IPEndPoint endpoint)
        {
            SocketAsyncEventArgs item;
            if (!this.sendSocketEventArgsPool.TryDequeue(out item))
            {
                item = new SocketAsyncEventArgs();
                item.Completed += this.callback;
            }
            // The caller's array becomes the buffer, and all of it is sent, starting at offset 0.
            item.SetBuffer(data, 0, data.Length);
            item.RemoteEndPoint = endpoint;
            this.usedSocketEventArgs.TryAdd(item);
            return item;
        }

        /// <param name="endPoint">远端地址</param>
        public SocketAsyncEventArgs CreateReceiveSocketEventArgs(IPEndPoint endPoint)
        {
            SocketAsyncEventArgs item;
            if (!this.receiveSocketEventArgsPool.TryDequeue(out item))
            {
                item = new SocketAsyncEventArgs();
                // The buffer is set only here, so a reused receive object keeps its existing
                // buffer and size.
                item.SetBuffer(new byte[this.bufferSize], 0, this.bufferSize);
                item.Completed += this.callback;
            }
            item.RemoteEndPoint = endPoint;
            this.usedSocketEventArgs.TryAdd(item);
            return item;
        }

        public void RemoveSendSocketEventArgs(SocketAsyncEventArgs e)
        {
            this.usedSocketEventArgs.TryRemove(e);

            // The object is disposed instead of pooled if the queue already holds more than the
            // maximum, if no bytes moved, or if the operation failed. For example, a send ending
            // in ConnectionReset is disposed.
            if (this.sendSocketEventArgsPool.Count > this.maxSendSocketEventArgs ||
                e.BytesTransferred == 0 || e.SocketError != SocketError.Success)
            {
                try
                {
                    e.Dispose();
                }
                catch { }
                return;
            }

            sendSocketEventArgsPool.Enqueue(e);
        }

        public void RemoveReceiveSocketEventArgs(SocketAsyncEventArgs e)
        {
            this.usedSocketEventArgs.TryRemove(e);
            if (this.receiveSocketEventArgsPool.Count > this.maxReceiveSocketEventArgs ||
                e.BytesTransferred == 0 || e.SocketError != SocketError.Success)
            {
                try
                {
                    e.Dispose();
                }
                catch { }
                return;
            }
            // Clears per-operation state before the object returns to the pool.
            e.UserToken = null;
            receiveSocketEventArgsPool.Enqueue(e);
        }
    }
}
