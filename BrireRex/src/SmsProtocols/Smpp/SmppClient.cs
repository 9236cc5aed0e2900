/*
 * Acts as the SMPP client front end, sending Bind, Unbind, SubmitMessage and DebugSendPdu to
 * whichever state object is in CurrentState. The states replace CurrentState themselves as the
 * session changes. The client starts in StateClosed and holds the configuration, logger,
 * transaction manager and delivery report registry that the states read through it. The states
 * report back through the internal Raise methods, which fire the public events.
 */
using System;
using System.Linq;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession;

using BrireRex.SmsProtocols.Smpp.Session.EventArgumemts;
using log4net;
using log4net.Config;
using GarmeNia.Util;
using PridaRa.Config;
using BrireRex.Drivers.Common;
using System.CodeDom.Compiler;
using VeltaBex.Message.SMS;
using BrireRex.SmsProtocols.Smpp.Session.ClientSession.States;
using PridaRa;

namespace BrireRex.SmsProtocols.Smpp
{
    internal class SmppClient
    {
        internal ILog logger;

        internal ConfigSmppDriver Config { get;  set; }

        internal TransactionManagerClient transactionManager;

        private object locker;

        internal StateClientSmppSessionBase CurrentState { get; set; }
        
        internal IDeliveryReportRegistry outRegister;


        public SmppClient(ConfigSmppDriver config, ILog logger, IDeliveryReportRegistry outRegister)
        {
            Config = config;
            this.logger = logger;
            this.locker = new object();
            this.outRegister = outRegister;
            // One transaction manager is built per client from the same logger and configuration.
            this.transactionManager = new TransactionManagerClient(logger, config);
            // Starting in StateClosed makes Bind the call that opens a session.
            this.CurrentState = new StateClosed(this);
        }

        /// <summary>
        /// Bind to smsc
        /// </summary>
        public void Bind()
        {
            this.CurrentState.Bind();
        }

        /// <summary>
        /// Unbind from smsc
        /// </summary>
        public void Unbind()
        {
            this.CurrentState.UnBind();
        }

        public SmppProcessingStatus SubmitMessage(VeltaBex.Message.SMS.Envelope envelope)
        {
            // The result comes from the current state; in the bound state, Accepted means only
            // that PDUs were queued, not that they were delivered.
            return CurrentState.SubmitEnvelope(envelope);
        }


        #region events
        public event EventHandler SmppSessionClosed;
        internal void RaiseSmppSessionClosed()
        {
            // Copying to a local variable keeps a subscriber that removes itself between the null
            // check and the call from causing a null invocation.
            var handler = SmppSessionClosed;
            if (handler != null) handler(this, new EventArgs());
        }

        public event EventHandler<GenericEventArgs<bool>> SmppSessionOpenCompleted;
        internal void RaiseSmppSessionOpenCompleted(bool isSuccess)
        {
            EventHandler<GenericEventArgs<bool>> handler = SmppSessionOpenCompleted;
            if (handler != null) handler(this, new GenericEventArgs<bool>(isSuccess));
        }

        public event EventHandler<SmppEnvelopeStatusEventArgs> UpddateSendingEnvelopeStatus;
        internal void RaiseEnvelopeUpdateStatus(SmppEnvelopeStatusEventArgs envstat)
        {
            EventHandler<SmppEnvelopeStatusEventArgs> handler = UpddateSendingEnvelopeStatus;
            if (handler != null) handler(this, envstat);
        }

		public event EventHandler<PridaRa.EnvelopeEventArgs> EnvelopeReceived;
		internal void RaiseEnvelopeReceived(VeltaBex.Message.SMS.Envelope env)
        {
            EventHandler<PridaRa.EnvelopeEventArgs> handler = EnvelopeReceived;
            if (handler != null) handler(this, new PridaRa.EnvelopeEventArgs(env));
        }
        #endregion

        internal void DebugSendPdu(SmppPdu pdu)
        {
            CurrentState.DebugSendPdu(pdu);
        }
    }
}
