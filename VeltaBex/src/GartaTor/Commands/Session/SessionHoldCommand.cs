/*
 * Exposes a Hold command that resolves a call through ThirdPartyCallControlHelper.FindSession,
 * from CallId or from the notification context, and holds it. The command then completes at once.
 * A failed lookup result is returned unchanged, and OnCompleted is raised only after a session was
 * found.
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
    /// <summary>
    /// Puts a call on hold, but only when it is exactly in the InCall state.
    /// </summary>
    class SessionHoldCommand : AbstractCommand
    {
        [HttpParam("ID of the call to hold. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        public override string Name
        {
            get { return "Hold"; }
        }

        public override string Description
        {
            get { return "Put on hold a call which is in in-call state by ID."; }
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

        /// <summary>
        /// CallNotFound is the one extra response code this command declares.
        /// </summary>
        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes> { ResponseCodes.CallNotFound }; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            ISession session;
            CommandResult result = ThirdPartyCallControlHelper.FindSession(context, CallId, this.Name, out session);
            // On any non-Ok lookup result the command returns early, without holding anything and
            // without raising OnCompleted.
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            // Any other state, including a call already on hold, is skipped without error and
            // still answered with Ok.
            if(session.SessionState == SessionState.InCall)
                session.Hold();
            // Completion is raised before returning and no state handler is attached, so the
            // command does not wait for the call to reach the on-hold state.
            this.OnCompleted();
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
