/*
 * Declares a call handler whose only member reports when its handling ends.
 */
using System;

namespace JalriDex
{
    internal interface IEchoCallHandler
    {
        event EventHandler Completed;
    }
}
