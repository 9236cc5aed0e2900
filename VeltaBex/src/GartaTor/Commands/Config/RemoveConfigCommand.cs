/*
 * Removes one extension configuration through the API by passing ExtensionId to the extension
 * provider manager, which is fetched from the service locator when OnStarted runs. The manager's
 * boolean answer chooses the result. False returns ConfigNotFound carrying the ID. True marks the
 * command completed and returns Ok.
 */
#region Using Directives

using System.Collections.Generic;
using VeltaBex.GUI.Extension;
using VeltaBex.GartaTor.Commands.ApiExtension;
using GarmeNia.ServiceLocator;

#endregion

namespace VeltaBex.GartaTor.Commands.Config
{
    /// <summary>
    /// Removes an extension configuration by its ID; a missing ID gives ConfigNotFound and the
    /// command is not completed.
    /// </summary>
    [GartaTorCommand]
    class RemoveConfigCommand : AbstractCommand
    {
        public override string Name
        {
            get
            {
                return "RemoveConfig";
            }
        }

        [HttpParam("ID of the extension which configuration will be deleted.", "100", true)]
        public string ExtensionId { get; set; }

        public override string Description
        {
            get
            {
                return "Removes an extension configuration from the system.";
            }
        }

        public override bool RequestSupported
        {
            get
            {
                return true;
            }
        }

        public override bool ResponseSupported
        {
            get
            {
                return false;
            }
        }

        public override bool NeedCall
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ConfigNotFound is the only error code OnStarted itself builds. Exceptions thrown by the
        /// manager are not caught here.
        /// </summary>
        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>
            {
                ResponseCodes.ConfigNotFound,
            }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.SystemConfiguration; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // The manager is looked up on each start rather than in a constructor, so the service
            // only has to be registered by the time the command runs.
            var manager = ServiceLocator.GetService<IExtensionProviderManager>();
            // The ID is passed through unchecked, so an empty or null ID reaches the manager and
            // is answered by it.
            if(!manager.RemoveConfig(ExtensionId))
            {
                return new CommandResult(ResponseCodes.ConfigNotFound, ExtensionId);
            }

            // Completion is signalled only on the success path, just before the Ok result is
            // built.
            OnCompleted(false);

            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
