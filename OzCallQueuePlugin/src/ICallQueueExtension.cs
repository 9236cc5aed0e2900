/*
 * Contract for a call queue extension that exposes its member numbers and ringing strategy and
 * takes a replacement configuration through Modify.
 */
using System.Collections.Generic;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using Ozeki.VoIP.PBX.Extensions;

namespace OzCallQueuePlugin
{
    public interface ICallQueueExtension : IExtension, IMainCallGetter
    {
        List<string> Members { get; }

        CallQueueRingingStrategyType RingingStrategy { get; }

        void Modify(CallQueueConfig config);
    }
}
