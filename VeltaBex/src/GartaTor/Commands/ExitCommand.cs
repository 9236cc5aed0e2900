/*
 * Exit is a script command with no parameters and no work of its own: starting it signals
 * completion and returns Ok. Its metadata lists no response codes of its own and files it under
 * Misc.
 */
#region Using Directives

using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;

#endregion

namespace VeltaBex.GartaTor.Commands
{
    /// <summary>
    /// Ends the running script; Ok is returned after the command has completed.
    /// </summary>
    [GartaTorCommand] 
    class ExitCommand : AbstractCommand
    {
        public override string Name
        {
            get { return "Exit"; }
        }

        public override string Description
        {
            get { return "Permanently exit from the execution of the GartaTor script."; }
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
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            // This list is empty because the only result OnStarted gives is Ok.
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.Misc; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // Signalling completion is the command's whole action. False is passed here as in the
            // other commands.
            OnCompleted(false);
             

            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
