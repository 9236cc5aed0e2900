/*
 * Serializes audio and video frames into byte arrays and back. Packetize writes the format fields,
 * then the timestamp, then the raw payload with BinaryWriter, and the Depacketize methods read the
 * same fields at fixed offsets with BitConverter, taking whatever follows as payload. No payload
 * length is written, so each packet must be handled as one whole buffer. Video packets carry no
 * video type, so the reader supplies it.
 */
using System;
using System.IO;
using Ozeki.Media;

namespace OPSSDKPlugin.Managers
{
    internal class MediaPacketizer
    {
        public static byte[] Packetize(VideoData videoData)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    var format = videoData.Format;

                    //write format first
                    writer.Write(format.Width);
                    writer.Write(format.Height);
                    writer.Write(format.MaxFramerate);

                    writer.Write(videoData.Timestamp);
                    // BinaryWriter writes a byte array as raw bytes with no length prefix, which
                    // is why the readers take the remainder of the buffer as payload.
                    writer.Write(videoData.Data);

                    return stream.ToArray();
                }
            }
        }

        public static byte[] Packetize(AudioData audioData)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    var format = audioData.Format;
                    //write format first
                    writer.Write(format.AudioCodecBitrate);
                    // The codec type is stored as a single signed byte, matching the one-byte read
                    // in DepacketizeAudio.
                    writer.Write((sbyte) format.AudioCodecType);
                    writer.Write(format.BitRate);
                    writer.Write(format.Channels);
                    writer.Write(format.PacketizationTime);
                    writer.Write(format.SampleRate);

                    writer.Write(audioData.Timestamp);
                    writer.Write(audioData.Data);

                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Reads codec bitrate 4, codec type 1, bitrate 4, channels 4, packetization time 4, sample
        /// rate 4 and timestamp 4 bytes, so the payload starts at byte 25. A 25-byte buffer gives
        /// an empty payload; a shorter one makes BitConverter throw.
        /// </summary>
        public static AudioData DepacketizeAudio(byte[] data)
        {
            var ptr = 0;
            int audioCodecBitrate = System.BitConverter.ToInt32(data, ptr);
            ptr += 4;
            AudioType audioType = (AudioType) (sbyte) data[ptr];
            ptr += 1;
            int bitrate = System.BitConverter.ToInt32(data, ptr);
            ptr += 4;
            int channels = System.BitConverter.ToInt32(data, ptr);
            ptr += 4;
            int packetizationTime = System.BitConverter.ToInt32(data, ptr);
            ptr += 4;
            int samplerate = System.BitConverter.ToInt32(data, ptr);
            ptr += 4;
            uint timestamp = System.BitConverter.ToUInt32(data, ptr);
            ptr += 4;
            byte[] audioData = new byte[data.Length - ptr];
            System.Array.Copy(data, ptr, audioData, 0, audioData.Length);

            // The constructor takes sample rate first, so argument order differs from the read
            // order.
            AudioFormat audioFormat =
                new AudioFormat(samplerate, channels, bitrate, packetizationTime, audioType, audioCodecBitrate);
            return new AudioData(audioFormat, audioData, timestamp);
        }

        /// <summary>
        /// Reads width 4, height 4, max frame rate 8 and timestamp 4 bytes, so the payload starts
        /// at byte 20. A 20-byte buffer gives an empty payload, and a shorter one throws.
        /// </summary>
        public static VideoData DepacketizeVideo(VideoType videoType, byte[] data)
        {
            //parse format
            int width = System.BitConverter.ToInt32(data, 0);
            int height = System.BitConverter.ToInt32(data, sizeof(Int32));
            double maxFramerate = System.BitConverter.ToDouble(data, sizeof(Int32)*2);

            //parse the data
            uint timestamp = System.BitConverter.ToUInt32(data, sizeof(Int32)*2 + sizeof(Double));
            byte[] audioData = new byte[data.Length - (sizeof(Int32)*2 + sizeof(Double) + sizeof(UInt32))];
            System.Array.Copy(data, sizeof(Int32)*2 + sizeof(Double) + sizeof(UInt32), audioData, 0, audioData.Length);

            VideoFormat videoFormat = new VideoFormat(videoType, maxFramerate, new Ozeki.Media.Video.Resolution(width, height));
            return new VideoData(videoFormat, audioData, timestamp);
        }
    }
}
