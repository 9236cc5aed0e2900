/*
 * Hangs up a session for the HTTP command API. ThirdPartyCallControlHelper.FindSession resolves
 * the target from CallId or the command context and supplies the error result when that fails.
 * Once a session is found, the command completes at once and reports Ok.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor;
using GarmeNia;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionHangupCommand : AbstractCommand
    {
        [HttpParam("ID of the call to hangup. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        public override string Name
        {
            get { return "Hangup"; }
        }

        public override string Description
        {
            get { return "Hangs up a call in progress by ID."; }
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
            // Any non-Ok result from the lookup is passed back unchanged, and OnCompleted is not
            // raised on that path.
            CommandResult result = ThirdPartyCallControlHelper.FindSession(context, CallId, this.Name, out session);
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            // A session that is no longer in call is left alone, but the command still reports Ok,
            // so hanging up an already finished call is not an error.
            if(session.SessionState.IsInCall())
                session.CloseWithHangUp();
            this.OnCompleted();
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
