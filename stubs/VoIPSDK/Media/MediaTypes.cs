// Stand-in for the maker's SIP/media engine (VoIPSDK): media formats, media data and codec descriptions
// (Ozeki.Media, .Codec, .Codec.H264, .Video, .Session, .Audio.Waveform.Formats). Written from how this
// project's code uses them; nothing here encodes or decodes audio or video.
using System;

namespace Ozeki.Media
{
    /// <summary>The media kinds a call offers (DialParameters.MediaTypes, IPBXCall.Media).</summary>
    public enum MediaType { Audio, Video, Text }

    public enum AudioType { All = -1, PCM = 0, PCMU, PCMA, G722, G729, GSM, ILBC, SPEEX, MP3, OPUS }

    public class AudioFormat
    {
        public AudioFormat(int sampleRate, int channels, int bitRate) : this(sampleRate, channels, bitRate, 20, AudioType.PCM, 0) { }
        public AudioFormat(AudioType type) : this(8000, 1, 16, 20, type, 0) { }
        public AudioFormat(int sampleRate, int channels, int bitRate, int packetizationTime, AudioType type, int codecBitrate)
        {
            SampleRate = sampleRate; Channels = channels; BitRate = bitRate; PacketizationTime = packetizationTime;
            AudioCodecType = type; AudioCodecBitrate = codecBitrate;
        }
        public int SampleRate { get; private set; }
        public int Channels { get; private set; }
        /// <summary>Bits per sample.</summary>
        public int BitRate { get; private set; }
        public int PacketizationTime { get; private set; }
        public AudioType AudioCodecType { get; private set; }
        public int AudioCodecBitrate { get; private set; }
        public int BytesPerSecond { get { return SampleRate * Channels * BitRate / 8; } }
        public override string ToString() { return string.Format("{0} {1}Hz {2}bit {3}ch", AudioCodecType, SampleRate, BitRate, Channels); }
    }

    public class AudioData
    {
        public AudioData(AudioFormat format, byte[] data, uint timestamp = 0) { Format = format; Data = data; Timestamp = timestamp; }
        public AudioFormat Format { get; private set; }
        public byte[] Data { get; private set; }
        public uint Timestamp { get; private set; }
    }

    public enum VideoType { Unknown, H263, H264, VP8, Mjpeg, BaseLevel, Advanced, MPEG4 }

    public class VideoFormat
    {
        public VideoFormat(VideoType type) : this(type, 15, new Video.Resolution(352, 288)) { }
        public VideoFormat(VideoType type, double maxFramerate, Video.Resolution resolution)
        {
            CodecType = type; MaxFramerate = maxFramerate;
            Width = resolution == null ? 0 : resolution.Width; Height = resolution == null ? 0 : resolution.Height;
        }
        public VideoType CodecType { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public double MaxFramerate { get; private set; }
        public int MaxBitrate { get; set; }
    }

    public class VideoData
    {
        public VideoData(VideoFormat format, byte[] data, uint timestamp = 0) { Format = format; Data = data; Timestamp = timestamp; }
        public VideoFormat Format { get; private set; }
        public byte[] Data { get; private set; }
        public uint Timestamp { get; private set; }
    }
}

namespace Ozeki.Media.Video
{
    public class Resolution
    {
        public Resolution(int width, int height) { Width = width; Height = height; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public enum VideoQuality { Low, Medium, High }
}

namespace Ozeki.Media.Codec
{
    public enum CodecMediaType { Audio, Video }

    public class CodecInfo
    {
        public CodecInfo(int payloadType, string codecName, CodecMediaType mediaType)
        { PayloadType = payloadType; CodecName = codecName; MediaType = mediaType; Enabled = true; }
        public int PayloadType { get; private set; }
        public string CodecName { get; private set; }
        public CodecMediaType MediaType { get; private set; }
        public bool Enabled { get; set; }
        public override string ToString() { return CodecName + " (" + PayloadType + ")"; }
    }
}

namespace Ozeki.Media.Codec.H264
{
    public enum H264Profile { Baseline = 66, Main = 77, High = 100 }
    public enum H264Quality { Low, Medium, High }

    public class H264VideoFormat : VideoFormat
    {
        public H264VideoFormat(double maxFramerate, Video.Resolution resolution) : base(VideoType.H264, maxFramerate, resolution) { Level = 31; }
        public int Level { get; set; }
        public H264Profile Profile { get; set; }
        public H264Quality Quality { get; set; }
    }
}

namespace Ozeki.Media.Session
{
    public class MediaChannelDescription
    {
        public MediaChannelDescription(string mediaType, int port) { MediaType = mediaType; Port = port; }
        public string MediaType { get; private set; }
        public int Port { get; private set; }
    }
}

namespace Ozeki.Media.Audio.Waveform.Formats
{
    public class WaveFormat
    {
        public WaveFormat(int sampleRate, int bitsPerSample, int channels) { SampleRate = sampleRate; BitsPerSample = bitsPerSample; Channels = channels; }
        public int SampleRate { get; private set; }
        public int BitsPerSample { get; private set; }
        public int Channels { get; private set; }
        public int BlockAlign { get { return Channels * BitsPerSample / 8; } }
        public int AverageBytesPerSecond { get { return SampleRate * BlockAlign; } }
    }
}

namespace Ozeki.Media.Video.Controls
{
    /// <summary>Placeholder: the project imports this namespace (video viewer controls) but uses none of its types.</summary>
    static class NamespaceMarker { }
}

namespace Ozeki.Media.Ozr
{
    /// <summary>Placeholder: the project imports this namespace but uses none of its types.</summary>
    static class NamespaceMarker { }
}
