/*
 * Drives a serial LCD that shows CPU use, free disk space, the number of active calls from an HTTP
 * API, the newest call seen and the current time. Start opens the port once on a background task
 * and then starts a timer. On each tick, under a lock, the timer is stopped, the port is reopened
 * if it is closed, the display is redrawn and the timer is restarted. Ticks come every 10 seconds
 * while the port is closed and every second once it is open, and a failed write closes the port
 * and returns to the slower rate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Threading.Tasks;
using System.Timers;
using System.Xml.Serialization;
using CyvaTec.HttpApiModels;

namespace CyvaTec
{
    class LcdDisplayUpdater
    {
        private const int updateSeconds = 1;
        private const int openRetrySeconds = 10;

        private readonly string port;
        private readonly string httpApiAddress;
        private Timer timer;
        private SerialPort lcdPort;
        /// <summary>
        /// Newest call by StartTime seen across all redraws; it stays on the display after the call
        /// ends.
        /// </summary>
        private CallInfo lastCall;
        private PerformanceCounter cpuUsagePerfCounter;
        private PerformanceCounter memoryUsagePerfCounter;
        /// <summary>
        /// Guards the port, the timer and the started flag between timer ticks and Start or Stop.
        /// </summary>
        private object sync;
        private bool started = false;
        /// <summary>
        /// Lets only the first failed open be logged, so the 10-second retries do not flood the
        /// log.
        /// </summary>
        private bool firstOpenAttempt = true;

        public LcdDisplayUpdater(string port, string httpApiAddress)
        {
            this.port = port;
            this.httpApiAddress = httpApiAddress;
            timer = new Timer(openRetrySeconds * 1000);
            timer.Elapsed += UpdateLcdTimerElapsed;
            // Both counters watch one fixed process instance by name, and they are read through
            // methods that report 0 whenever the counter throws.
            cpuUsagePerfCounter = new PerformanceCounter("Process", "% Processor Time", "RenlaLioService");
            memoryUsagePerfCounter = new PerformanceCounter("Process", "Working Set - Private", "RenlaLioService");
            sync = new object();
        }

        private void UpdateLcdTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (sync)
            {
                // Stopping the timer first keeps a slow redraw from overlapping the next tick,
                // since Elapsed fires on pool threads.
                timer.Stop();
                if (!OpenPort())
                {
                    timer.Start();
                    return;
                }

                UpdateLcd();
                timer.Start();
            }
        }

        private void UpdateLcd()
        {
            GetMemoryUsage();
            var diskFreeSpace = GetDiskFreeGb();
            var cpuInUsage = GetCpuUsage();
            var activeCalls = GetActiveCalls();
            // lastCall only ever moves to a later StartTime; an empty list leaves it unchanged, so
            // the display keeps the last known call, or shows none if there never was one.
            foreach (var activeCall in activeCalls)
            {
                if (lastCall == null)
                {
                    lastCall = activeCall;
                }
                if (activeCall.StartTime > lastCall.StartTime)
                {
                    lastCall = activeCall;
                }
            }

            try
            {
                // Each write is one display text: a leading digit from 0 to 3, the text, then a
                // carriage return.
                lcdPort.Write("0" + "CPU: " + cpuInUsage + "% Disk: " + diskFreeSpace + "G\r");
                lcdPort.Write("1" + "Active calls: " + activeCalls.Count + "\r");
                if (lastCall == null)
                {
                    lcdPort.Write("2" + "Last: none\r");
                }
                else
                {
                    lcdPort.Write("2" + "Last: " + lastCall.CallerId + "->" + lastCall.CalleeDialed + "\r");
                }
                lcdPort.Write("3" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r");
            }
            catch (System.Exception)
            {
                // A failed write returns to the slow retry rate and discards the port, so the next
                // tick opens a new one.
                timer.Interval = openRetrySeconds * 1000;
                try
                {
                    lcdPort.Dispose();
                }
                catch (System.Exception)
                {
                }
                lcdPort = null;
            }

        }

        private List<CallInfo> GetActiveCalls()
        {
            try
            {
                // Sends a GET for ListActiveCalls to the configured host and parses the XML reply;
                // any exception, a missing stream or an unexpected root gives an empty list, so
                // the display shows 0 calls.
                var request = WebRequest.Create("http://" + httpApiAddress + "/?command=ListActiveCalls");
                using (var response = request.GetResponse())
                {
                    var stream = response.GetResponseStream();
                    if (stream == null)
                    {
                        return new List<CallInfo>();
                    }
                    XmlSerializer serializer = new XmlSerializer(typeof(ListActiveCallsResult));
                    var result = serializer.Deserialize(stream) as ListActiveCallsResult;
                    if (result == null)
                    {
                        return new List<CallInfo>();
                    }

                    return result.ActiveCalls;
                }

            }
            catch (System.Exception)
            {
            }
            return new List<CallInfo>();
        }

        private int GetCpuUsage()
        {
            try
            {
                var value = cpuUsagePerfCounter.NextValue();
                if (value > 0)
                {
                    // The counter can exceed 100 on several cores, so the reading is divided and
                    // capped; for example, a raw 250 on 8 cores shows 31 after rounding. The first
                    // NextValue call returns 0.
                    value = value / Environment.ProcessorCount;
                    if (value > 100)
                    {
                        value = 100;
                    }
                }
                return (int)Math.Round(value);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        private int GetDiskFreeGb()
        {
            try
            {
                var drives = DriveInfo.GetDrives();
                if (drives.Length == 0)
                {
                    return 0;
                }
                // Uses whichever drive DriveInfo lists first; the bytes are divided by 1024 three
                // times and truncated, so 53,687,091,200 shows 50. A drive that is not ready
                // throws and shows 0.
                return (int)(drives[0].TotalFreeSpace / 1024 / 1024 / 1024);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        private int GetMemoryUsage()
        {
            try
            {
                // Converts bytes to whole megabytes; for example, 209,715,200 becomes 200.
                var sizeMb = Convert.ToInt32(memoryUsagePerfCounter.NextValue()) / 1024 / 1024;
                memoryUsagePerfCounter.Dispose();
                return sizeMb;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        private bool OpenPort()
        {
            // An open port is reused; otherwise a new port is built on each attempt at 115200
            // baud, 8 data bits, no parity and one stop bit.
            if (lcdPort != null && lcdPort.IsOpen)
            {
                return true;
            }
            var isOpened = false;
            try
            {
                lcdPort = new SerialPort(port, 115200, Parity.None, 8, StopBits.One);
                Log.Logger.Instance.LogFormat("Open LCD display on port " + lcdPort.PortName);
                lcdPort.Open();
                Log.Logger.Instance.LogFormat("LCD display opened on port " + lcdPort.PortName);
                isOpened = true;
                timer.Interval = updateSeconds * 1000;
            }
            catch (System.Exception)
            {
                if (firstOpenAttempt)
                {
                    Log.Logger.Instance.LogFormat("Failed to open LCD display port on " + port);
                }

                // Leaving lcdPort null makes the next tick try again.
                lcdPort = null;
            }

            firstOpenAttempt = false;
            return isOpened;
        }

        public void Stop()
        {
            lock (sync)
            {
                // Stop does nothing unless Start has run, and repeated calls are ignored.
                if (!started)
                {
                    return;
                }
                started = false;
                Log.Logger.Instance.Log("Stop LCD display updater");
                timer.Stop();
                if (lcdPort != null)
                {
                    if (lcdPort.IsOpen)
                    {
                        lcdPort.Close();
                    }
                    lcdPort.Dispose();
                }
                cpuUsagePerfCounter.Dispose();
                memoryUsagePerfCounter.Dispose();
            }
        }

        public void Start()
        {
            lock (sync)
            {
                if (started)
                {
                    return;
                }
                started = true;
                Log.Logger.Instance.Log("Start LCD display updater");

                // Starts in retry mode, and OpenPort shortens the interval if the port opens. The
                // first open and redraw run on a task, so Start returns without waiting for the
                // serial port or the HTTP call.
                timer.Interval = openRetrySeconds * 1000;
                Task.Factory.StartNew(() =>
                    {
                        if (!OpenPort())
                        {
                            timer.Start();
                            return;
                        }

                        UpdateLcd();
                        timer.Start();
                    });
            }
        }
    }
}
