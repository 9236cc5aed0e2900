using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GarmeNia.Util.Log;
using log4net;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;

namespace GarmeNia.Util.PacketLog
{
    /// <summary>
    /// Keeps the packet filters: they filter while network capture is on in the log settings, and
    /// when a filter stops for a call whose master session has ended, CaptureCompleted carries
    /// that master session id. Started as a core service: while capture is on, the UDP packets on
    /// the PBX's addresses are captured (libpcap) and offered to every filter; each packet a filter
    /// passes is appended to the capture file (pcap) the filter names, which goes to
    /// Logs/Packet/&lt;masterSessionId&gt;/ once the filter stops.
    /// </summary>
    [Export(typeof(IPacketLogger))]
    [Export(typeof(ICoreService))]
    public class PacketLogger : IPacketLogger, ICoreService
    {
        private static readonly ILog logger = LogManager.GetLogger("PacketLogger");
        private readonly ILogConfigStore logConfigStore = ServiceLocator.ServiceLocator.GetService<ILogConfigStore>();
        private readonly List<IPacketFilterClass> filters = new List<IPacketFilterClass>();
        private readonly Dictionary<string, CaptureFileWriterDevice> files = new Dictionary<string, CaptureFileWriterDevice>();
        private readonly object sync = new object();
        private volatile List<LibPcapLiveDevice> devices;

        public event EventHandler<GenericEventArgs<string>> CaptureCompleted;

        public void Start()
        {
            logConfigStore.SettingsChanged += (sender, e) => SetCapture(e.NewConfig.NetworkCaptureEnabled);
            SetCapture(logConfigStore.Settings.NetworkCaptureEnabled);
        }

        public void Stop()
        {
            SetCapture(false);
        }

        public void RegisterPacketFilterClass(IPacketFilterClass filterClass)
        {
            filterClass.Filtering = logConfigStore.Settings.NetworkCaptureEnabled;
            logConfigStore.SettingsChanged += (sender, e) => filterClass.Filtering = e.NewConfig.NetworkCaptureEnabled;
            filterClass.FilterStopped += (sender, e) =>
            {
                PlaceFile(e);
                var handler = CaptureCompleted;
                if (handler != null && filterClass.MasterSessionEnded(e.MasterSessionId))
                    handler(this, new GenericEventArgs<string>(e.MasterSessionId));
            };
            lock (filters)
                filters.Add(filterClass);
        }

        /// <summary>
        /// Starts or stops capturing on every device that carries one of the addresses the PBX can
        /// listen on (those the host name resolves to, as CaldeLio checks), and on the loopback
        /// device, which carries the traffic between this machine's own addresses.
        /// </summary>
        private void SetCapture(bool enabled)
        {
            lock (sync)
            {
                if (enabled == (devices != null))
                    return;
                if (!enabled)
                {
                    // Each device's thread ends its capture and closes the device.
                    devices = null;
                    return;
                }
                var capturing = devices = new List<LibPcapLiveDevice>();
                try
                {
                    var addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToList();
                    string filter = "udp and (" + string.Join(" or ", addresses.Select(a => "host " + a)) + ")";
                    foreach (var device in LibPcapLiveDeviceList.New().Where(d => d.Loopback || d.Addresses.Any(a => a.Addr != null && addresses.Contains(a.Addr.ipAddress))))
                    {
                        device.Open(new DeviceConfiguration { Mode = DeviceModes.None, ReadTimeout = 100, Immediate = true });
                        device.Filter = filter;
                        // Non-blocking, GetNextPacket waits no longer than the read timeout: a blocking
                        // read can wait past capture's end and keep the stopped service from exiting.
                        device.NonBlockingMode = true;
                        capturing.Add(device);
                        new Thread(() => Capture(device, capturing)) { IsBackground = true, Name = "Network capture " + device.Name }.Start();
                        logger.Info("Network capture on " + device.Name + ": " + filter);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Network capture could not start: " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Reads a device's packets on a thread of its own until capture is turned off (SharpPcap's
        /// StartCapture waits for a thread pool thread, which the host's services can keep busy).
        /// </summary>
        private void Capture(LibPcapLiveDevice device, List<LibPcapLiveDevice> capturing)
        {
            PacketCapture packet;
            while (devices == capturing)
            {
                var status = device.GetNextPacket(out packet);
                if (status == GetPacketStatus.Error)
                {
                    logger.Error("Network capture on " + device.Name + " failed: " + device.LastError);
                    break;
                }
                if (status != GetPacketStatus.PacketRead)
                    continue;
                try
                {
                    OnPacket(packet.GetPacket());
                }
                catch (Exception ex)
                {
                    logger.Error("Captured packet not logged: " + ex.Message, ex);
                }
            }
            device.Close();
        }

        /// <summary>
        /// Offers a captured UDP packet to every filter and appends it to the capture file of each
        /// filter that passes it.
        /// </summary>
        private void OnPacket(RawCapture raw)
        {
            var ip = raw.GetPacket().Extract<IPPacket>();
            var udp = ip == null ? null : ip.Extract<UdpPacket>();
            if (udp == null)
                return;
            var info = new PacketFilterInfo
            {
                SourceAddress = ip.SourceAddress,
                SourcePort = udp.SourcePort,
                DestinationAddress = ip.DestinationAddress,
                DestinationPort = udp.DestinationPort,
                PacketPayload = udp.PayloadData,
                ParsedPacketStr = Encoding.UTF8.GetString(udp.PayloadData)
            };
            IPacketFilterClass[] current;
            lock (filters)
                current = filters.ToArray();
            foreach (var filter in current)
            {
                string fileName;
                if (!filter.PassedByFilter(info, out fileName))
                    continue;
                lock (files)
                {
                    CaptureFileWriterDevice file;
                    if (!files.TryGetValue(fileName, out file))
                    {
                        Directory.CreateDirectory(LogPathHelper.GetPacketLogPath());
                        file = new CaptureFileWriterDevice(Path.Combine(LogPathHelper.GetPacketLogPath(), fileName + ".pcap"), FileMode.Create);
                        file.Open(raw.LinkLayerType);
                        files[fileName] = file;
                    }
                    file.Write(raw);
                }
            }
        }

        /// <summary>
        /// Closes the stopped filter's capture file and moves it into its master session's folder.
        /// </summary>
        private void PlaceFile(PacketFilterResult result)
        {
            lock (files)
            {
                CaptureFileWriterDevice file;
                if (!files.TryGetValue(result.FileName, out file))
                    return;
                files.Remove(result.FileName);
                file.Close();
                string folder = Path.Combine(LogPathHelper.GetPacketLogPath(), result.MasterSessionId);
                Directory.CreateDirectory(folder);
                string fileName = result.FileName + ".pcap";
                File.Move(Path.Combine(LogPathHelper.GetPacketLogPath(), fileName), Path.Combine(folder, fileName));
            }
        }
    }
}
