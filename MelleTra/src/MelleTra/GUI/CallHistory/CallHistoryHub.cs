/*
 * Declares an empty SignalR hub for call history with no methods.
 */
using Microsoft.AspNet.SignalR;
using VeltaBex.GUI;
using Ozeki.VoIP.PBX.Session;

namespace MelleTra.GUI.CallHistory
{
    public class CallHistoryHub : Hub
    {
    }
}
