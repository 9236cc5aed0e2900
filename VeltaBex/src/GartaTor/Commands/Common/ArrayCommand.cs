using System;
using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Common
{
    internal class ArrayCommand : AbstractCommand
    {
        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "Array"; } }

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

        /// <summary>
        /// Gets a list of response codes.
        /// </summary>
        public override List<ResponseCodes> Responses { get { return new List<ResponseCodes>(); } }

        /// <summary>
        /// Gets the command category.
        /// </summary>
        public override CommandCategory Category { get { return CommandCategory.Misc; } }

        /// <summary>
        /// Name of the context list to set. The list's contents come from Items, not from a
        /// parameter.
        /// </summary>
        [HttpParam("","", true, true)]
        public string ID { get; set; }

        public List<Object> Items { get; set; }

        /// <summary>
        /// Should be called when the command started.
        /// </summary>
        /// <param name="context">Context of command.</param>
        /// <returns>State of command.</returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            // When Items is null, the command leaves the context untouched but still reports Ok.
            if (Items != null)
                context.SetArray(ID, Items);

            OnCompleted(false);
            return new CommandResult(ResponseCodes.Ok);
        }

        #endregion
    }
}
