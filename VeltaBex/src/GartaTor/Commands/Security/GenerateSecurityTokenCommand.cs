#region Using Directives

using System;
using System.Collections.Generic;
using VeltaBex.Config.SecurityToken;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Responses;
using GarmeNia.ServiceLocator;

#endregion

namespace VeltaBex.GartaTor.Commands.Security
{
    /// <summary>
    /// Generates a security token based on the caller xml which is stored in the system.
    /// </summary>
    [GartaTorCommand]
    class GenerateSecurityTokenCommand : AbstractCommand
    {
        private ISecurityTokenConfigStore _securityTokenConfigStore;

        #region Properties
        /// <summary>
        ///  Gets or Sets the authentication xml.
        /// </summary>
        /// <value>
        ///  The authentication xml.
        /// </value>
        [HttpParam("The xml which contains the capabilities of the connecting user. The Expires tag is optional. The default token expiration time is one day.",
            "&lt?xml version='1.0'?&gt\n" +
            "&ltSecurityToken&gt\n" +
            "\t&ltExpires&gt1200&lt/Expires&gt\n" +
            "\t&ltAllowMessageSending&gtTrue&lt/AllowMessageSending&gt\n" +
            "\t&ltAllowIncomingCalls&gtTrue&lt/AllowIncomingCalls&gt\n" +
            "\t&ltAllowInternalOutgoingCalls&gtTrue&lt/AllowInternalOutgoingCalls&gt\n" +
            "\t&ltAllowExternalOutgoingCalls&gtFalse&lt/AllowExternalOutgoingCalls&gt\n" +
            "\t&ltAllowSessionModification&gtFalse&lt/AllowSessionModification&gt\n" +
            "\t&ltAllowInformationQueries&gtFalse&lt/AllowInformationQueries&gt\n" +
            "\t\t&ltAllowedAddressbookProviderIds&gt\n" +
            "\t\t\t\t&ltProvider&gt8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE&lt/Provider&gt\n" +
            "\t\t\t\t&ltProvider&gt075FC5A7-0368-4145-AC1E-B20883B29453&lt/Provider&gt\n" +
            "\t\t&lt/AllowedAddressbookProviderIds&gt\n" +
            "&lt/SecurityToken&gt\n",
            true, true)]
        public string AuthXml { get; set; }
        #endregion

        #region AbstractCommand implementations
        public override string Name
        {
            get { return "GenerateSecurityToken"; }
        }

        public override string Description
        {
           get { return "Generates a security token based on the given XML which will be stored in the system and can be used to authenticate clients connecting using the javascript API."; }
        }

        public override bool RequestSupported
        {
            get { return true; }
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
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.Misc; }
        }

        /// <summary>
        /// Initializes this command.
        /// </summary>
        public GenerateSecurityTokenCommand()
        {
            _securityTokenConfigStore = ServiceLocator.GetService<ISecurityTokenConfigStore>();
        }

        /// <summary>
        /// Called when the command has been successfully parsed and is ready for execution. This method generates
        /// a security token from the given XML and returns it.
        /// </summary>
        public override CommandResult OnStarted(CommandContext context)
        {
            // Check the parameters.

            if (String.IsNullOrEmpty(AuthXml))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "AuthXml", Name);
            }

            // Generate the token.

            var token = _securityTokenConfigStore.GenerateSecurityTokenFromXml(AuthXml);

            // If we could not generate the token, then report error.

            if (token == null)
            {
                return new CommandResult(ResponseCodes.ParseError, "AuthXml", Name);
            }

            // Report success.
            
            OnCompleted(false);

            // The token is returned to the caller as the command's result.
            return new SecurityTokenResult(token);
        }
        #endregion
    }
}
