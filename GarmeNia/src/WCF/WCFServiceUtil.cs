/*
 * Runs an action on a fresh channel for contract T and aborts the channel afterwards, even if the
 * action throws.
 */
using System;
using System.ServiceModel;

namespace GarmeNia.WCF
{
    public static class WCFServiceUtil
    {
        public static void Invoke<T>(Action<T> action) where T : class
        {
            using (var client = WCFChannelFactory.CreateChannel<T>())
            {
                action(client.Service);
            }
        }
    }
}
