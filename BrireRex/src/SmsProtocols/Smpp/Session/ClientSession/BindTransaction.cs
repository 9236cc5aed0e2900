/*
 * Transaction for a bind request; it reports which bind type was requested by reading the
 * request's command id.
 */
using BrireRex.SmsProtocols.Smpp.Network;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Session.ClientSession
{
    internal class BindTransaction : SmppTransaction
    {
        public BindTransaction(ITransport transporter, BindRequest request, int timeoutPeriod)
            : base(transporter, request, timeoutPeriod)
        {
        }

        public BindType GetBindType()
        {
            switch (Request.PduHeader.CommandId)
            {
                case CommandType.BindTransmitter:
                    return BindType.Transmitter;
                case CommandType.BindReceiver:
                    return BindType.Receiver;
                case CommandType.BindTransceiver:
                    return BindType.Transceiver;
                // Any command id other than the three bind requests is reported as Transceiver.
                default:
                    return  BindType.Transceiver;
            }
        }
    }
}
