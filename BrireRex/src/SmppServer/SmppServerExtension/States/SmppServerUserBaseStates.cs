/*
 * Holds the default behaviour of an account state, which is that of having no usable connection:
 * deliveries are marked Rejected, and delivery reports, drops and going online do nothing.
 * Subclasses override what they support and must set Extension.CurrentState in ChangeState.
 */
using VeltaBex.Message.SMS;
using BrireRex.SmsProtocols.Smpp;
using log4net;

namespace BrireRex.SmppServer.SmppServerExtension.States
{
    internal abstract class SmppServerUserBaseStates
    {
        public SmppServerUserExtension Extension { get; private set; }
        protected SmppServerUserBaseStates(SmppServerUserExtension extension)
        {
            this.Extension = extension;
        }

        internal virtual MessagePacket DeliverMsg(MessagePacket msgpacket)
        {
            msgpacket.Status = SmsProcessingStatus.Rejected;
            return msgpacket;
        }
        internal virtual void SendDeliveryReport(EnvelopeDeliveryReport report)
        {
        }

        internal virtual void DropClient()
        {
        }
        internal virtual void ChangeStateToOnline()
        { }
        protected abstract void ChangeState(SmppServerUserBaseStates newState);

        /// <summary>
        /// Read through the account each time, so it becomes null once OnDisconnected has cleared
        /// the account's client.
        /// </summary>
        public SmppServerClient ServerClient { get { return Extension.ServerClient; } }
        public ILog Logger { get { return Extension.Logger; } }
    }
}
