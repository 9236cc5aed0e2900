using System;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using log4net.Config;
using GarmeNia;

namespace RenlaLioService
{
    /// <summary>
    /// Runs the server in the console until Ctrl+C, or as a service (Windows service control
    /// manager, or mono-service on Linux).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(LocationHelper.InstallDirectory, "log4net.config")));
            // mono-service hooks ServiceBase.RunService before it calls Main.
            bool monoService = typeof(ServiceBase).GetField("RunService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.GetValue(null) != null;
            if (monoService || (Environment.OSVersion.Platform == PlatformID.Win32NT && !Environment.UserInteractive))
            {
                ServiceBase.Run(new RenlaLioWindowsService());
                return;
            }

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            WaitForUnixSignal(stopped);
            var host = new RenlaLioHost(LocationHelper.InstallDirectory);
            host.Start();
            stopped.WaitOne();
            host.Stop();
        }

        /// <summary>
        /// Under Mono without a terminal, Ctrl+C (SIGINT) and SIGTERM only arrive through
        /// Mono.Posix's UnixSignal, which is looked up at run time so the build needs no Mono.
        /// </summary>
        private static void WaitForUnixSignal(ManualResetEvent stopped)
        {
            var signalType = Type.GetType("Mono.Unix.UnixSignal, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
            if (signalType == null)
                return;
            var signumType = signalType.Assembly.GetType("Mono.Unix.Native.Signum");
            var signals = Array.CreateInstance(signalType, 2);
            signals.SetValue(Activator.CreateInstance(signalType, Enum.ToObject(signumType, 2)), 0);
            signals.SetValue(Activator.CreateInstance(signalType, Enum.ToObject(signumType, 15)), 1);
            new Thread(() =>
            {
                signalType.GetMethod("WaitAny", new[] { signals.GetType() }).Invoke(null, new object[] { signals });
                stopped.Set();
            }) { IsBackground = true }.Start();
        }
    }

    public class RenlaLioWindowsService : ServiceBase
    {
        private RenlaLioHost host;

        public RenlaLioWindowsService()
        {
            ServiceName = "RenlaLioService";
        }

        protected override void OnStart(string[] args)
        {
            host = new RenlaLioHost(LocationHelper.InstallDirectory);
            host.Start();
        }

        protected override void OnStop()
        {
            host.Stop();
        }
    }
}
