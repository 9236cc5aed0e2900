using System.Net;

namespace DradaRia.HttpListener
{
    /// <summary>
    /// Decides from the allow/deny lists whether a remote address may use the HTTP API.
    /// </summary>
    public interface IHttpClientFilter
    {
        bool IsAllowed(IPAddress remoteAddress);
    }
}
