/*
 * Helpers for ringing strategies: shuffling a sequence and narrowing a member list to those not
 * taking part in any active session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GroupCaller
{
    public static class StrategyHelpers
    {
        public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
        {
            Random rnd = new Random();
            // Each item gets a random sort key; the result is lazy, so every enumeration draws new
            // keys and gives a new order.
            return source.OrderBy(item => rnd.Next());
        }

        public static List<string> GetAvailableMembers(List<string> members, IEnumerable<ISession> activeSessions)
        {
            // Works on a copy, leaving the caller's list untouched; List.Remove drops only the
            // first occurrence, so a member listed twice stays once after one matching session.
            var availableMembers = new List<string>(members);

            foreach (var session in activeSessions)
            {
                if (availableMembers.Contains(session.CalleeInfo.Owner.ExtensionID))
                {
                    availableMembers.Remove(session.CalleeInfo.Owner.ExtensionID);
                }
                if (availableMembers.Contains(session.CallerInfo.Owner.ExtensionID))
                {
                    availableMembers.Remove(session.CallerInfo.Owner.ExtensionID);
                }
            }
            return availableMembers;
        }
    }
}
