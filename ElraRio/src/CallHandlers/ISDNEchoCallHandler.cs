/*
 * Answers an incoming ISDN connection and writes every received data block back to the same
 * connection, through a writer with Reverse set, until the connection goes Off or ForceClose is
 * called. Start must run first: it creates the stream and writer used by the data handler and by
 * Cleanup. Cleanup runs at most once, hangs up, closes the writer and stream, unsubscribes and
 * raises Completed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Mommosoft.Capi;
using Mommosoft.Capi.Messaging.Data;
using ElraRio.AudioHandlers;
using ElraRio.Log;
using GarmeNia;
using GarmeNia.Util;

namespace ElraRio.CallHandlers
{
    internal class ISDNEchoCallHandler : ICallHandler
    {
        private Connection isdnConnection;
        private readonly ILog logger;
        private readonly Controller _capiController;
        readonly object sync;
        /// <summary>
        /// 0 while active, swapped to 1 by the first Cleanup call.
        /// </summary>
        private int disposed;
        private ConnectionStream _isdnConnectionStream;
        private ConnectionWriter writer;

        public event EventHandler<GenericEventArgs<bool>> Completed;

        public ISDNEchoCallHandler(Controller capiController, ILog logger, Connection isdnConnection = null)
        {
            this.isdnConnection = isdnConnection;
            this.logger = logger;
            _capiController = capiController;
            sync = new object();
        }

        #region ISDN event handlers

        /// <summary>
        /// Only the Off status matters; events from other connections of the application are
        /// ignored.
        /// </summary>
        private void ISDNConnectionStateChanged(object sender, ConnectionEventArgs e)
        {
            lock (sync)
            {
                if (isdnConnection != e.Connection)
                {
                    return;
                }

                var status = e.Connection.Status;
                switch (status)
                {
                        case ConnectionStatus.Off:
                        Cleanup(false);
                        break;
                }
            }
        }

        #endregion

        #region ISDN data handler

        /// <summary>
        /// Each block goes straight back to the caller, with no buffering or processing in between.
        /// </summary>
        private void IsdnConnectionOnDataReceived(object sender, DataB3ReceivedEventArgs e)
        {
            writer.Write(e.data);
        }

        #endregion

        #region Cleanup and ForceClose

        /// <summary>
        /// The hang-up runs on a background task and any exception is discarded, so cleanup does
        /// not wait for it.
        /// </summary>
        private void CloseCalls()
        {
            ILogEx.LogWithCode(logger, LogCodes.DebugClosingCalls);

            if (isdnConnection.Status == ConnectionStatus.Connected || isdnConnection.Status == ConnectionStatus.Connecting)
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        ILogEx.LogWithCode(logger, LogCodes.DebugISDNHangup);
                        isdnConnection.HangUp();
                    }
                    catch
                    {
                    }
                });
            }
        }

        /// <summary>
        /// The writer is closed before the stream it writes to, then both event subscriptions are
        /// removed before listeners are told.
        /// </summary>
        private void Cleanup(bool errorOccured)
        {
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            ILogEx.LogWithCode(logger, LogCodes.DebugCleaningUp);
            CloseCalls();

            writer.Close();
            _isdnConnectionStream.Close();

            isdnConnection.DataReceived -= IsdnConnectionOnDataReceived;
            isdnConnection.Controller.Application.ConnectionStatusChanged -= ISDNConnectionStateChanged;

            var completed = Completed;
            ILogEx.LogWithCode(logger, LogCodes.DebugNotifyHandlers);
            if (completed != null)
            {
                completed(this, new GenericEventArgs<bool>((errorOccured)));
                ILogEx.LogWithCode(logger, LogCodes.DebugHandlersNotified);
            }
            else
            {
                ILogEx.LogWithCode(logger, LogCodes.DebugNohandlerToNotify);
            }
        }

        public void ForceClose()
        {
            Cleanup(false);
        }

        #endregion

        /// <summary>
        /// The writer exists before the data handler is subscribed, so incoming data always has a
        /// writer; an already Off connection is cleaned up at once.
        /// </summary>
        public void Start()
        {
            _isdnConnectionStream = new ConnectionStream(isdnConnection);
            writer = new ConnectionWriter(_isdnConnectionStream);
            writer.Reverse = true;

            isdnConnection.Answer(Reject.None, B1Protocol.Telephony_56000, B2Protocol.Transparent, B3Protocol.Transparent);

            isdnConnection.Controller.Application.ConnectionStatusChanged += ISDNConnectionStateChanged;
            isdnConnection.DataReceived += IsdnConnectionOnDataReceived;

            if (isdnConnection.Status == ConnectionStatus.Off)
            {
                ILogEx.LogWithCode(logger, LogCodes.WarnClosingIsdnCall);
                Cleanup(false);
            }
        }
    }
}
