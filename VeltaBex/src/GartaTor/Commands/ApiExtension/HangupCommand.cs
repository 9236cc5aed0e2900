/*
 * Hangs up the call in the current context and finishes at once: OnStarted rejects a missing
 * context or call, ends the call, signals completion and returns Ok.
 */
using System.Collections.Generic;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public class HangupCommand : AbstractCommand
    {
        #region Properties

        public override string Name
        {
            get { return "Hangup"; }
        }

        public override string Description
        {
            get { return "Hangs up the current API extension call."; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        #endregion

        public override CommandResult OnStarted(CommandContext context)
        {
            // The call is checked here even though NeedCall is true, so a missing call returns a
            // result instead of failing on HangUp.
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, new[] { Name });
            }

            context.Call.HangUp();
            // Completion is signalled before the result is returned, since nothing is left to wait
            // for.
            OnCompleted(false);
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
