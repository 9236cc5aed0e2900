/*
 * Keys that the HTTP provider's constructor looks up in ProviderConfig.Parameters to read its
 * method, URL, authentication mode and credentials.
 */
using GarmeNia.Http;
using VelraVia.Model;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.Http.Context;
using VelraVia.Config.Providers;

namespace VelraVia.Providers.HTTP
{
    class HttpAddressbookProviderParams
    {
        public const string MethodType = "methodtype";
        public const string Url = "url";
        public const string AuthenticationMode = "authenticationmode";
        public const string Username = "username";
        public const string Password = "password";
    }
}
