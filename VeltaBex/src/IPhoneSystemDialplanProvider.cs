/*
 * A dialplan provider that also takes routing interceptors in and out through register and
 * unregister calls.
 */
using Ozeki.Media;
using Ozeki.VoIP.PBX.Dialplan;

namespace VeltaBex
{
    public interface IPhoneSystemDialplanProvider : IDialplanProvider
    {
        void RegisterInterceptor(ICallRoutingInterceptor routingInterceptor);
        void UnregisterInterceptor(ICallRoutingInterceptor routingInterceptor);
    }
}
