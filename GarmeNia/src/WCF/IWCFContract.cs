/*
 * Describes a WCF service by its implementation type, its contract type and a per-call flag.
 */
using System;

namespace GarmeNia.WCF {
    public interface IWCFContract {
        Type WCFServiceType { get; }
        Type WCFContractType { get; }
        bool PerCall { get; }
    }
}
