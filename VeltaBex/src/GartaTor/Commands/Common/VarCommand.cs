using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Common
{
    internal class VarCommand : AbstractCommand
    {
        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "Var"; } }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get { return "TODO"; }
        }

        /// <summary>
        /// Gets whether command supports request.
        /// </summary>
        public override bool RequestSupported { get { return false; } }

        /// <summary>
        /// Gets whether command supports response.
        /// </summary>
        public override bool ResponseSupported { get { return false; } }

        /// <summary>
        /// Gets whether the command will require a call.
        /// </summary>
        public override bool NeedCall { get { return false; } }

        [HttpParam("", "", true, false)]
        public string ID { get; set; }

        [HttpParam("", "", true, true)]
        public string Value { get; set; }

        /// <summary>
        /// Gets a list of response codes.
        /// </summary>
        public override List<ResponseCodes> Responses { get { return new List<ResponseCodes>(); } }

        /// <summary>
        /// Gets the command category.
        /// </summary>
        public override CommandCategory Category { get { return CommandCategory.Misc; } }

        /// <summary>
        /// Should be called when the command started.
        /// </summary>
        /// <param name="context">Context of command.</param>
        /// <returns>State of command.</returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            // Sets or overwrites the variable in the shared context, so later commands in the same
            // context see the new value.
            context.SetVar(ID, Value);
            OnCompleted(false);
            return new CommandResult(ResponseCodes.Ok);
        }

        #endregion
    }
}
