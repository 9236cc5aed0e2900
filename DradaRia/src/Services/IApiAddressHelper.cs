using System.ComponentModel.Composition;
using System.Linq;
using DradaRia.Config;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;

namespace DradaRia.Services
{
    /// <summary>
    /// Gives the URL the HTTP API listens on.
    /// </summary>
    public interface IApiAddressHelper
    {
        string GetApiAddress();
    }
}

namespace DradaRia.Util
{
    /// <summary>
    /// Builds the API URL from the first listener prefix; a wildcard host ("+" or "*") becomes this machine's address.
    /// </summary>
    [Export(typeof(DradaRia.Services.IApiAddressHelper))]
    class ApiAddressHelper : DradaRia.Services.IApiAddressHelper
    {
        public string GetApiAddress()
        {
            var prefix = ServiceLocator.GetService<IHttpConfigStore>().Settings.Prefixes.FirstOrDefault();
            if (prefix == null)
                return null;
            if (prefix.StartsWith("+") || prefix.StartsWith("*"))
                prefix = (IPAddressInfo.GetIpAddress() ?? "localhost") + prefix.Substring(1);
            return prefix.StartsWith("http") ? prefix : "http://" + prefix;
        }
    }
}
