/*
 * Supplies the list of reserved IDs.
 */
using System.Collections.Generic;

namespace VeltaBex
{
    public interface IReservationDataProvider
    {
        List<string> GetReservedIDs();
    }
}
