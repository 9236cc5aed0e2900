/*
 * Connects one SDK client video channel to a call through a MediaConnector. The constructor
 * creates a sender or a receiver depending on the direction, attaches it to the call and wires it
 * to this handler. Frames from the call reach OnDataReceived, are packetized and sent to the
 * client under the channel id. Packets from the client enter through OnMediaPacketReceived, are
 * depacketized and passed on with SendData. When the call side sets preferred send formats, the
 * first one is reported to the client as an encoder change.
 */
using System.Linq;
using System.Threading;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Call;
using Ozeki.Media;
using Ozeki.Media.Codec.H264;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.SDK;

namespace OPSSDKPlugin.Managers
{
    /// <summary>
    /// Bridges an SDK client video channel with a call. FromClient sends client frames into the
    /// call; the other direction forwards call video to the client.
    /// </summary>
    internal class CallVideoHandler : VideoHandler
    {
        private OPSClient opsClient;
        private int channelId;
        private MediaDirection direction;
        private MediaConnector mediaConnector;
        private PhoneCallVideoSender phoneCallVideoSender;
        private PhoneCallVideoReceiver phoneCallVideoReceiver;
        /// <summary>
        /// Set to 1 by the first Dispose through Interlocked.Exchange; later calls return at once.
        /// </summary>
        private int disposed;

        public CallVideoHandler(OPSClient opsClient, int channelId, MediaDirection direction, ICall call)
        {
            this.opsClient = opsClient;
            this.channelId = channelId;
            this.direction = direction;
            mediaConnector = new MediaConnector();
            if (direction == MediaDirection.FromClient)
            {
                phoneCallVideoSender = new PhoneCallVideoSender();
                phoneCallVideoSender.AttachToCall(call);
                mediaConnector.Connect(this, phoneCallVideoSender);
            }
            else
            {
                phoneCallVideoReceiver = new PhoneCallVideoReceiver();
                phoneCallVideoReceiver.AttachToCall(call);
                mediaConnector.Connect(phoneCallVideoReceiver, this);
            }

            // The same four video types are advertised whichever direction the handler was built
            // for.
            SetSupportedFormats(new VideoFormat(VideoType.Advanced),
                                new VideoFormat(VideoType.BaseLevel),
                                new VideoFormat(VideoType.H264),
                                new VideoFormat(VideoType.Mjpeg));
        }

        public override void SetPreferredSendFormats(System.Collections.Generic.List<VideoFormat> formats)
        {
            // Only the first format in the list counts; an empty list leaves the encoder
            // unchanged.
            VideoFormat format = formats.FirstOrDefault();
            if (format == null)
            {
                return;
            }

            // The codec type is narrowed to sbyte for the client message; height, width, maximum
            // bitrate and maximum frame rate are copied as they are.
            EncoderChangedInfo args = new EncoderChangedInfo(channelId, (sbyte) format.CodecType, format.Height,
                                                             format.Width, format.MaxBitrate, format.MaxFramerate);

            // Only H264 formats add level, profile and quality to the message.
            H264VideoFormat h264 = format as H264VideoFormat;
            if (h264 != null)
            {
                args.Level = h264.Level;
                args.Profile = (sbyte) h264.Profile;
                args.Quality = (sbyte) h264.Quality;
            }

            opsClient.OnEncoderChanged(args);
        }

        public override void OnDataReceived(object sender, VideoData videoData)
        {
            // This sends in both directions, but in FromClient mode nothing is connected upstream
            // to feed this handler.
            opsClient.SendMediaData(channelId, (sbyte) videoData.Format.CodecType, MediaPacketizer.Packetize(videoData));
        }

        public void OnMediaPacketReceived(VideoType codecType, byte[] data)
        {
            // The codec type given by the client decides how the bytes are depacketized into a
            // frame.
            VideoData videoData = MediaPacketizer.DepacketizeVideo(codecType, data);

            SendData(videoData);
        }

        protected override void Dispose(bool disposing)
        {
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            // Only one of the receiver and the sender exists, matching the direction chosen in the
            // constructor.
            if (phoneCallVideoReceiver != null)
            {
                phoneCallVideoReceiver.Dispose();
            }

            if (phoneCallVideoSender != null)
            {
                phoneCallVideoSender.Dispose();
            }

            mediaConnector.Dispose();
        }
    }
}
