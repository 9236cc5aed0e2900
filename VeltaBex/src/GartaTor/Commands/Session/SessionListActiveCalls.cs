/*
 * Reports every session the call manager currently lists as active. OnStarted walks
 * callManager.ActiveSessions, wraps each session in a CallInfo, marks the command completed and
 * returns the list inside a ListActiveCallsResult. It takes no parameters and is not offered as a
 * response command.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor.Responses;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionListActiveCalls : AbstractCommand
    {
        private ICallManager callManager;

        public SessionListActiveCalls()
        {
            callManager = ServiceLocator.GetService<ICallManager>();
        }

        public override string Name
        {
            get { return "ListActiveCalls"; }
        }

        public override string Description
        {
            get { return "List calls in progress in the system with detailed information."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
        }

        public override bool ResponseSupported
        {
            get { return false; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes> { ResponseCodes.CallNotFound }; }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.ThirdPartyCallControl;
            }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // With no active sessions the loop adds nothing, and an empty list is returned in the
            // result rather than an error.
            List<CallInfo> calls = new List<CallInfo>();
            foreach (ISession session in callManager.ActiveSessions)
            {
                calls.Add(new CallInfo(session));
            }
            // Completion is raised before the result object is returned, since no asynchronous
            // work remains.
            this.OnCompleted();
            return new ListActiveCallsResult(calls);
        }
    }
}
