using System.Threading;
using OPSSDKCommon.Model;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SDK;
using ISession = Ozeki.VoIP.PBX.Session.ISession;

namespace OPSSDKPlugin.Managers
{
    /// <summary>
    /// Bridges one call party's audio between a PBX session and an SDK client channel.
    /// MediaDirection fixes the one flow it carries: ToClient forwards session audio to the
    /// client, FromClient plays client packets into the session.
    /// </summary>
    internal class Ops3rdPartyAudioHandler : AudioHandler, IThirdPartyMediaHandler
    {
        private int disposed;
        private OPSClient opsClient;
        private ISession session;

        public Ops3rdPartyAudioHandler(OPSClient opsClient, int channelId, ISession session, OPSSDKCommon.Model.Call.CallParty callParty, MediaDirection mediaDirection)
        {
            this.opsClient = opsClient;
            this.session = session;

            ChannelId = channelId;
            SessionId = session.SessionID;
            CallParty = (Ozeki.VoIP.PBX.Session.CallParty)callParty;
            MediaDirection = mediaDirection;

            // Accepts every audio type so that session audio is never dropped for format reasons
            // before it gets packetized.
            SetReceiveFormats(new AudioFormat(AudioType.All));

            // For All, the handler is wired to parties A and B, so a single instance mixes or
            // feeds both legs of the call.
            if (callParty == OPSSDKCommon.Model.Call.CallParty.All)
            {
                if (MediaDirection == MediaDirection.ToClient)
                {
                    session.ConnectAudioReceiver(Ozeki.VoIP.PBX.Session.CallParty.A, this);
                    session.ConnectAudioReceiver(Ozeki.VoIP.PBX.Session.CallParty.B, this);
                }
                else
                {
                    session.ConnectAudioSender(Ozeki.VoIP.PBX.Session.CallParty.A, this);
                    session.ConnectAudioSender(Ozeki.VoIP.PBX.Session.CallParty.B, this);
                }
            }
            else
            {
                unchecked
                {
                    // The SDK CallParty value is cast straight to the PBX enum, so the two enums
                    // must keep matching numeric values for A and B.
                    Ozeki.VoIP.PBX.Session.CallParty sessionCallParty = (Ozeki.VoIP.PBX.Session.CallParty)callParty;
                    if (MediaDirection == MediaDirection.ToClient)
                    {
                        // In ToClient mode the handler listens to the session, which is what
                        // lets OnDataReceived forward audio to the client.
                        session.ConnectAudioReceiver(sessionCallParty, this);
                    }
                    else
                    {
                        session.ConnectAudioSender(sessionCallParty, this);
                    }
                }
               
            }
        }

        public string SessionId { get; private set; }
        public int ChannelId { get; private set; }
        public Ozeki.VoIP.PBX.Session.CallParty CallParty { get; private set; }
        public MediaDirection MediaDirection { get; private set; }

        /// <summary>
        /// Client packets are only played into the session in FromClient mode; in the other
        /// direction they are ignored. The codec type is not used because depacketizing reads the
        /// format from the data.
        /// </summary>
        public void OnMediaPacketReceived(sbyte codecType, byte[] data)
        {
            if (MediaDirection != MediaDirection.FromClient)
            {
                return;
            }

            SendData(MediaPacketizer.DepacketizeAudio(data));
        }
      

        public override void OnDataReceived(object sender, AudioData data)
        {
            if (MediaDirection != MediaDirection.ToClient)
            {
                return;
            }

            // Any exception thrown by SendMediaData propagates into the session's audio pipeline.
            opsClient.SendMediaData(ChannelId, (sbyte)data.Format.AudioCodecType, MediaPacketizer.Packetize(data));
        }

        protected override void Dispose(bool disposing)
        {
            // Interlocked.Exchange lets only the first Dispose call detach the handler, even when
            // calls race from several threads.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            // Both parties are always disconnected, whatever party was connected, so a handler
            // made for All is fully detached.
            if (MediaDirection == MediaDirection.ToClient)
            {
                session.DisconnectAudioReceiver(Ozeki.VoIP.PBX.Session.CallParty.B, this);
                session.DisconnectAudioReceiver(Ozeki.VoIP.PBX.Session.CallParty.A, this);
            }
            else
            {
                session.DisconnectAudioSender(Ozeki.VoIP.PBX.Session.CallParty.A, this);
                session.DisconnectAudioSender(Ozeki.VoIP.PBX.Session.CallParty.B, this);
            }

            base.Dispose(disposing);
        }
    }
}
