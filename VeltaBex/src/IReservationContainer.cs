/*
 * Tells whether a user ID is reserved and lists all reserved IDs.
 */
using System.Collections.Generic;

namespace VeltaBex
{
    public interface IReservationContainer
    {
        bool Contains(string userId);

        List<string> GetReservedIDs();
    }
}
