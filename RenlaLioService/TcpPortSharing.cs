using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RenlaLioService
{
    /// <summary>
    /// Stands in for the Windows Net.Tcp Port Sharing Service, which Mono lacks (two ServiceHosts
    /// can't listen on one port there): accepts on the shared port, reads the Via record of the
    /// .NET Message Framing preamble and pipes the connection, preamble included, to the loopback
    /// port where the service for that address listens.
    /// </summary>
    public class TcpPortSharing
    {
        private readonly TcpListener listener;
        private readonly ConcurrentDictionary<string, int> ports = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public TcpPortSharing(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>Gives the address a free loopback port and returns the URI its service listens on.</summary>
        public Uri Add(Uri address)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ports[address.AbsolutePath] = port;
            return new UriBuilder(address) { Host = "127.0.0.1", Port = port }.Uri;
        }

        public void Remove(Uri address)
        {
            int port;
            ports.TryRemove(address.AbsolutePath, out port);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Forward(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Forward(TcpClient client)
        {
            using (client)
            using (var service = new TcpClient())
            {
                try
                {
                    var stream = client.GetStream();
                    var reader = new BinaryReader(stream);
                    // Version record (00 major minor), mode record (01 mode), Via record (02, length as a 7-bit encoded int, URI).
                    var preamble = new MemoryStream();
                    preamble.Write(reader.ReadBytes(6), 0, 6);
                    int length = 0, shift = 0, b;
                    do
                    {
                        b = reader.ReadByte();
                        preamble.WriteByte((byte)b);
                        length |= (b & 0x7F) << shift;
                        shift += 7;
                    } while ((b & 0x80) != 0);
                    var via = reader.ReadBytes(length);
                    preamble.Write(via, 0, via.Length);
                    int port;
                    if (!ports.TryGetValue(new Uri(Encoding.UTF8.GetString(via)).AbsolutePath, out port))
                    {
                        // Fault record, as the port sharing service answers for an address nobody listens on.
                        var writer = new BinaryWriter(stream);
                        writer.Write((byte)8);
                        writer.Write("http://schemas.microsoft.com/ws/2006/05/framing/faults/EndpointNotFound");
                        return;
                    }
                    service.Connect(IPAddress.Loopback, port);
                    var serviceStream = service.GetStream();
                    preamble.WriteTo(serviceStream);
                    new Thread(() =>
                    {
                        try { serviceStream.CopyTo(stream); } catch (Exception) { }
                        client.Close();
                    }) { IsBackground = true }.Start();
                    stream.CopyTo(serviceStream);
                }
                catch (Exception)
                {
                    // Either side went away.
                }
            }
        }
    }
}
