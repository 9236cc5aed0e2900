/*
 * Defines service lookup: a single export or all exports of a type, eager or lazy, optionally with
 * metadata, plus Compose to fill an object's imports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

namespace GarmeNia.ServiceLocator
{
    public interface IServiceResolver
    {
        T GetService<T>() where T : class;

        Lazy<T> GetLazyService<T>() where T : class;

        IEnumerable<T> GetServices<T>() where T : class;

        IEnumerable<Lazy<T>> GetLazyServices<T>() where T : class;

        IEnumerable<Lazy<T, TMetadata>> GetLazyServices<T, TMetadata>() where T : class;

        void Compose(object composable);
    }
}
