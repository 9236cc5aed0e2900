/*
 * Exposes an Unhold command that resolves a call through ThirdPartyCallControlHelper.FindSession,
 * from CallId or from the notification context, and resumes it. The command then completes in the
 * same call. A lookup result other than Ok is passed straight back as the command's result.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor.Commands;
using GarmeNia;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    /// <summary>
    /// Resumes a call that is on hold.
    /// </summary>
    class SessionUnholdCommand : AbstractCommand
    {
        [HttpParam("ID of the call to unhold.If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        public override string Name
        {
            get { return "Unhold"; }
        }

        public override string Description
        {
            get { return "Put a call to in-call state again by ID, after it was put on hold by command."; }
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

        public override List<ResponseCodes> Responses
        {
            // CallNotFound is the only extra response code this command declares.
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
            ISession session;
            CommandResult result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out session);
            // A lookup failure returns here, before OnCompleted, so the command is not marked
            // complete on that path.
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            // This acts only from the exact InHold state. Any other state is skipped and still
            // answered with Ok.
            if(session.SessionState == SessionState.InHold)
                session.Unhold();
            // OnCompleted runs whether or not Unhold was called, and no state handler is attached,
            // so the command does not wait for the call to return to the in-call state.
            this.OnCompleted();
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
