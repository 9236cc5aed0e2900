using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenvoNo.Tests
{
    /// <summary>
    /// Composes the named parts of GarmeNia, VeltaBex and ZenvoNo the way the service host does
    /// (MEF + ServiceLocator), over an empty Settings folder.
    /// </summary>
    static class Pbx
    {
        public static CompositionContainer Start(IEnumerable<Type> zenvoNoParts, params string[] veltaBexParts)
        {
            ServiceLocator.ResetServiceResolver();
            string settings = Path.Combine(LocationHelper.InstallDirectory, "Settings");
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);

            var names = new HashSet<string>(zenvoNoParts.Select(t => t.FullName).Concat(veltaBexParts));
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(ServiceLocator).Assembly),
                new AssemblyCatalog(typeof(VeltaBex.IReservationContainer).Assembly).Filter(p => names.Contains(PartType(p))),
                new AssemblyCatalog(typeof(global::ZenvoNo.SIPRegAuthManager).Assembly).Filter(p => names.Contains(PartType(p))));
            var container = new CompositionContainer(catalog);
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            return container;
        }

        /// <summary>
        /// Composes all of GarmeNia, VeltaBex and ZenvoNo (and a plugin's parts, if given), lets the test
        /// configure the stores, then starts the PBX module as the service host does.
        /// </summary>
        public static global::ZenvoNo.ZenvoNo StartModule(Action configure = null, params Type[] pluginParts)
        {
            var container = Start(typeof(global::ZenvoNo.ZenvoNo).Assembly.GetTypes(),
                typeof(VeltaBex.IReservationContainer).Assembly.GetTypes().Select(t => t.FullName).ToArray());
            ((AggregateCatalog)container.Catalog).Catalogs.Add(new TypeCatalog(pluginParts));
            if (configure != null)
                configure();
            var pbx = container.GetExportedValues<ICoreService>().OfType<global::ZenvoNo.ZenvoNo>().Single();
            pbx.Start();
            return pbx;
        }

        private static string PartType(System.ComponentModel.Composition.Primitives.ComposablePartDefinition part)
        {
            return ReflectionModelServices.GetPartType(part).Value.FullName;
        }
    }

    /// <summary>An extension of the PBX itself that lets its calls ring and keeps its calls and messages.</summary>
    class Phone : IExtension
    {
        public readonly List<IPBXCall> Calls = new List<IPBXCall>();
        public readonly List<Message> Received = new List<Message>();
        public Phone(string id, string type = "Desk") { ExtensionID = id; Type = type; }
        public IPBXCall Call { get { return Calls.Last(); } }
        public string ExtensionID { get; private set; }
        public string Type { get; private set; }
        public void OnCalled(IPBXCall call, IncomingCallParams callParams) { lock (Calls) Calls.Add(call); }
        public void OnMessageReceived(Message message) { Received.Add(message); }
    }
}
