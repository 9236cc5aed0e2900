/*
 * Bridges audio between one SDK client channel and a PBX call in a single direction fixed at
 * construction. For FromClient, packets passed to OnMediaPacketReceived are depacketized and
 * pushed through the media connector into a sender attached to the call. For ToClient, a receiver
 * attached to the call feeds OnDataReceived, which packetizes the audio and sends it to the client
 * on the channel id. Dispose releases whichever call-side handler exists and the connector, once.
 */
using System.Threading;
using OPSSDKCommon.Model;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;

namespace OPSSDKPlugin.Managers
{
    // Class that handles audio packets and connects them to a Call
    internal class CallAudioHandler : AudioHandler
    {
        private OPSClient opsClient;
        private int channelId;
        private MediaDirection direction;

        private MediaConnector mediaConnector;
        private PhoneCallAudioSender phoneCallAudioSender;
        private PhoneCallAudioReceiver phoneCallAudioReceiver;

        /// <summary>
        /// Starts at 0 and is set to 1 by the first Dispose call.
        /// </summary>
        private int disposed;

        public CallAudioHandler(OPSClient opsClient, int channelId, MediaDirection direction, ICall call)
        {
            this.opsClient = opsClient;
            this.channelId = channelId;
            this.direction = direction;

            SetReceiveFormats(new AudioFormat(AudioType.All)); // set the codec type

            mediaConnector = new MediaConnector();
            // Only one of the sender or receiver is created; the other stays null, which Dispose
            // checks for.
            if (direction == MediaDirection.FromClient)
            {
                phoneCallAudioSender = new PhoneCallAudioSender();
                phoneCallAudioSender.AttachToCall(call);
                mediaConnector.Connect(this, phoneCallAudioSender);
            }
            else
            {
                phoneCallAudioReceiver = new PhoneCallAudioReceiver();
                phoneCallAudioReceiver.AttachToCall(call);
                mediaConnector.Connect(phoneCallAudioReceiver, this);
            }

        }

        public void OnMediaPacketReceived(AudioType audioType, byte[] data)
        {
            // Packets reaching a ToClient handler are dropped here.
            if (direction == MediaDirection.FromClient)
            {
                AudioData audioData = MediaPacketizer.DepacketizeAudio(data);
                SendData(audioData);
            }
        }

        public override void OnDataReceived(object sender, AudioData data)
        {
            if (direction == MediaDirection.ToClient)
            {
                // The codec type goes along with each packet, narrowed to sbyte.
                opsClient.SendMediaData(channelId, (sbyte)data.Format.AudioCodecType, MediaPacketizer.Packetize(data));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The atomic swap lets only the first call, even a concurrent one, release the
            // resources.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            if (phoneCallAudioReceiver != null)
            {
                phoneCallAudioReceiver.Dispose();
            }

            if (phoneCallAudioSender != null)
            {
                phoneCallAudioSender.Dispose();
            }

            mediaConnector.Dispose();
        }
    }
}
