/*
 * Keeps a set of excluded integer log codes and lets more be added.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace GarmeNia.Util.Log
{
    public interface IDbLogConfigurator
    {
        IEnumerable<int> ExcludedLogCodes { get; }

        void AddExcludedLogCode(int logCode);
    }
}
