/*
 * Disposable handler bound to a session id and channel that takes media packets tagged with a
 * codec type.
 */
using System;

namespace OPSSDKPlugin.Managers
{
    interface IThirdPartyMediaHandler: IDisposable
    {
        string SessionId { get; }
        int ChannelId { get; }

        void OnMediaPacketReceived(sbyte codecType, byte[] data);
    }
}
