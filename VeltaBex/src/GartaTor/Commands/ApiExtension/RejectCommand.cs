/*
 * Rejects the command's call if it is still ringing, then completes. A call in any other state is
 * left alone, but the command still completes and reports Ok.
 */
using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    [GartatorCommand]
    public class RejectCommand : AbstractCommand
    {
        public override string Name
        {
            get { return "Reject"; }
        }

        public override string Description
        {
            get { return "Rejects an incoming call to an API extension. It can be used only as first command in a response."; }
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

        public override CommandResult OnStarted(CommandContext context)
        {
            // A missing context or call gives InappropriateCommand and does not complete the
            // command.
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);
            }
            // Reject only applies while the call rings. An answered or ended call is not touched.
            if (context.Call.CallState.IsRinging())
            {
                context.Call.Reject();
            }

            // Completes synchronously, so the executor can move on to the next command straight
            // away.
            OnCompleted();
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
