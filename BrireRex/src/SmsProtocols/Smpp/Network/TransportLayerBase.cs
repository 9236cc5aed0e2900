/*
 * Turns the byte chunks of a SocketClientBase into SMPP PDUs and raises each one as
 * SmppPduReceived; outgoing PDUs are serialized and sent through the same client. Chunks are
 * appended to reassembleBuffer, which carries partial PDUs across reads until DecodePduStream can
 * cut them out. A derived class creates socketClient and subscribes the two handlers, and
 * CloseTransport detaches them again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GarmeNia;
using BrireRex.Log;
using BrireRex.Utils;
using GarmeNia.Util;
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal abstract class TransportLayerBase : ITransport
    {
        protected SocketClientBase socketClient;

        protected log4net.ILog logger;

        public event EventHandler<SmppPacket> SmppPduReceived;

        public event EventHandler ConnectionClosedByRemote;

        /// <summary>
        /// Holds received bytes that are not yet decoded; DecodePduStream may replace this stream
        /// through its ref parameter.
        /// </summary>
        private MemoryStream reassembleBuffer;

        public TransportLayerBase(log4net.ILog logger)
        {
            reassembleBuffer = new MemoryStream();

            this.logger = logger;
        }

        /// <summary>
        /// We use this when we reuse the settings.
        /// </summary>
        public void ChangeLogger(log4net.ILog newLogger)
        {
            this.logger = newLogger;
        }

        public void Send(SmppPdu smppPdu)
        {
            byte[] data = smppPdu.GetBytes();
            logger.LogWithCode(LogCodes.DebugPduOutgoing, data.BytesToHex());
            socketClient.Send(data);
        }


        protected void socketClient_PacketReceived(object sender, GenericEventArgs<byte[]> e)
        {
            List<SmppPdu> response = null;
            try
            {
                logger.LogWithCode(LogCodes.DebugPduIncoming, e.Item.BytesToHex());
                // The lock keeps concurrent chunks from interleaving in the buffer. Because the
                // buffer is passed by ref, a reset or trim done by DecodePduStream stays in this
                // field even when it throws.
                lock (syncReceive)
                {
                    this.reassembleBuffer.Write(e.Item, 0, e.Item.Length);
                    response = SmppPdu.DecodePduStream(ref reassembleBuffer);
                }
            }
            catch (Exception exc)
            {
                // After a decode failure response stays null, so no PDU from this call is raised.
                logger.LogWithCode(LogCodes.ErrorCannotDecodeSmppPdu, e.Item.BytesToHex(), exc.Message);
            }
            if (response != null)
            {
                foreach (var pdu in response)
                {
                    // A subscriber exception is swallowed per PDU, so the remaining PDUs of the
                    // batch are still raised.
                    try
                    {
                        OnSmppPduReceived(pdu);
                    }
                    catch (Exception) { }
                }
            }
        }

        protected void socketClient_ConnectionClosedbyRemote(object sender, EventArgs e)
        {
            this.OnConnectionClosedbyRemote();
        }

        private void OnSmppPduReceived(SmppPdu pdu)
        {
            EventHandler<SmppPacket> handler = this.SmppPduReceived;
            if (handler != null)
            {
                handler(this, new SmppPacket(pdu));
            }
        }
        private void OnConnectionClosedbyRemote()
        {
            EventHandler handler = this.ConnectionClosedByRemote;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        public void CloseTransport()
        {
            // The handlers are detached before Close, so no late receive reaches this layer.
            socketClient.ConnectionClosedbyRemote -= socketClient_ConnectionClosedbyRemote;
            socketClient.PacketReceived -= socketClient_PacketReceived;
            socketClient.Close();
        }
        private readonly object syncReceive = new object();
    }
}
