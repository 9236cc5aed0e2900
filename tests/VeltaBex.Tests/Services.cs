using System;
using System.ComponentModel.Composition.Hosting;
using GarmeNia;
using GarmeNia.ServiceLocator;

namespace VeltaBex.Tests
{
    /// <summary>
    /// Sets up the service locator as the program does (a MEF container), with the given parts.
    /// </summary>
    internal static class Services
    {
        public static CompositionContainer Start(params Type[] parts)
        {
            var container = new CompositionContainer(new TypeCatalog(parts));
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(container));
            return container;
        }
    }
}
