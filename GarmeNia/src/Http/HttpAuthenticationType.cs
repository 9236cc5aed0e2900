/*
 * Selects HTTP authentication, either none or Basic.
 */
namespace GarmeNia.Http
    {
        public enum HttpAuthenticationType
        {
        None,
        Basic
    }
    }
