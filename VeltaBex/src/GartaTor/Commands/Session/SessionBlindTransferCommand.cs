/*
 * Blind transfers one party of a call to a target. OnStarted parses TransferorParty into the
 * _party field, then finds the session by CallId or through the context, then asks that session to
 * blind transfer the chosen party to Target. Each helper returns a CommandResult, and any code
 * other than Ok is returned at once. As a result, a bad party is reported before the call is
 * searched for, and OnCompleted runs only after the transfer has been requested.
 */
using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GartaTor.Commands.Session
{
    [GartaTorCommand]
    class SessionBlindTransferCommand : AbstractCommand
    {
        /// <summary>
        /// ParsePartyParam writes this field on each start, and it is read right away to choose the
        /// CallParty. Caller maps to CallParty.Caller; every other value maps to CallParty.Callee.
        /// </summary>
        private SessionParty _party;

        #region Properties
        [HttpParam("ID of the call to transfer from. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.","345fad34")]
        public string CallId { get; set; }

        [HttpParam("The party of the call who will make the transfer. It can be caller or callee.", "caller", true, false)]
        public string TransferorParty { get; set; }

        /// <summary>
        /// Target is passed unchanged to BlindTransfer; OnStarted does not check it.
        /// </summary>
        [HttpParam("Target party of the blind transfer process.", "100",true,true)]
        public string Target { get; set; }
        #endregion

        #region AbstractCommand implementations
        public override string Name
        {
            get { return "BlindTransfer"; }
        }

        public override string Description
        {
            get { return "Attended transfers a call to another call by ID."; }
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
            get { return CommandCategory.ThirdPartyCallControl; }
        }

        /// <summary>
        /// Called when the command has been successfully parsed and is ready for execution. This method blind transfers
        /// the given party of the call to the target.
        /// </summary>
        /// <returns></returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            
            /// Check party parameter.

            var result = ThirdPartyCallControlHelper.ParsePartyParam(TransferorParty, Name, false, out _party);

            // The helper's result is returned as built, so its code and message reach the caller
            // unchanged.
            if (result.Code != (int)ResponseCodes.Ok)
            {
                return result;
            }

            /// Find call.

            ISession call;
            // The context is passed here, unlike the target lookup in the attended transfer, so a
            // reply to a call notification can leave CallId out.
            result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out call);

            if (result.Code != (int)ResponseCodes.Ok)
            {
                return result;
            }
            
            /// Do blind transfer.

            call.BlindTransfer(_party == SessionParty.Caller ? CallParty.Caller : CallParty.Callee, Target);

            /// End.

            OnCompleted(false);

            // Only a run that passed both helper checks and requested the transfer reaches this
            // line.
            return new CommandResult(ResponseCodes.Ok);
        }
        #endregion
    }
}
