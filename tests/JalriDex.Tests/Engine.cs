using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginTests
{
    /// <summary>
    /// The engine stand-in started in memory, with a plugin's named MEF parts composed around it the
    /// way the service host does (ServiceLocator over a fresh Settings folder).
    /// </summary>
    class Engine : PBXBase
    {
        public Engine() : base(20000, 20100) { base.Start(); }

        public T Get<T>() where T : class { return GetService<T>(); }

        /// <summary>Opens SIP on a free UDP port of 127.0.0.1 and returns the port.</summary>
        public int Listen()
        {
            int port;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            SetListenPort("127.0.0.1", port, Ozeki.Network.TransportType.Udp);
            return port;
        }

        /// <summary>SIP phones register without a password.</summary>
        protected override bool OnAuthenticationRequired(ISIPExtension extension, Ozeki.VoIP.SIP.Authentication.RequestAuthenticationInfo info) { return false; }

        public static Engine Start(params Type[] parts)
        {
            ServiceLocator.ResetServiceResolver();
            string settings = Path.Combine(LocationHelper.InstallDirectory, "Settings");
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);
            var engine = new Engine();
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(ServiceLocator).Assembly), new TypeCatalog(parts)));
            container.ComposeExportedValue(engine.Get<IExtensionContainer>());
            container.ComposeExportedValue(engine.Get<ICallManager>());
            container.ComposeExportedValue(engine.Get<IPBXCallFactory>());
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            return engine;
        }

        /// <summary>Places a call from a test phone to the number and returns the caller's leg.</summary>
        public IPBXCall Call(Phone from, string number)
        {
            Get<IExtensionContainer>().TryAddExtension(from);
            var call = Get<IPBXCallFactory>().CreateServerCall(from, number);
            Get<ICallManager>().RouteCall(call);
            return call;
        }

        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < until)
                Thread.Sleep(20);
            return condition();
        }
    }

    /// <summary>A test phone: an extension that keeps the calls and messages it gets.</summary>
    class Phone : IExtension
    {
        public readonly List<IPBXCall> Calls = new List<IPBXCall>();
        public readonly List<Message> Messages = new List<Message>();
        public bool AutoAnswer;

        public Phone(string id) { ExtensionID = id; }
        public string ExtensionID { get; private set; }
        public string Type { get { return "TestPhone"; } }
        public void OnMessageReceived(Message message) { lock (Messages) Messages.Add(message); }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            lock (Calls) Calls.Add(call);
            if (!AutoAnswer)
                return;
            // Answers once the call rings, as a phone does.
            if (call.CallState.IsRinging())
                call.Answer();
            else
                call.CallStateChanged += (s, e) => { if (e.State.IsRinging()) call.Answer(); };
        }
    }
}
