/*
 * Joins two existing calls by attended transfer. OnStarted looks up the transferred session and
 * then the target session, each through ThirdPartyCallControlHelper.FindSession. When a lookup is
 * not Ok it returns the helper's result unchanged. Only when both sessions are found does it ask
 * the transferred session to transfer to the target's SessionID.
 */
using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GartaTor.Commands.Session
{
    [GartaTorCommand]
    class SessionAttendedTransferCommand : AbstractCommand
    {
        #region Properties
        [HttpParam("The ID of the call who will be transferred. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34")]
        public string TransferredCallId { get; set; }

        [HttpParam("The ID of the call where the participant will be transferred to.", "345fad34", true)]
        public string TargetCallId { get; set; }

        #endregion

        #region AbstractCommand implementations
        public override string Name
        {
            get { return "AttendedTransfer"; }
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
        /// Called when the command has been successfully parsed and is ready for execution. This method transfers
        /// the given call to the target call.
        /// </summary>
        /// <returns></returns>
        public override CommandResult OnStarted(CommandContext context)
        {

            /// Find transferred session.

            ISession transferred;
            // Only this lookup receives the context; the parameter text says the transferred call
            // ID may be omitted when the command answers a call notification.
            CommandResult result = ThirdPartyCallControlHelper.FindSession(context, TransferredCallId, Name, out transferred);

            // Code holds the response code as an int, so Ok is cast for the comparison; any other
            // code stops the command before the target is looked up.
            if (result.Code != (int)ResponseCodes.Ok)
            {
                return result;
            }

            /// Find targetted session.

            ISession target;
            // The target is always resolved from TargetCallId alone, since null is passed in place
            // of the context.
            result = ThirdPartyCallControlHelper.FindSession(null, TargetCallId, Name, out target);

            if (result.Code != (int)ResponseCodes.Ok)
            {
                return result;
            }

            /// Do the transfer.

            transferred.AttendedTransfer(target.SessionID);

            /// End.

            OnCompleted(false);

            // Reached only after both lookups succeeded and the transfer call returned.
            return new CommandResult(ResponseCodes.Ok);
        }

        #endregion
    }
}
