using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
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

        private static string PartType(System.ComponentModel.Composition.Primitives.ComposablePartDefinition part)
        {
            return ReflectionModelServices.GetPartType(part).Value.FullName;
        }
    }
}
