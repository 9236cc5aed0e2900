// Stand-in for the maker's SIP/media engine (VoIPSDK): the Flash/RTMP media gateway (Ozeki.MediaGateway,
// .Config, .Service). Written from how this project's code uses it. No RTMP is spoken and no port is opened:
// the gateway keeps its configuration and running state (no client can reach it), and hands out an
// in-memory stream service whose named streams relay audio/video from the handlers that publish into them
// (MediaGatewayAudio/VideoReceiver) to the handlers that read them (MediaGatewayAudio/VideoSender).
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.MediaGateway.Config;
using Ozeki.MediaGateway.Service;

namespace Ozeki.MediaGateway
{
    /// <summary>An ActionScript object: named values.</summary>
    public class AsObject : Dictionary<string, object>
    {
        public Dictionary<string, object> GetProperties() { return new Dictionary<string, object>(this); }
    }

    public interface IClient
    {
        string RemoteAddress { get; }
        void InvokeMethod(string method, params object[] parameters);
        void Close();
    }

    public interface IMediaStream
    {
        string Name { get; }
    }

    public class MediaGateway
    {
        readonly InMemoryStreamService streams = new InMemoryStreamService();

        public MediaGateway(MediaGatewayConfig config) { Config = config; }

        public MediaGatewayConfig Config { get; private set; }
        public bool IsRunning { get; private set; }

        public void Start()
        {
            if (IsRunning) return;
            IsRunning = true;
            OnStart();
        }

        public void Stop()
        {
            if (!IsRunning) return;
            IsRunning = false;
            OnStop();
        }

        public T GetService<T>() where T : class
        {
            return typeof(T) == typeof(IStreamService) ? (T)(object)streams : null;
        }

        public virtual void OnStart() { }
        public virtual void OnStop() { }
        public virtual void OnClientConnect(IClient client, object[] parameters) { }
        public virtual void OnClientDisconnect(IClient client) { }
        public virtual void OnStreamPublishStart(IClient client, IMediaStream mediaStream) { }
        public virtual void OnStreamClose(IClient client, IMediaStream mediaStream) { }
    }

    /// <summary>A named stream: what is published into it goes to every reader.</summary>
    class MediaStream : IMediaStream
    {
        public MediaStream(string name) { Name = name; }
        public string Name { get; private set; }
        public event Action<AudioData> Audio;
        public event Action<VideoData> Video;
        public void Publish(AudioData d) { var h = Audio; if (h != null) h(d); }
        public void Publish(VideoData d) { var h = Video; if (h != null) h(d); }
    }

    class InMemoryStreamService : IStreamService
    {
        readonly Dictionary<string, MediaStream> streams = new Dictionary<string, MediaStream>();

        public IMediaStream CreateStream(string name)
        {
            lock (streams)
            {
                MediaStream s;
                if (!streams.TryGetValue(name, out s)) streams[name] = s = new MediaStream(name);
                return s;
            }
        }

        public void RemoveStream(IMediaStream stream)
        {
            if (stream != null) lock (streams) streams.Remove(stream.Name);
        }
    }

    /// <summary>Takes audio from the PBX side and publishes it into the stream.</summary>
    public class MediaGatewayAudioReceiver : AudioHandler
    {
        public MediaGatewayAudioReceiver(IMediaStream stream) { MediaStream = stream; }
        public IMediaStream MediaStream { get; private set; }
        public override void OnDataReceived(object sender, AudioData data) { var s = MediaStream as MediaStream; if (s != null) s.Publish(data); }
    }

    /// <summary>Reads the stream's audio and sends it on to the PBX side.</summary>
    public class MediaGatewayAudioSender : AudioHandler
    {
        public MediaGatewayAudioSender(IMediaStream stream)
        {
            MediaStream = stream;
            var s = stream as MediaStream; if (s != null) s.Audio += SendData;
        }
        public IMediaStream MediaStream { get; private set; }
        protected override void Dispose(bool disposing) { var s = MediaStream as MediaStream; if (s != null) s.Audio -= SendData; base.Dispose(disposing); }
    }

    public class MediaGatewayVideoReceiver : VideoHandler
    {
        public MediaGatewayVideoReceiver(IMediaStream stream) { MediaStream = stream; }
        public IMediaStream MediaStream { get; private set; }
        public override void OnDataReceived(object sender, VideoData data) { var s = MediaStream as MediaStream; if (s != null) s.Publish(data); }
    }

    public class MediaGatewayVideoSender : VideoHandler
    {
        public MediaGatewayVideoSender(IMediaStream stream)
        {
            MediaStream = stream;
            var s = stream as MediaStream; if (s != null) s.Video += SendData;
        }
        public IMediaStream MediaStream { get; private set; }
        protected override void Dispose(bool disposing) { var s = MediaStream as MediaStream; if (s != null) s.Video -= SendData; base.Dispose(disposing); }
    }
}

namespace Ozeki.MediaGateway.Service
{
    public interface IStreamService
    {
        IMediaStream CreateStream(string name);
        void RemoveStream(IMediaStream stream);
    }
}

namespace Ozeki.MediaGateway.Config
{
    public interface IConfigElement
    {
        string Name { get; }
    }

    /// <summary>Where the Flash (RTMP) clients would connect.</summary>
    public class FlashConfig : IConfigElement
    {
        public FlashConfig(string listenAddress, int port, string name) { ListenAddress = listenAddress; Port = port; Name = name; }
        public string ListenAddress { get; private set; }
        public int Port { get; private set; }
        public string Name { get; private set; }
    }

    public class MediaGatewayConfig
    {
        public MediaGatewayConfig() { ConfigElements = new List<IConfigElement>(); }
        public List<IConfigElement> ConfigElements { get; private set; }
        public MediaGatewayConfig AddConfigElement(IConfigElement element) { ConfigElements.Add(element); return this; }
    }
}
