using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Call
{
    /// <summary>
    /// The video encoder of a media channel changed.
    /// </summary>
    [RemoteClass]
    public class EncoderChangedInfo : EventArgs
    {
        private EncoderChangedInfo() { }

        public EncoderChangedInfo(int channelId, sbyte codecType, int height, int width, int maxBitrate, double maxFramerate)
        {
            ChannelId = channelId;
            CodecType = codecType;
            Height = height;
            Width = width;
            MaxBitrate = maxBitrate;
            MaxFramerate = maxFramerate;
        }

        public int ChannelId { get; set; }
        public sbyte CodecType { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int MaxBitrate { get; set; }
        public double MaxFramerate { get; set; }
        public int Level { get; set; }
        public sbyte Profile { get; set; }
        public sbyte Quality { get; set; }
    }
}
