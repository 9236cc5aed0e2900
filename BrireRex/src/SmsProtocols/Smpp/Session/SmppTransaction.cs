/*
 * Tracks one SMPP request and response exchange, identified by the request's sequence number. On
 * the client side, Start sends the request and waits until HandleReceivedResponese stores a reply
 * or the one-shot timer marks it timed out. On the server side, SendServerResponse sends the reply
 * once the transaction is Processing. Each of these ends raises TransactionCompleted, and so does
 * Stop. The locker object is shared by the timer callback, HandleReceivedResponese and Dispose.
 */
namespace BrireRex.SmsProtocols.Smpp.Session
{
    using System;
    using BrireRex.SmsProtocols.Smpp.Network;
    using BrireRex.SmsProtocols.Smpp.Pdus;
    using System.Timers;

    abstract class SmppTransaction : IDisposable
    {
        #region Events
        public event EventHandler TransactionCompleted;        
        #endregion

        #region Properies
        
        public TransactionState State { get; protected set; }

        public RequestPdu Request { get; set; }

        public ResponsePdu Response { get; set; }

        public uint Id { get; private set; }
        #endregion

        protected Timer timerTimeout;
        protected object locker;
        protected ITransport Transporter;

        public SmppTransaction(ITransport transporter, RequestPdu request, int timeoutPeriod)
        {
            // The timeout has a floor of 5000 ms, so asking for 2000 gives 5000.
            if (timeoutPeriod < 5 * 1000)
                timeoutPeriod = 5 * 1000; //at least 5 seconds

            Transporter = transporter;
            Request = request;
            // The Id is the request's sequence number, so an incoming response can be matched to
            // its transaction by that number.
            Id = request.PduHeader.SequenceNumber;
            locker = new object();
            timerTimeout = new Timer(timeoutPeriod);
            timerTimeout.AutoReset = false; //only one alert
            timerTimeout.Elapsed += timerTimeout_Elapsed;
            State = TransactionState.Created;
        }

        void timerTimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (locker)
            {
                // It times out only if no response was stored under the same lock. A response
                // handled after the timeout still sets the state to Completed and raises the event
                // again.
                if (Response == null)
                {
                    State = TransactionState.Timedout;
                    EventHandler temp = TransactionCompleted;
                    if (temp != null)
                        temp(this, new EventArgs());
                }
            }
        }

        protected void OnTransactionCompleted()
        {
            EventHandler temp = TransactionCompleted;
            if (temp != null)
                temp(this, new EventArgs());
        }
        public virtual void Start()
        {
            // The request is sent before the state changes; if Send throws, the state stays
            // Created and the timer is not started.
            Transporter.Send(Request);
            State = TransactionState.Processing;
            timerTimeout.Start();
        }

        public virtual void Stop()
        {
            // Only a transaction that is neither Completed nor Processing becomes Terminated; a
            // Processing one keeps its state. The event is raised in every case.
            if (State != TransactionState.Completed && State != TransactionState.Processing)
                State = TransactionState.Terminated;
            if(timerTimeout.Enabled)timerTimeout.Stop();
            this.OnTransactionCompleted();
        }

        public virtual void SendServerResponse(ResponsePdu response)
        {
            // It acts only in Processing, so a second call after completion, or a call before
            // Start, sends nothing.
            if (State == TransactionState.Processing)
            {
                if (timerTimeout.Enabled) timerTimeout.Stop();
                Transporter.Send(response);
                State = TransactionState.Completed;
                this.OnTransactionCompleted();
            }
        }

        public virtual void HandleReceivedResponese(ResponsePdu response)
        {
            lock (locker)
            {
                // It does not check the state, so it completes the transaction whatever state it
                // was in.
                timerTimeout.Stop();
                this.Response = response;
                State = TransactionState.Completed;
                OnTransactionCompleted();
            }
        }

        public void Dispose()
        {
            lock (locker)
            {
                // It unsubscribes before disposing, and it does this under the lock, so a timer
                // callback cannot run in the middle of disposal.
                if (timerTimeout != null)
                {
                    if (timerTimeout.Enabled) timerTimeout.Stop();
                    timerTimeout.Elapsed -= timerTimeout_Elapsed;
                    timerTimeout.Dispose();
                }
            }
        }
    }
}
