using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace VeltaBex.GartaTor.Commands.AllSubscriber
{
    /// <summary>
    /// Helpers shared by the commands that act on behalf of an API extension.
    /// </summary>
    public static class CommandHelper
    {
        /// <summary>
        /// The extension named by the command, else the API extension of the context; null when
        /// none is given or the extension is not registered.
        /// </summary>
        public static IExtensionBase SelectApiExtension(string apiExtensionId, CommandContext context)
        {
            if (string.IsNullOrEmpty(apiExtensionId) && context != null)
                apiExtensionId = context.ApiExtensionId;
            if (string.IsNullOrEmpty(apiExtensionId))
                return null;

            var container = ServiceLocator.GetService<IExtensionContainer>();
            return container == null ? null : container.GetExtension(apiExtensionId);
        }
    }
}
