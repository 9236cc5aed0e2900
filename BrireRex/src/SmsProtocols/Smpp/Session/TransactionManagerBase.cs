/*
 * Base of the transaction managers. It holds the logger, a lock object for subclasses and an
 * envelope factory whose date pattern runs from a two-digit year down to minutes. It raises
 * ConnectionClosedByRemote for the session states.
 */
using System;
using log4net;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session
{
    internal abstract class TransactionManagerBase
    {
        public event EventHandler ConnectionClosedByRemote;

        protected SmppEnvelopeFactory envelopeFactory;
        protected ILog logger;
        protected Object locker;

        public TransactionManagerBase(ILog logger)
        {
            this.logger = logger;
            this.locker = new Object();
            this.envelopeFactory = new SmppEnvelopeFactory(logger, new SmppSpecificVariablesConfig("yyMMddHHmm"));
        }

        protected void OnConnectionClosedByRemote()
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot invoke null.
            var handler = ConnectionClosedByRemote;
            if (handler != null) {
                handler(this, new EventArgs());
            }
        }
    }
}
