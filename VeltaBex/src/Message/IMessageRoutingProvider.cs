/*
 * Maps an Ozeki.VoIP.Message to a MessageDestination; the full type name keeps it apart from the
 * VeltaBex.Message namespace.
 */
using Ozeki.VoIP;

namespace VeltaBex.Message
{
    public interface IMessageRoutingProvider
    {
        MessageDestination GetDestination(Ozeki.VoIP.Message msg);
    }
}
