// Stand-in for the maker's SIP/media engine (VoIPSDK): audio filters, the Contact ID alarm handler and the
// motion detector (Ozeki.Media.MediaHandlers, Ozeki.Media.VideoProcessing). Written from how this project's
// code uses them. The enhancer passes audio on unchanged; the VAD filter measures the level of 16-bit PCM;
// Contact ID messages travel as digit strings through the connected handlers (no DTMF tones are made);
// the motion detector compares consecutive raw frames byte by byte.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ozeki.Media.VideoProcessing;

namespace Ozeki.Media.MediaHandlers
{
    public enum NoiseReductionLevel { None, NONE = None, Low, LOW = Low, Medium, MEDIUM = Medium, High, HIGH = High }

    /// <summary>Echo cancellation, gain control and noise reduction settings; the audio passes through as it is.</summary>
    public class AudioQualityEnhancer : AudioHandler
    {
        public bool AcousticEchoCancellation { get; set; }
        public bool AutoGainControl { get; set; }
        public int MaxGain { get; set; }
        public int EchoDelay { get; set; }
        public NoiseReductionLevel NoiseReductionLevel { get; set; }
        public override void OnDataReceived(object sender, AudioData data) { SendData(data); }
    }

    /// <summary>Raises VoiceDetected when a 16-bit PCM block is louder than ActivationLevel (dBFS); passes audio on.</summary>
    public class VADFilter : AudioHandler
    {
        public VADFilter() { ActivationLevel = -30; }
        public int ActivationLevel { get; set; }
        public event EventHandler VoiceDetected;

        public override void OnDataReceived(object sender, AudioData data)
        {
            if (data != null && data.Data != null && data.Data.Length >= 2 && Level(data.Data) > ActivationLevel)
            {
                var h = VoiceDetected; if (h != null) h(this, EventArgs.Empty);
            }
            SendData(data);
        }

        static double Level(byte[] pcm)
        {
            double sum = 0; int n = pcm.Length / 2;
            for (int i = 0; i < n; i++) { double s = BitConverter.ToInt16(pcm, i * 2) / 32768.0; sum += s * s; }
            double rms = Math.Sqrt(sum / n);
            return rms <= 0 ? double.NegativeInfinity : 20 * Math.Log10(rms);
        }
    }

    public enum ContactIdEventQualifier { NewEvent = 1, NewRestore = 3, StatusReport = 6 }

    public class ContactIdNotificationEventArg : EventArgs
    {
        public ContactIdNotificationEventArg(int account, ContactIdEventQualifier qualifier, int code, int partition, int zone)
        { AccountNumber = account; EventQualifier = qualifier; EventCode = code; PartitionNumber = partition; ZoneNumber = zone; }
        public int AccountNumber { get; private set; }
        public ContactIdEventQualifier EventQualifier { get; private set; }
        public int EventCode { get; private set; }
        public int PartitionNumber { get; private set; }
        public int ZoneNumber { get; private set; }
        public string EventName { get { return ContactIdHandler.NameOf(EventCode); } }

        public override bool Equals(object obj)
        {
            var o = obj as ContactIdNotificationEventArg;
            return o != null && o.AccountNumber == AccountNumber && o.EventQualifier == EventQualifier && o.EventCode == EventCode
                && o.PartitionNumber == PartitionNumber && o.ZoneNumber == ZoneNumber;
        }
        public override int GetHashCode() { return AccountNumber ^ EventCode << 8 ^ ZoneNumber << 16 ^ PartitionNumber << 24; }
    }

    /// <summary>
    /// Contact ID (SIA DC-05) sender and receiver. A message "AAAA18QEEEGGZZZS" (S: check digit, digit sum a multiple
    /// of 15) goes out as a digit packet; a receiving handler checks it, raises ReceivedNotification and answers with
    /// a kiss-off packet, which makes the sender raise ContactIdSendSuccessful. Without kiss-off in 10 s the send fails.
    /// </summary>
    public class ContactIdHandler : AudioHandler
    {
        const string Prefix = "CID:", KissOff = "CID-KISSOFF";
        static readonly AudioFormat DigitFormat = new AudioFormat(8000, 1, 16, 0, AudioType.All, 0);
        Timer ackTimer;

        public bool IsStarted { get; private set; }
        public event EventHandler<ContactIdNotificationEventArg> ReceivedNotification;
        public event EventHandler<EventArgs> ContactIdSendSuccessful;
        public event EventHandler<EventArgs> ContactIdSendFailed;

        public void Start() { IsStarted = true; }
        public void Stop() { IsStarted = false; StopTimer(); }

        public void SendNotification(int accountNumber, ContactIdEventQualifier qualifier, int eventCode, int partitionNumber, int zoneNumber)
        {
            var digits = string.Format("{0:0000}18{1}{2:000}{3:00}{4:000}", accountNumber, (int)qualifier, eventCode, partitionNumber, zoneNumber);
            int sum = 0;
            foreach (var c in digits) sum += c == '0' ? 10 : c - '0';
            int check = (15 - sum % 15) % 15;
            digits += check == 0 ? "F" : check == 10 ? "0" : check.ToString("X");
            StopTimer();
            ackTimer = new Timer(s => { StopTimer(); Raise(ContactIdSendFailed); }, null, 10000, Timeout.Infinite);
            SendData(new AudioData(DigitFormat, Encoding.ASCII.GetBytes(Prefix + digits)));
        }

        public override void OnDataReceived(object sender, AudioData data)
        {
            if (!IsStarted || data == null || data.Data == null || data.Format == null || data.Format.AudioCodecType != AudioType.All) return;
            var text = Encoding.ASCII.GetString(data.Data);
            if (text == KissOff)
            {
                if (ackTimer == null) return;
                StopTimer();
                Raise(ContactIdSendSuccessful);
                return;
            }
            if (!text.StartsWith(Prefix) || text.Length != Prefix.Length + 16) return;
            var m = text.Substring(Prefix.Length);
            int sum = 0;
            foreach (var c in m) { int v = Convert.ToInt32(c.ToString(), 16); sum += v == 0 ? 10 : v; }
            int q;
            if (sum % 15 != 0 || m.Substring(4, 2) != "18" || !int.TryParse(m.Substring(6, 1), out q)) return;
            SendData(new AudioData(DigitFormat, Encoding.ASCII.GetBytes(KissOff)));
            var h = ReceivedNotification;
            if (h != null) h(this, new ContactIdNotificationEventArg(int.Parse(m.Substring(0, 4)), (ContactIdEventQualifier)q,
                int.Parse(m.Substring(7, 3)), int.Parse(m.Substring(10, 2)), int.Parse(m.Substring(12, 3))));
        }

        static readonly Dictionary<int, string> Names = new Dictionary<int, string>
        {
            { 100, "Medical" }, { 110, "Fire" }, { 120, "Panic" }, { 121, "Duress" }, { 130, "Burglary" }, { 131, "Perimeter" },
            { 132, "Interior" }, { 137, "Tamper" }, { 301, "AC loss" }, { 302, "Low system battery" }, { 401, "Open/Close by user" },
            { 570, "Zone bypass" }, { 602, "Periodic test report" }
        };
        internal static string NameOf(int code) { string n; return Names.TryGetValue(code, out n) ? n : "Event " + code.ToString("000"); }

        void StopTimer() { var t = Interlocked.Exchange(ref ackTimer, null); if (t != null) t.Dispose(); }
        void Raise(EventHandler<EventArgs> h) { if (h != null) h(this, EventArgs.Empty); }
        protected override void Dispose(bool disposing) { Stop(); base.Dispose(disposing); }
    }

    public enum HighlightMotion { OFF, NONE = OFF, RED, GREEN }

    public class MotionDetectionEvent : EventArgs
    {
        public MotionDetectionEvent(bool detection) { Detection = detection; }
        public bool Detection { get; private set; }
    }

    /// <summary>While started, compares each raw frame with the previous one (at most DetectionFPS a second) and raises
    /// MotionDetection when motion starts or stops.</summary>
    public class MotionDetector : VideoHandler
    {
        byte[] last;
        DateTime lastCheck;
        bool moving;

        public MotionDetector() { PixelIntensitySensitivy = 20; PixelAmountSensitivy = 5; DetectionFPS = 5; }
        public int PixelIntensitySensitivy { get; set; }
        public double PixelAmountSensitivy { get; set; }
        public int DetectionFPS { get; set; }
        public HighlightMotion HighlightMotion { get; set; }
        public bool IsStarted { get; private set; }
        public event EventHandler<MotionDetectionEvent> MotionDetection;

        public void Start() { IsStarted = true; }
        public void Stop() { IsStarted = false; last = null; }

        public override void OnDataReceived(object sender, VideoData data)
        {
            if (!IsStarted || data == null || data.Data == null) return;
            var now = DateTime.UtcNow;
            if (DetectionFPS > 0 && (now - lastCheck).TotalSeconds < 1.0 / DetectionFPS) return;
            lastCheck = now;
            var prev = last; last = data.Data;
            if (prev == null) return;
            bool m = FrameComparer.ChangedPercent(prev, data.Data, PixelIntensitySensitivy) >= PixelAmountSensitivy;
            if (m == moving) return;
            moving = m;
            var h = MotionDetection; if (h != null) h(this, new MotionDetectionEvent(m));
        }
    }
}

namespace Ozeki.Media.VideoProcessing
{
    public static class FrameComparer
    {
        /// <summary>Share (0-100) of bytes that differ by more than the threshold; frames of different size count as 100.</summary>
        public static double ChangedPercent(byte[] a, byte[] b, int threshold)
        {
            if (a.Length != b.Length || a.Length == 0) return 100;
            int changed = 0;
            for (int i = 0; i < a.Length; i++) if (Math.Abs(a[i] - b[i]) > threshold) changed++;
            return changed * 100.0 / a.Length;
        }
    }
}
