using System;

namespace OPSSDKCommon.Model
{
    /// <summary>
    /// One media packet received from a client: the media channel, the codec type and the payload.
    /// </summary>
    public class MediaPacketEventArgs : EventArgs
    {
        public MediaPacketEventArgs(int channelId, sbyte codecType, byte[] data)
        {
            ChannelId = channelId;
            CodecType = codecType;
            Data = data;
        }

        public int ChannelId { get; private set; }
        public sbyte CodecType { get; private set; }
        public byte[] Data { get; private set; }
    }
}
