/*
 * Forwards a live session to another number for the HTTP command API. The target session comes
 * from an explicit CallId looked up in the call manager's session container or, when CallId is
 * empty, from the session carried by the command context. OnStarted resolves the session, asks it
 * to forward to Destination and returns the result in the same call.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionForwardCall : AbstractCommand
    {
        /// <summary>
        /// Resolved once from the service locator in the constructor and used only to look up
        /// sessions by ID.
        /// </summary>
        private ICallManager callManager;

        public SessionForwardCall()
        {
            callManager = ServiceLocator.GetService<ICallManager>();
        }

        [HttpParam("The ID of the call which will be forwarded. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        [HttpParam("The number where the call will be forwarded to.", "500", true, false)]
        public string Destination { get; set; }

        public override string Name
        {
            get { return "Forward"; }
        }

        public override string Description
        {
            get { return "Forward a call by ID to another number during it's not answered."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.ThirdPartyCallControl;
            }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes> { ResponseCodes.CallNotFound }; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            ISession session = null;
            // An empty or null CallId means the command answers a call notification, so the
            // session must come from the context. With neither an ID nor a context session, the
            // result is InvalidParameter for "callid", returned before OnCompleted is raised.
            if (string.IsNullOrEmpty(this.CallId))
            {
                if(context != null)
                    session = context.Session;
                if(session == null)
                    return new CommandResult(ResponseCodes.InvalidParameter, "callid", "Forward");
            }
            else
                session = callManager.SessionContainer.GetSession(this.CallId);
            CommandResult result;
            if (session == null)
                result = new CommandResult(ResponseCodes.CallNotFound, CallId);
            else
            {
                // Destination is passed through as given; no check on it is made here.
                session.Forward(this.Destination);
                result = new CommandResult(ResponseCodes.Ok);
            }
            // Raised for both the not-found and the forwarded outcome, so the command is marked
            // complete whenever it got past parameter checking.
            this.OnCompleted();
            return result;
        }
    }
}
