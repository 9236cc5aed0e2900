/*
 * Call handler contract: Start it, ForceClose it, and Completed reports a bool outcome.
 */
using System;
using GarmeNia.Util;


namespace ElraRio
{
    internal interface ICallHandler
    {
        void Start();
        event EventHandler<GenericEventArgs<bool>> Completed;
        void ForceClose();
        
    }
}
