/*
 * Holds the shared setup and defaults for the states of a client SMPP session. Each state takes
 * the client's transaction manager and logger, and reads the driver config through the client. A
 * state overrides only what it permits: by default a submit returns NotAccepted, bind and unbind
 * do nothing, and a debug PDU send only logs.
 */
using BrireRex.SmsProtocols.Smpp.Pdus;
using VeltaBex.Message.SMS;
using BrireRex.Log;
using PridaRa.Config;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession.States
{
    internal abstract class StateClientSmppSessionBase
    {
        #region protectdmembers

        protected TransactionManagerClient TrsManager;

        protected SmppClient Client;

        protected log4net.ILog Logger;

        #endregion
        #region properties

        protected PridaRa.Config.ConfigSmppDriver Config 
        {
            get { return Client.Config; }
        }
        #endregion
        #region constructors
        /// <summary>
        /// The manager and logger references are read from the client once, so a later reassignment
        /// on the client is not seen by this state, while Config reads through Client on every
        /// access.
        /// </summary>
        public StateClientSmppSessionBase(SmppClient client)
        {
            this.Client = client;
            TrsManager = client.transactionManager;
            Logger = client.logger;
        }
        #endregion

        #region abstract and virtual methods
        public virtual SmppProcessingStatus SubmitEnvelope(Envelope env)
        {
            return SmppProcessingStatus.NotAccepted;
        }

        protected abstract void ChangeState(StateClientSmppSessionBase newState);

        public virtual void Bind()
        {
            
        }

        public virtual void UnBind()
        {

        }

        public virtual void DebugSendPdu(SmppPdu pdu)
        {
            Logger.Info("State is unbind so it cannot send pdu.");
        }
        #endregion
    }
}
