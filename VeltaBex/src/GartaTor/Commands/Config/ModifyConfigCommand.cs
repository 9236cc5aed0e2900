/*
 * Replaces an existing extension configuration with one parsed from XML sent in the request.
 * OnStarted asks the extension provider manager for the configuration type that matches
 * ExtensionType. It creates an instance of that type to set up a BelraVel, deserializes the UTF-8
 * bytes of ConfigXML, and hands the resulting object to ModifyConfig. An unknown type gives
 * InvalidParameter, a false from ModifyConfig gives ConfigNotFound, and any exception inside the
 * try, from parsing or from the update, gives InvalidConfig. OnCompleted is reached only after a
 * successful update.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VeltaBex.GUI.Extension;
using VeltaBex.GartaTor.Commands.ApiExtension;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

#endregion

namespace VeltaBex.GartaTor.Commands.Config
{
    [GartaTorCommand]
    class ModifyConfigCommand : AbstractCommand
    {
        public override string Name
        {
            get
            {
                return "ModifyConfig";
            }
        }

        [HttpParam("Extension type of the configuration XML to be modified. The available extension types can be requested with ListExtensionTypes command.", "SIP", true)]
        public string ExtensionType { get; set; }

        [HttpParam("Extension configuration to modify. This parameter must be in XML format recognized by the system, and need to be URL encoded.", "<Config knownType=\"SIPExtensionInfo\">\n    <AuthorizationName>100</AuthorizationName>\n    <Password>100</Password>\n    <Username>100</Username>\n    <Enabled>false</Enabled>\n    <ID>100</ID>\n    <UserID>user1000</UserID>\n</Config>", true)]
        public string ConfigXML { get; set; }

        public override string Description
        {
            get
            {
                return "Modifies already existing extension configuration in the system.";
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
        /// A new list is built on each read, naming the two failure codes OnStarted returns besides
        /// InvalidParameter and Ok.
        /// </summary>
        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>{
                ResponseCodes.ConfigNotFound,
                ResponseCodes.InvalidConfig
            }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.SystemConfiguration; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            var manager = ServiceLocator.GetService<IExtensionProviderManager>();
            var type = manager.GetConfigType(ExtensionType);

            // A null type means the manager has no configuration type for the given ExtensionType,
            // for example a misspelt value, and the parameter name is reported back.
            if (type == null)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "ExtensionType", Name);
            }

            var instance = Activator.CreateInstance(type);
            var serializer = new BelraVel(instance.GetType());

            try
            {
                // A null ConfigXML makes Encoding.UTF8.GetBytes throw ArgumentNullException, which
                // the catch below turns into InvalidConfig.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(ConfigXML)))
                {
                    object result = serializer.Deserialize(stream);

                    // False means no existing configuration matched, so nothing changed and
                    // ConfigNotFound is returned; the using block still disposes the stream on
                    // this early return.
                    if (!manager.ModifyConfig(result, ExtensionType))
                    {
                        return new CommandResult(ResponseCodes.ConfigNotFound, ExtensionType);
                    }
                }
            }
            catch (Exception)
            {
                return new CommandResult(ResponseCodes.InvalidConfig, ExtensionType);
            }

            OnCompleted(false);
             

            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
