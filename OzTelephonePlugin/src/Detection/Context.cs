/*
 * Probes one remote IPv4 address for a SIP endpoint over UDP. The constructor binds a UdpClient to
 * a random local port and builds an OPTIONS request that names that port. Start connects the
 * client to remote port 5060, posts an asynchronous receive and starts a timer whose ticks send
 * the request, up to ten times. A reply, the timeout after the tenth send, or a failure each
 * report a ContextResult through ContextFinished, but only the first of these is delivered, and by
 * then the timer and socket have been released.
 */
using GarmeNia;
using OzTelephonePlugin.Log;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace OzTelephonePlugin.Detection
{
    public class Context
    {
        private static Random random = new Random();
        public event EventHandler<ContextResult> ContextFinished;

        /// <summary>
        /// Null until Start creates it and null again after Dispose; TimerElapsed treats null as
        /// the end of probing.
        /// </summary>
        private Timer _timer;
        private int _counter;
        private int _received;

        /// <summary>
        /// Becomes the reported IpAddress; DataReceived sets it to null to exclude a replying
        /// device, which the manager handles like no reply.
        /// </summary>
        private string _remoteAddress;
        private string _localAddress;
        private string _userAgent;

        private UdpClient _udpClient;

        private byte[] _sipPacket;

        private object _lockObj;

        private log4net.ILog _logger;

        public Context(string localAddress, string remoteAddress)
        {
            _remoteAddress = remoteAddress;
            _localAddress = localAddress;
            _userAgent = null;

            _counter = 0;
            _received = 0;

            _udpClient = CreateUDPClient();
            _lockObj = new object();

            _logger = log4net.LogManager.GetLogger("TelefonDetectionPlugin.Context");

            if (_udpClient != null)
            {
                IPEndPoint endpoint = (IPEndPoint)_udpClient.Client.LocalEndPoint;
                // The Via and Contact headers carry the local address and the bound port, so under
                // SIP rules the responses come back to this same socket.
                string sipMessage = string.Format("OPTIONS sip:sipp@{0}:{1} SIP/2.0\r\nVia: SIP/2.0/UDP {2}:{1};branch=z9hG4bKhjhs8ass877\r\nMax-Forwards: 70\r\nTo: <sip:carol@{0}>\r\nFrom: Alice <sip:alice@{2}>;tag=1928301774\r\nUser-Agent: Ozeki PBX\r\nCall-ID: a84b4c76e66710\r\nCSeq: 63104 OPTIONS\r\nContact: <sip:alice@{2}:{1}>\r\nAccept: application/sdp\r\nContent-Length: 0\r\n\r\n",
                _remoteAddress, endpoint.Port, _localAddress);
                _sipPacket = System.Text.Encoding.ASCII.GetBytes(sipMessage);
            }
        }

        /// <summary>
        /// With a 1000 ms interval, sends go out at about 1 s through 10 s, and while _received is
        /// zero the tick at about 11 s reports no response. Later ticks are harmless because
        /// OnContextFinished passes only its first call.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_timer == null || _counter >= 10)
            {
                // end timer
                if (_received == 0)
                {
                    // no response
                    OnContextFinished(new ContextResult(null, null));
                }
            }
            else
            {
                // recall timer
                _counter++;
                this.Send();
            }
        }

        /// <summary>
        /// Call once after construction. Connect fixes the default destination that Send relies on,
        /// and the receive is posted before the timer starts, so it is already waiting when the
        /// first request goes out.
        /// </summary>
        public void Start()
        {
            try
            {
                if (_udpClient == null)
                {
                    OnContextFinished(new ContextResult(null, null));
                    return;
                }
                // config socket
                _udpClient.Connect(_remoteAddress, 5060);

                // receving
                _udpClient.BeginReceive(new AsyncCallback(this.DataReceived), null);

                // start timer
                _timer = new Timer(new Random().Next(800, 1200));
                _timer.Elapsed += this.TimerElapsed;
                _timer.Start();
            }
            catch (Exception)
            {
                OnContextFinished(new ContextResult(null, null));
            }
        }

        /// <summary>
        /// Tries up to 2000 random ports from 2000 to 19999 on the local address and moves on
        /// whenever a bind throws. If every attempt fails it returns null, and Start then reports
        /// no response at once.
        /// </summary>
        private UdpClient CreateUDPClient()
        {
            for (int i = 0; i < 2000; i++)
            {
                try
                {
                    return new UdpClient(_localAddress, random.Next(2000, 20000));
                }
                catch
                {
                    continue;
                }
            }

            return null;
        }

        private void DataReceived(IAsyncResult ar)
        {
            try
            {
                IPEndPoint point = new IPEndPoint(IPAddress.Parse(_remoteAddress), 5060);
                // Throws once Dispose has closed the client, so a late completion ends in the
                // no-response branch.
                Byte[] buffer = _udpClient.EndReceive(ar, ref point);
                string msg = System.Text.Encoding.ASCII.GetString(buffer);                

                // A reply that does not contain SIP is still reported as found, with no user
                // agent.
                if (msg.ToUpperInvariant().Contains("SIP"))
                {
                    try
                    {
                        // Each line keeps its trailing carriage return because only line feeds are
                        // split. Scanning stops at the first line that matches any test, tried in
                        // this order, so a line containing a marker word excludes the device even
                        // if it is also the User-Agent line.
                        var lines = msg.Split('\n');
                        foreach (var line in lines)
                        {
                            if (line.ToUpperInvariant().Contains("PBX"))
                            {
                                _remoteAddress = null;
                                break;
                            }
                            else if (line.ToUpperInvariant().Contains("OZEKI"))
                            {
                                _remoteAddress = null;
                                break;
                            }
                            else if (line.ToUpperInvariant().Contains("3CX"))
                            {
                                _remoteAddress = null;
                                break;
                            }
                            else if (line.ToUpperInvariant().Contains("PHONESYSTEM"))
                            {
                                _remoteAddress = null;
                                break;
                            }
                            else if (line.ToUpperInvariant().Contains("USER-AGENT"))
                            {
                                // Drops the 12-character "User-Agent: " prefix and the final
                                // character; for example "User-Agent: X1\r" (15 chars) gives
                                // Substring(12, 2) = "X1".
                                _userAgent = line.Substring(12, line.Length - 13);
                                break;
                            }
                            else if (line.ToUpperInvariant().Contains("SERVER"))
                            {
                                // Same for the 8-character "Server: ": "Server: Y\r" gives "Y".
                                _userAgent = line.Substring(8, line.Length - 9);
                                break;
                            }
                        }
                    }
                    catch(Exception ex)
                    {                            
                        // A line too short for these substrings ends up here, and the result is
                        // still reported with whatever was already set.
                        ILogEx.LogWithCode(_logger, LogCodes.ErrorParsingResponsePacket, _remoteAddress, ex.Message);
                    }
                }

                OnContextFinished(new ContextResult(_remoteAddress, point.Port, _userAgent));
            }
            catch (Exception)
            {
                OnContextFinished(new ContextResult(null, null));
            }
        }

        public void Send()
        {
            try
            {
                // start packet sending
                _udpClient.Send(_sipPacket, _sipPacket.Length);
            }
            catch(Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorSendingPacket, _remoteAddress, ex.Message);
            }
        }

        /// <summary>
        /// Dispose runs before the handler, so the subscriber only sees the result after the timer
        /// and socket are released.
        /// </summary>
        private void OnContextFinished(ContextResult result)
        {
            // we eliminate thread send doubles
            if (Interlocked.Exchange(ref completed, 1) != 0)//If the result is 0 the thread will send, else, the thread ends the method
            {
                return;
            }

            Dispose();
            var handler = ContextFinished;
            if (handler != null)
            {
                handler(this, result);
            }
        }

        /// <summary>
        /// Kept separate from disposed, so an outside Dispose does not block a later result from
        /// being raised to whatever is still subscribed.
        /// </summary>
        private int completed = 0;
        private int disposed = 0;
        /// <summary>
        /// Called from OnContextFinished and by the manager; the disposed flag makes every call
        /// after the first return at once. Elapsed is unhooked first so later ticks no longer reach
        /// TimerElapsed.
        /// </summary>
        public void Dispose()
        {
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            try
            {
                if (_timer != null)
                {
                    _timer.Elapsed -= this.TimerElapsed;
                    _timer.Dispose();
                    _timer = null;
                }
                if (_udpClient != null)
                {
                    _udpClient.Close();
                }
            }
            catch(Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorDisposureDicoveryContext, ex.Message);
            }
        }
    }
}
