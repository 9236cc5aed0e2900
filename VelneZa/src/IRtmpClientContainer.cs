/*
 * Declares the registry contract for connected RTMP clients: register and unregister them, kick
 * one by remote address, enumerate them, and raise events when a client is added, removed or
 * changes state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using VelneZa.Client.Clients;
using VelneZa.Client.Call;

using Ozeki.VoIP;
using GarmeNia;
using log4net;
using VelneZa.Log;
using GarmeNia.ServiceLocator;

namespace VelneZa
{
    interface IRtmpClientContainer
    {
        event EventHandler<VoIPEventArgs<RTMPClient>> RtmpClientStateChanged;
        event EventHandler<VoIPEventArgs<RTMPClient>> RtmpClientAdded;
        event EventHandler<VoIPEventArgs<RTMPClient>> RtmpClientRemoved;
        
        void Register(RTMPClient rtmpClient);
        void Unregister(RTMPClient rtmpClient);
        void Kick(string remoteAddress);

        IEnumerable<RTMPClient> GetRtmpClients();
    }
}
