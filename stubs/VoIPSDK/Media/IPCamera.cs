// Stand-in for the maker's SIP/media engine (VoIPSDK): IP cameras and their pan/tilt control
// (Ozeki.Media.IPCamera, Ozeki.Media.IPCamera.PTZ). Written from how this project's code uses them.
// Connect really reaches the camera's address: a TCP connection plus one HTTP "GET /" (or RTSP "OPTIONS")
// request whose status tells a refused login apart from a working one. No stream is decoded: a started camera
// reports STARTED and Streaming, and its audio/video channels are sources that carry no frames.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Ozeki.Media.IPCamera.PTZ;
using Ozeki.Media.MediaHandlers;

namespace Ozeki.Media.IPCamera
{
    public enum IPCameraState { DISCONNECTED, CONNECTING, CONNECTED, STARTED, Streaming, ERROR }
    public enum IPCameraError { CONNECTION_ERROR, AUTHORIZATION_ERROR, INVALID_URI }
    public enum CameraUriType { HTTPUri, RTSPUri }
    public enum ListenedMedia { Audio, Video, VIDEO = Video, Audio_Video }

    public class CameraStateEventArgs : EventArgs
    {
        public CameraStateEventArgs(IPCameraState state) { State = state; }
        public IPCameraState State { get; private set; }
    }

    public class CameraErrorEventArgs : EventArgs
    {
        public CameraErrorEventArgs(IPCameraError error, string details) { Error = error; Details = details; }
        public IPCameraError Error { get; private set; }
        public string Details { get; private set; }
    }

    public interface IIPCamera : IDisposable
    {
        string DomainHost { get; }
        string UserName { get; }
        CameraUriType UriType { get; }
        IPCameraState State { get; }
        bool IsPTZSupported { get; }
        ListenedMedia ListenedMedia { get; }
        AudioHandler AudioChannel { get; }
        VideoHandler VideoChannel { get; }
        CameraMovement CameraMovement { get; }
        event EventHandler<CameraStateEventArgs> CameraStateChanged;
        event EventHandler<CameraErrorEventArgs> CameraErrorOccurred;
        void Connect();
        void Start();
        void Start(string profile, ListenedMedia media);
        void Disconnect();
    }

    public static class IPCameraFactory
    {
        public static IIPCamera GetCamera(string address, string userName, string password, bool secure)
        {
            return new NetworkCamera(address, userName, password, secure);
        }
    }

    class Channel : AudioHandler { }
    class VideoChannel : VideoHandler { }

    class NetworkCamera : IIPCamera
    {
        readonly object sync = new object();
        readonly string password;
        readonly bool secure;

        public NetworkCamera(string address, string userName, string password, bool secure)
        {
            DomainHost = address; UserName = userName; this.password = password; this.secure = secure;
            UriType = address != null && address.StartsWith("rtsp://", StringComparison.OrdinalIgnoreCase) ? CameraUriType.RTSPUri : CameraUriType.HTTPUri;
            AudioChannel = new Channel();
            VideoChannel = new VideoChannel();
            CameraMovement = new CameraMovement();
            ListenedMedia = ListenedMedia.Audio_Video;
        }

        public string DomainHost { get; private set; }
        public string UserName { get; private set; }
        public CameraUriType UriType { get; private set; }
        public IPCameraState State { get; private set; }
        public bool IsPTZSupported { get { return true; } }
        public ListenedMedia ListenedMedia { get; private set; }
        public AudioHandler AudioChannel { get; private set; }
        public VideoHandler VideoChannel { get; private set; }
        public CameraMovement CameraMovement { get; private set; }
        public event EventHandler<CameraStateEventArgs> CameraStateChanged;
        public event EventHandler<CameraErrorEventArgs> CameraErrorOccurred;

        public void Connect()
        {
            lock (sync)
            {
                if (State != IPCameraState.DISCONNECTED && State != IPCameraState.ERROR) return;
                SetState(IPCameraState.CONNECTING);
                IPCameraError? error; string details;
                Probe(out error, out details);
                if (error != null)
                {
                    SetState(IPCameraState.DISCONNECTED);
                    var h = CameraErrorOccurred; if (h != null) h(this, new CameraErrorEventArgs(error.Value, details));
                    return;
                }
                SetState(IPCameraState.CONNECTED);
            }
        }

        public void Start() { Start(null, ListenedMedia.Audio_Video); }

        public void Start(string profile, ListenedMedia media)
        {
            lock (sync)
            {
                ListenedMedia = media;
                Connect();
                if (State != IPCameraState.CONNECTED) return;
                SetState(IPCameraState.STARTED);
                SetState(IPCameraState.Streaming);
            }
        }

        public void Disconnect()
        {
            lock (sync) if (State != IPCameraState.DISCONNECTED) SetState(IPCameraState.DISCONNECTED);
        }

        public void Dispose() { Disconnect(); AudioChannel.Dispose(); VideoChannel.Dispose(); }

        void SetState(IPCameraState s)
        {
            State = s;
            var h = CameraStateChanged; if (h != null) h(this, new CameraStateEventArgs(s));
        }

        /// <summary>Connects to the address and sends one request; 401/403 is a refused login.</summary>
        void Probe(out IPCameraError? error, out string details)
        {
            error = null; details = null;
            Uri uri;
            var text = DomainHost ?? "";
            if (!text.Contains("://")) text = (secure ? "https://" : "http://") + text;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
            {
                error = IPCameraError.INVALID_URI; details = DomainHost; return;
            }
            int port = uri.Port > 0 ? uri.Port : UriType == CameraUriType.RTSPUri ? 554 : 80;
            try
            {
                using (var tcp = new TcpClient())
                {
                    if (!tcp.ConnectAsync(uri.Host, port).Wait(3000)) { error = IPCameraError.CONNECTION_ERROR; details = "Timed out"; return; }
                    tcp.ReceiveTimeout = 3000;
                    var auth = string.IsNullOrEmpty(UserName) ? "" :
                        "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + password)) + "\r\n";
                    var request = UriType == CameraUriType.RTSPUri
                        ? "OPTIONS " + uri.AbsoluteUri + " RTSP/1.0\r\nCSeq: 1\r\n" + auth + "\r\n"
                        : "GET " + uri.PathAndQuery + " HTTP/1.0\r\nHost: " + uri.Host + "\r\n" + auth + "\r\n";
                    var stream = tcp.GetStream();
                    var bytes = Encoding.ASCII.GetBytes(request);
                    stream.Write(bytes, 0, bytes.Length);
                    var status = new StreamReader(stream, Encoding.ASCII).ReadLine() ?? "";
                    var parts = status.Split(' ');
                    if (parts.Length < 2 || !(parts[0].StartsWith("HTTP/") || parts[0].StartsWith("RTSP/")))
                    { error = IPCameraError.CONNECTION_ERROR; details = "No HTTP/RTSP answer"; }
                    else if (parts[1] == "401" || parts[1] == "403")
                    { error = IPCameraError.AUTHORIZATION_ERROR; details = status; }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is AggregateException)
            {
                error = IPCameraError.CONNECTION_ERROR; details = ex.GetBaseException().Message;
            }
        }
    }
}

namespace Ozeki.Media.IPCamera.PTZ
{
    public enum MoveDirection { Up, Down, Left, Right, LeftUp, RightUp, LeftDown, RightDown }

    /// <summary>Pan/tilt position kept by the stand-in camera (-100..100 each way).</summary>
    public class CameraMovement
    {
        int homePan, homeTilt;
        public int Pan { get; private set; }
        public int Tilt { get; private set; }

        public void ContinuousMove(MoveDirection direction, bool stop, int speed)
        {
            if (stop) return;
            int step = speed > 0 ? speed : 10;
            string d = direction.ToString();
            if (d.Contains("Left")) Pan = Math.Max(-100, Pan - step);
            if (d.Contains("Right")) Pan = Math.Min(100, Pan + step);
            if (d.Contains("Up")) Tilt = Math.Min(100, Tilt + step);
            if (d.Contains("Down")) Tilt = Math.Max(-100, Tilt - step);
        }

        public void SetHome() { homePan = Pan; homeTilt = Tilt; }
        public void GoToHome() { Pan = homePan; Tilt = homeTilt; }
    }
}

namespace Ozeki.Media.WebCam
{
    /// <summary>Placeholder: the project imports this namespace (web cameras) but uses none of its types.</summary>
    static class NamespaceMarker { }
}
