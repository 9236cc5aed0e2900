using System.Collections.Generic;
using System.Linq;
using VeltaBex.GartaTor.Responses;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex.GUI;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GUI.Extension;

namespace VeltaBex.GartaTor.Commands.Config
{
    internal class GetConfigCommand : AbstractCommand
    {
        #region VARIABLES

        #endregion

        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "GetConfig"; } }

        /// <summary>
        /// ID of the extension which configuration will be requested.
        /// </summary>
        [HttpParam("ID of the extension which configuration will be requested.", "100", true, false)]
        public string ExtensionId { get; set; }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get { return "Gets an extension configuration from the system. In the response the configuration XML for the given extension will be returned between the Config nodes."; }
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
        public override List<ResponseCodes> Responses 
        { 
            get 
            {
                return new List<ResponseCodes> { ResponseCodes.ConfigNotFound };
            } 
        }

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
            IExtensionProviderManager extProviderManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<IExtensionProviderManager>();
            // The result is a null config when the ID is unknown, and that is reported as
            // ConfigNotFound with the ID.
            object config = extProviderManager.GetConfig(ExtensionId);

            if (config == null)
                return new CommandResult(ResponseCodes.ConfigNotFound, ExtensionId);

            // Completes before returning; the config goes back in the result object.
            OnCompleted(false);
            return new GetConfigResult(config);
        }

        #endregion
    }
}
