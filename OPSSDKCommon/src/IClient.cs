/*
 * Contract for a connected remote peer: call named remote methods, send and receive media tagged
 * with channel and codec, and learn when it disconnects.
 */
using System;
using System.Net;
using OPSSDKCommon.Model;

namespace OPSSDKCommon
{
    public interface IClient
    {
        object ClientObj { get; set; }
        IPEndPoint RemoteEndPoint { get; }
        void Invoke(string methodName, params object[] args);

        void Close();
        event EventHandler Disconnected;


        event EventHandler<MediaPacketEventArgs> MediaDataReceived;

        void SendMediaData(int channelId, sbyte codecType, byte[] data);

    }

}
