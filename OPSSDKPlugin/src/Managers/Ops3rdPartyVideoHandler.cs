/*
 * Forwards one call party's video from a PBX session to an SDK client channel. The constructor
 * advertises four video types and connects the handler as a video receiver of the session for the
 * given party, in both direction branches. OnDataReceived packetizes frames and sends them under
 * the channel id only when the direction is ToClient. Dispose runs once and detaches the handler
 * as a receiver from parties A and B before disposing the base handler.
 */
using System.Threading;
using OPSSDKCommon.Model;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SDK;
using ISession = Ozeki.VoIP.PBX.Session.ISession;

namespace OPSSDKPlugin.Managers
{
    internal class Ops3rdPartyVideoHandler : VideoHandler, IThirdPartyMediaHandler
    {
        /// <summary>
        /// 0 until the first Dispose; Interlocked.Exchange lets only that call detach the handler
        /// from the session.
        /// </summary>
        private int disposed;
        private OPSClient opsClient;
        private ISession session;

        public Ops3rdPartyVideoHandler(OPSClient opsClient, int channelId, ISession session,
            OPSSDKCommon.Model.Call.CallParty callParty, MediaDirection mediaDirection)
        {
            this.opsClient = opsClient;
            this.session = session;

            ChannelId = channelId;
            CallParty = (Ozeki.VoIP.PBX.Session.CallParty)callParty;
            MediaDirection = mediaDirection;

            SetSupportedFormats(new VideoFormat(VideoType.Advanced),
                                new VideoFormat(VideoType.BaseLevel),
                                new VideoFormat(VideoType.H264),
                                new VideoFormat(VideoType.Mjpeg));
            // This cast relies on the SDK and PBX CallParty enums sharing numeric values. Unlike
            // audio, All gets no special handling here.
            Ozeki.VoIP.PBX.Session.CallParty sessionCallParty = (Ozeki.VoIP.PBX.Session.CallParty)callParty;


            if (MediaDirection == MediaDirection.ToClient)
            {
                session.ConnectVideoReceiver(sessionCallParty, this);
            }
            else
            {
                session.ConnectVideoReceiver(sessionCallParty, this);
            }
        }

        /// <summary>
        /// The channel id under which OnDataReceived sends packetized frames to the client.
        /// </summary>
        public int ChannelId { get; private set; }
        public string SessionId { get; private set; }
        public Ozeki.VoIP.PBX.Session.CallParty CallParty { get; private set; }
        public MediaDirection MediaDirection { get; private set; }

        public void OnMediaPacketReceived(sbyte codecType, byte[] data)
        {
        }

        public override void OnDataReceived(object sender, VideoData videoData)
        {
            // Only ToClient forwards frames. A handler made for the other direction receives
            // session video but discards it.
            if (MediaDirection != MediaDirection.ToClient)
            {
                return;
            }

            opsClient.SendMediaData(ChannelId, (sbyte)videoData.Format.CodecType, MediaPacketizer.Packetize(videoData));
        }

        protected override void Dispose(bool disposing)
        {
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            // Each branch disconnects both parties A and B, so the handler is detached whichever
            // single party it was connected to.
            if (MediaDirection == MediaDirection.ToClient)
            {
                session.DisconnectVideoReceiver(Ozeki.VoIP.PBX.Session.CallParty.B, this);
                session.DisconnectVideoReceiver(Ozeki.VoIP.PBX.Session.CallParty.A, this);
            }
            else
            {
                session.DisconnectVideoReceiver(Ozeki.VoIP.PBX.Session.CallParty.A, this);
                session.DisconnectVideoReceiver(Ozeki.VoIP.PBX.Session.CallParty.B, this);
            }

            // The base handler is disposed only after the session has stopped delivering frames to
            // this handler.
            base.Dispose(disposing);
        }
    }
}
