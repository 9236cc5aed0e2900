using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VeltaBex.GartaTor.Responses;
using GarmeNia.ServiceLocator;
using VeltaBex.GUI;
using GarmeNia.Settings;
using System.IO;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GUI.Extension;
using VeltaBex.Config;

namespace VeltaBex.GartaTor.Commands.Config
{
    internal class AddConfigCommand : AbstractCommand
    {
        #region VARIABLES

        #endregion

        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "AddConfig"; } }

        /// <summary>
        /// Extension type of the configuration XML to be saved. The available extension types can be requested with ListExtensionTypes command.
        /// </summary>
        [HttpParam("Extension type of the configuration XML to be saved. The available extension types can be requested with ListExtensionTypes command.", "SIP", true, false)]
        public string ExtensionType { get; set; }

        /// <summary>
        /// Extension configuration to add to the system. This parameter must be in XML format recognized by the system, and need to be URL encoded.
        /// </summary>
        [HttpParam("Extension configuration to add to the system. This parameter must be in XML format recognized by the system, and need to be URL encoded.", "<Config knownType=\"SIPExtensionInfo\">\n    <AuthorizationName>100</AuthorizationName>\n    <Password>100</Password>\n    <Username>100</Username>\n    <Enabled>false</Enabled>\n    <ID>100</ID>\n    <UserID>user1000</UserID>\n</Config>", true, false)]
        public string ConfigXML { get; set; }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get { return "Adds an extension configuration to the system."; }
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
                return new List<ResponseCodes> { ResponseCodes.InvalidConfig, ResponseCodes.ConfigAlreadyExists };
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
            // A value that arrives wholly entity-encoded is HTML-decoded before deserializing, which
            // turns entities such as "&lt;" back into markup. Raw XML keeps its entities as they are.
            if (ConfigXML != null && !ConfigXML.TrimStart().StartsWith("<"))
                ConfigXML = System.Net.WebUtility.HtmlDecode(ConfigXML);

            IExtensionProviderManager extProviderManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<IExtensionProviderManager>();

            // The extension type picks the serializer's target type. An unknown type is reported
            // as a bad parameter before any parsing.
            Type configType = extProviderManager.GetConfigType(ExtensionType);
            if (configType == null)
                return new CommandResult(ResponseCodes.InvalidParameter, "ExtensionType", this.Name);
            BelraVel serializer = new BelraVel(configType);
            try
            {
                using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(ConfigXML)))
                {
                    object extensionConfig = serializer.Deserialize(stream);
                    IBaseExtensionConfig baseConfig = extensionConfig as IBaseExtensionConfig;
                    // A config that does not implement IBaseExtensionConfig, or that has no ID,
                    // cannot be registered.
                    if (baseConfig == null || String.IsNullOrEmpty(baseConfig.ID))
                        return new CommandResult(ResponseCodes.InvalidConfig, ExtensionType);

                    // The reservation check runs first, so a reserved ID is rejected without
                    // calling AddConfig. Both a reserved ID and a refused add report
                    // ConfigAlreadyExists.
                    if(GarmeNia.ServiceLocator.ServiceLocator.GetService<IReservationContainer>().Contains(baseConfig.ID) ||
                        !extProviderManager.AddConfig(extensionConfig, ExtensionType))
                        return new CommandResult(ResponseCodes.ConfigAlreadyExists);
                }
            }
            catch (Exception)
            {
                return new CommandResult(ResponseCodes.InvalidConfig, ExtensionType);
            }

            OnCompleted(false);
            return new CommandResult(ResponseCodes.Ok);
        }
        #endregion
    }
}
