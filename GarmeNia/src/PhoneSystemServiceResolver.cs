/*
 * Adapts a MEF CompositionContainer to IServiceResolver by forwarding each lookup to the matching
 * container call. It also fills an object's imports from the same container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarmeNia.ServiceLocator;

namespace GarmeNia
{
    public class PhoneSystemServiceResolver : IServiceResolver
    {
        CompositionContainer compositionContainer = null;
        public PhoneSystemServiceResolver(CompositionContainer compositionContainer) {
            this.compositionContainer = compositionContainer;
        }

        public T GetService<T>() where T : class
        {
            // Returns null when nothing exports T; MEF throws if more than one export matches.
            return compositionContainer.GetExportedValueOrDefault<T>();
        }

        public Lazy<T> GetLazyService<T>() where T : class
        {
            // GetExport needs exactly one matching export, unlike GetService, which tolerates
            // none.
            return compositionContainer.GetExport<T>();
        }

        public IEnumerable<T> GetServices<T>() where T : class
        {
            // Yields an empty sequence rather than null when nothing exports T.
            return compositionContainer.GetExportedValues<T>();
        }

        public IEnumerable<Lazy<T>> GetLazyServices<T>() where T : class
        {
            return compositionContainer.GetExports<T>();
        }

        public IEnumerable<Lazy<T, TMetadata>> GetLazyServices<T, TMetadata>() where T : class
        {
            return compositionContainer.GetExports<T, TMetadata>();
        }

        public void Compose(object composable) {
            // Fills the given object's imports from this container; MEF throws if a required
            // import cannot be met.
            AttributedModelServices.ComposeParts(this.compositionContainer, composable);
        }
    }
}
