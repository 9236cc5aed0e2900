using System;
using log4net;
using Mommosoft.Capi;
using Mommosoft.Capi.Messaging.Data;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;

namespace ElraRio.AudioHandlers
{
    /// <summary>
    /// ISDN B-channel audio: A-law (G.711) at 8 kHz with the bit order of each byte reversed (CAPI order).
    /// </summary>
    static class ISDNAudio
    {
        public static readonly AudioFormat PcmFormat = new AudioFormat(8000, 1, 16);

        public static short Decode(byte line)
        {
            int alaw = ConnectionWriter.ReverseBits(line) ^ 0x55;
            int exponent = (alaw & 0x70) >> 4;
            int value = ((alaw & 0x0F) << 4) + 8;
            if (exponent != 0)
                value = (value + 0x100) << (exponent - 1);
            return (short)((alaw & 0x80) != 0 ? value : -value);
        }

        public static byte Encode(short sample)
        {
            int sign = sample >= 0 ? 0x80 : 0;
            int value = Math.Min(sample >= 0 ? sample : -sample, 32767) >> 3;
            int exponent = 0;
            for (int v = value >> 5; v != 0 && exponent < 7; v >>= 1)
                exponent++;
            int mantissa = exponent == 0 ? value >> 1 : value >> exponent;
            return ConnectionWriter.ReverseBits((byte)((sign | (exponent << 4) | (mantissa & 0x0F)) ^ 0x55));
        }
    }

    /// <summary>
    /// Passes the call's audio on in blocks of whole 16-bit samples, keeping an odd trailing byte for the next block.
    /// </summary>
    class BufferedHandler : AudioHandler
    {
        private byte[] rest = new byte[0];

        public override void OnDataReceived(object sender, AudioData data)
        {
            if (data == null || data.Data == null)
                return;
            var all = new byte[rest.Length + data.Data.Length];
            Buffer.BlockCopy(rest, 0, all, 0, rest.Length);
            Buffer.BlockCopy(data.Data, 0, all, rest.Length, data.Data.Length);
            int whole = all.Length & ~1;
            rest = new byte[all.Length - whole];
            Buffer.BlockCopy(all, whole, rest, 0, rest.Length);
            if (whole == 0)
                return;
            var block = new byte[whole];
            Buffer.BlockCopy(all, 0, block, 0, whole);
            SendData(new AudioData(data.Format, block, data.Timestamp));
        }
    }

    /// <summary>
    /// Turns the B-channel data of an ISDN connection into 16-bit PCM audio.
    /// </summary>
    class BufferedISDNAudioReceiver : AudioHandler
    {
        private Connection connection;

        public void AttachToISDNConnection(Connection isdnConnection)
        {
            Detach();
            connection = isdnConnection;
            connection.DataReceived += ConnectionOnDataReceived;
        }

        public void Detach()
        {
            if (connection != null)
                connection.DataReceived -= ConnectionOnDataReceived;
            connection = null;
        }

        private void ConnectionOnDataReceived(object sender, DataB3ReceivedEventArgs e)
        {
            var pcm = new byte[e.data.Length * 2];
            for (int i = 0; i < e.data.Length; i++)
            {
                short s = ISDNAudio.Decode(e.data[i]);
                pcm[2 * i] = (byte)s;
                pcm[2 * i + 1] = (byte)(s >> 8);
            }
            SendData(new AudioData(ISDNAudio.PcmFormat, pcm));
        }
    }

    /// <summary>
    /// Sends 16-bit PCM audio to an ISDN connection as B-channel data blocks of at most maxBDataLength bytes.
    /// </summary>
    class ISDNAudioSender : AudioHandler
    {
        private readonly ILog logger;
        private readonly int maxBDataLength;
        private ConnectionWriter writer;

        public ISDNAudioSender(ILog logger, int maxBDataLength)
        {
            this.logger = logger;
            this.maxBDataLength = Math.Max(1, maxBDataLength);
        }

        public void AttachToISDNConnection(Connection isdnConnection)
        {
            writer = new ConnectionWriter(new ConnectionStream(isdnConnection));
        }

        public void Detach()
        {
            if (writer != null)
                writer.Close();
            writer = null;
        }

        public override void OnDataReceived(object sender, AudioData data)
        {
            var w = writer;
            if (w == null || data == null || data.Data == null)
                return;
            var line = new byte[data.Data.Length / 2];
            for (int i = 0; i < line.Length; i++)
                line[i] = ISDNAudio.Encode((short)(data.Data[2 * i] | (data.Data[2 * i + 1] << 8)));
            for (int offset = 0; offset < line.Length; offset += maxBDataLength)
            {
                var block = new byte[Math.Min(maxBDataLength, line.Length - offset)];
                Buffer.BlockCopy(line, offset, block, 0, block.Length);
                try
                {
                    w.Write(block);
                }
                catch (Exception ex)
                {
                    logger.Debug("Cannot send audio to the ISDN line: " + ex.Message);
                }
            }
        }
    }
}
