using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using VeltaBex.GartaTor.Responses;
using GarmeNia.Settings;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Config
{
    internal class ListExtensionsCommand : AbstractCommand
    {
        #region VARIABLES

        #endregion

        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "ListExtensions"; } }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get { return "Lists configured extensions the system."; }
        }

        /// <summary>
        /// Gets whether command supports request.
        /// </summary>
        public override bool RequestSupported { get { return true; } }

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
        public override CommandCategory Category { get { return CommandCategory.SystemConfiguration; } }

        /// <summary>
        /// Should be called when the command started.
        /// </summary>
        /// <param name="context">Context of command.</param>
        /// <returns>State of command.</returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            List<ExtensionSummary> configs = new List<ExtensionSummary>();
            IExtensionProviderManager extProviderManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<IExtensionProviderManager>();
            // Builds one summary per extension returned by the provider manager, in the order it
            // gives them. No extensions gives an empty list.
            foreach (ExtensionInfo extInfo in extProviderManager.GetExtensionInfos())
            {
                configs.Add(new ExtensionSummary(extInfo));
            }

            OnCompleted(false);
            return new ListExtensionsResult(configs);
        }

        #endregion
    }
}
