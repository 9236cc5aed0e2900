/*
 * Exception for settings store failures. NotFound marks not-found cases and is false unless set by
 * the caller.
 */
using System;

namespace GarmeNia
{
    [Serializable()]
    public class SettingsStoreException : System.Exception
    {
        public bool NotFound = false;


        public SettingsStoreException(string message, bool notFound = false)
            : base(message)
        {
            this.NotFound = notFound;
        }
    }
}
