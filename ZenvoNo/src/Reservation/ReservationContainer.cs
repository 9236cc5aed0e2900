using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VeltaBex;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.Reservation
{
    /// <summary>
    /// Gathers the reserved IDs of every exported IReservationDataProvider, asked afresh on each
    /// call so that the answer follows the providers' current state.
    /// </summary>
    [Export(typeof(IReservationContainer))]
    class ReservationContainer : IReservationContainer
    {
        public bool Contains(string userId)
        {
            return GetReservedIDs().Contains(userId);
        }

        public List<string> GetReservedIDs()
        {
            return ServiceLocator.GetServices<IReservationDataProvider>()
                .SelectMany(provider => provider.GetReservedIDs() ?? new List<string>())
                .Distinct()
                .ToList();
        }
    }
}
