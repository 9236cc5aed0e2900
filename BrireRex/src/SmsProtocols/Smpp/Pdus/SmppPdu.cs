/*
 * Base of every SMPP PDU and home of the two decoders that turn bytes into typed PDUs. Both read a
 * 16-byte header, pick a subclass by command id, and pass the body bytes to that subclass's
 * DecodeBody through SetPduBodyData. DecodePduStream works on a growing reassembly stream and
 * leaves any incomplete tail in it for the next call. DecodePdu works on one byte array and stops
 * at a tail shorter than a header. Subclasses supply DecodeBody and GetBytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    public abstract class SmppPdu
    {
        /// <summary>
        /// Header size in bytes; the literal 16 used elsewhere in this class is the same value.
        /// </summary>
        private static long headersize = 16;

        public PduHeader PduHeader
        {
            set;
            get;
        }

        public OptionalParamCollection OptionalParams;

        protected abstract void DecodeBody(byte[] bodydata);

        public abstract byte[] GetBytes();

        public SmppPdu(PduHeader header)
        {
            this.PduHeader = header;
        }

        /// <summary>
        /// Decodes every complete PDU in reassembleBuffer and replaces the caller's stream with one
        /// holding only the bytes not yet decoded. For example, take 40 bytes holding a PDU of
        /// length 30 and then 10 more bytes: the first pass reads 16 header bytes, needs 14 more,
        /// finds 24 and decodes; 10 bytes remain, fewer than a header, so the loop ends and those
        /// 10 bytes are kept.
        /// </summary>
        public static List<SmppPdu> DecodePduStream(ref MemoryStream reassembleBuffer)
        {
            List<SmppPdu> returnvalue = new List<SmppPdu>();
            uint offset = 0;
            PduHeader header;
            byte[] headerDataBuffer = new byte[16];
            byte[] bodyData = null;
            // Decoding restarts at the beginning, because the stream holds the undecoded bytes
            // from the previous call followed by the newly written chunk.
            reassembleBuffer.Position = 0;
            // Set to false when a partial PDU has already been saved into a new stream, so that
            // the trim at the end is skipped.
            var r = true;
            while (reassembleBuffer.Length - reassembleBuffer.Position >= headersize)
            {
                // The header bytes go into one buffer that is reused for every PDU in the call.
                reassembleBuffer.Read(headerDataBuffer, 0, 16);
                header = PduHeader.Decode(headerDataBuffer);

                // A length below the header size or above 20000 is treated as broken framing; the
                // whole buffer is discarded through the ref parameter before throwing, since the
                // stream can no longer be split into PDUs.
                if (header.CommandLength < headersize || header.CommandLength > 20000)
                {
                    reassembleBuffer = new MemoryStream();
                    throw new Exception(string.Format("The command length '{0}' is invalid for an Smpp Pdu.", header.CommandLength));
                }

                // offset holds the body size in bytes, not a position; a length of exactly 16
                // gives an empty body.
                offset = header.CommandLength - 16;

                // The body is read only when all of it has arrived; otherwise the else branch
                // keeps the partial PDU for the next call.
                if (offset <= (reassembleBuffer.Length-reassembleBuffer.Position))
                {
                    bodyData = new byte[offset];
                    reassembleBuffer.Read(bodyData, 0, (int)offset);
                    SmppPdu tmpsmpppdu = null;

                    // The command id decides the subclass; the body is decoded only after
                    // construction, by SetPduBodyData.
                    switch (header.CommandId)
                    {
                        case BrireRex.SmsProtocols.Smpp.CommandType.BindTransmitter:
                            tmpsmpppdu = new BindTransmitter(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.BindReceiver:
                            tmpsmpppdu = new BindReceiver(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.BindTransceiver:
                            tmpsmpppdu = new BindTransceiver(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.UnBind:
                            tmpsmpppdu = new Unbind(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.EnquireLink:
                            tmpsmpppdu = new EnquireLink(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.EnquireLinkResp:
                            tmpsmpppdu = new EnquireLinkResp(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.DeliverSm:
                            tmpsmpppdu = new DeliverSm(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.SubmitSm:
                            tmpsmpppdu = new SubmitSm(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.DataSm:
                            tmpsmpppdu = new DataSm(header);
                            break;

                        case BrireRex.SmsProtocols.Smpp.CommandType.DataSmResp:
                            tmpsmpppdu = new DataSmResp(header);
                            break;
                        case CommandType.QuerySm:
                            tmpsmpppdu = new QuerySmRequest(header);
                            break;
                        case CommandType.BindReceiverResp:
                            tmpsmpppdu = new BindReceiverResp(header);
                            break;
                        case CommandType.BindTransceiverResp:
                            tmpsmpppdu = new BindTransceiverResp(header);
                            break;
                        case CommandType.BindTransmitterResp:
                            tmpsmpppdu = new BindTransmitterResp(header);
                            break;
                        case CommandType.DeliverSmResp:
                            tmpsmpppdu = new DeliverSmResp(header);
                            break;
                        case CommandType.GenericNACK:
                            tmpsmpppdu = new GenericNACK(header);
                            break;
                        case CommandType.QuerySmResp:
                            tmpsmpppdu = new QuerySmResp(header);
                            break;
                        case CommandType.SubmitSmResp:
                            tmpsmpppdu = new SubmitSmResp(header);
                            break;
                        case CommandType.UnBindResp:
                            tmpsmpppdu = new UnbindResp(header);
                            break;

                        case CommandType.CancelSm:
                            tmpsmpppdu = new CancelSmRequest(header);
                            break;

                        case CommandType.CancelSmResp:
                            tmpsmpppdu = new CancelSmResp(header);
                            break;

                        // An unknown command id throws after its bytes have already been read. Any
                        // PDUs decoded earlier in the same call are lost with the exception; the
                        // consumed bytes are dropped first, so the next read does not decode them
                        // again.
                        default:
                            reassembleBuffer = TrimConsumed(reassembleBuffer);
                            throw new NotSupportedException(
                                string.Format("Smpp commandID: '{0}' is not supported.", header.CommandId));
                    }

                    if (tmpsmpppdu != null)
                    {
                        tmpsmpppdu.SetPduBodyData(bodyData);
                    }
                    // A PDU is added only after its body has decoded, so an exception from
                    // DecodeBody ends the whole call and the PDUs gathered so far are lost.
                    returnvalue.Add(tmpsmpppdu);
                    
                }
                else
                {
                    // Steps back over the header just read, so the kept bytes start at the PDU's
                    // header. For example, if the header claims 100 bytes but only 40 are
                    // buffered, all 40 bytes, header included, are copied into a fresh stream, and
                    // the next chunk is appended after them.
                    reassembleBuffer.Position -= headersize;
                    var remainingContent = new byte[reassembleBuffer.Length-reassembleBuffer.Position];
                    reassembleBuffer.Read(remainingContent, 0, remainingContent.Length);
                    reassembleBuffer = new MemoryStream();
                    reassembleBuffer.Write(remainingContent, 0, remainingContent.Length);
                    r = false;
                    break;
                }
            }

            // When no partial PDU is held, the decoded bytes are dropped and only a trailing
            // partial header is kept, so the buffer does not keep growing.
            if (r)
            {
                reassembleBuffer = TrimConsumed(reassembleBuffer);
            }

            return returnvalue;
        }

        /// <summary>
        /// Decodes PDUs from one self-contained array and keeps no state between calls; a trailing
        /// piece shorter than a header is skipped and nothing is saved for later.
        /// </summary>
        public static List<SmppPdu> DecodePdu(Byte[] buffer)
        {
            List<SmppPdu> returnvalue = new List<SmppPdu>();
            uint offset = 0;
            byte[] headerBuffer = new byte[16];
            byte[] bodyData = null;
            while (offset < buffer.Length)
            {
                // Fewer than 16 remaining bytes cannot hold a header, so the loop ends and those
                // bytes are ignored.
                if ((offset + 16) > buffer.Length)
                {
                    break;
                }
                // Reset for each PDU so that a header-only PDU gets null body data rather than the
                // previous PDU's body.
                bodyData = null;
                Array.Copy(buffer, offset, headerBuffer, 0, 16);
                PduHeader header = PduHeader.Decode(headerBuffer);

                if (header.CommandLength - 16 > 0)
                {
                    if (header.CommandLength > 20000)
                    {
                        throw new Exception(string.Format("The command length '{0}' is too big for an Smpp Pdu.", header.CommandLength));
                    }
                    bodyData = new byte[header.CommandLength - 16];
                    Array.Copy(buffer, offset + 16, bodyData, 0, bodyData.Length);
                }
                // offset advances by the full command length to the next header; for example, PDUs
                // of 30 and 16 bytes in a 46-byte array start at 0 and 30, and the loop ends at
                // 46.
                offset +=  header.CommandLength;

                SmppPdu tmpsmpppdu = null;

                switch (header.CommandId)
                {
                    case BrireRex.SmsProtocols.Smpp.CommandType.BindTransmitter:
                        tmpsmpppdu = new BindTransmitter(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.BindReceiver:
                        tmpsmpppdu = new BindReceiver(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.BindTransceiver:
                        tmpsmpppdu = new BindTransceiver(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.UnBind:
                        tmpsmpppdu = new Unbind(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.EnquireLink:
                        tmpsmpppdu = new EnquireLink(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.EnquireLinkResp:
                        tmpsmpppdu = new EnquireLinkResp(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.DeliverSm:
                        tmpsmpppdu = new DeliverSm(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.SubmitSm:
                        tmpsmpppdu = new SubmitSm(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.DataSm:
                        tmpsmpppdu = new DataSm(header);
                        break;

                    case BrireRex.SmsProtocols.Smpp.CommandType.DataSmResp:
                        tmpsmpppdu = new DataSmResp(header);
                        break;
                    case CommandType.QuerySm:
                        tmpsmpppdu = new QuerySmRequest(header);
                        break;
                    case CommandType.BindReceiverResp:
                        tmpsmpppdu = new BindReceiverResp(header);
                        break;
                    case CommandType.BindTransceiverResp:
                        tmpsmpppdu = new BindTransceiverResp(header);
                        break;
                    case CommandType.BindTransmitterResp:
                        tmpsmpppdu = new BindTransmitterResp(header);
                        break;
                    case CommandType.DeliverSmResp:
                        tmpsmpppdu = new DeliverSmResp(header);
                        break;
                    case CommandType.GenericNACK:
                        tmpsmpppdu = new GenericNACK(header);
                        break;
                    case CommandType.QuerySmResp:
                        tmpsmpppdu = new QuerySmResp(header);
                        break;
                    case CommandType.SubmitSmResp:
                        tmpsmpppdu = new SubmitSmResp(header);
                        break;
                    case CommandType.UnBindResp:
                        tmpsmpppdu = new UnbindResp(header);
                        break;

                    case CommandType.CancelSm:
                        tmpsmpppdu = new CancelSmRequest(header);
                        break;

                    case CommandType.CancelSmResp:
                        tmpsmpppdu = new CancelSmResp(header);
                        break;

                    default:
                        // Unlike DecodePduStream, an unknown command id throws with no buffer to
                        // trim, and the PDUs already decoded from the array are lost with the
                        // exception.
                        throw new NotSupportedException(
                            string.Format("Smpp commandID: '{0}' is not supported.", header.CommandId));
                }

                if (tmpsmpppdu != null)
                {
                    tmpsmpppdu.SetPduBodyData(bodyData);
                }
                returnvalue.Add(tmpsmpppdu);
            }
            return returnvalue;
        }

        /// <summary>
        /// Returns a new stream holding the bytes from the current position to the end, with its
        /// position left at the end so the next chunk is appended after them; for example, a
        /// 40-byte stream at position 30 yields a 10-byte stream.
        /// </summary>
        private static MemoryStream TrimConsumed(MemoryStream buffer)
        {
            var remainingContent = new byte[buffer.Length - buffer.Position];
            buffer.Read(remainingContent, 0, remainingContent.Length);
            var trimmed = new MemoryStream();
            trimmed.Write(remainingContent, 0, remainingContent.Length);
            return trimmed;
        }

        /// <summary>
        /// Links the static decoders to the protected, per-subclass DecodeBody. The body of a
        /// header-only PDU arrives here as null from DecodePdu and as an empty array from
        /// DecodePduStream.
        /// </summary>
        private void SetPduBodyData(byte[] data)
        {
           
            this.DecodeBody(data);
        }


     

        
    }
}
