/*
 * Answers the GetAddressbookProviders call with the address book providers visible to the
 * authenticated user. The service is fetched once in the constructor. OnStarted rejects a missing
 * service with NotImplementedCommand and an empty auth_username with InvalidParameter. It then
 * maps each provider returned for that user to an AddressbookProviderInfo built from the
 * provider's Id, Name and Type.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Addressbook;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Models;
using GarmeNia.ServiceLocator;

#endregion

namespace VeltaBex.GartaTor.Commands
{
    /// <summary>
    /// Lists the address book providers the authenticated user may query.
    /// </summary>
    [GartaTorCommand]
    class GetAddressbookProvidersCommand : AbstractCommand
    {
        /// <summary>
        /// This may be null when no service is registered. OnStarted checks for that before any
        /// use.
        /// </summary>
        private IAddressbookService addressbookService;

        public GetAddressbookProvidersCommand()
        {
            addressbookService = ServiceLocator.GetService<IAddressbookService>();
        }

        public override string Name
        {
            get
            {
                return "GetAddressbookProviders";
            }
        }

        public override string Description
        {
            get
            {
                return "Retrievies the available addressbook providers from Ozeki Phone System XE";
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

        public override List<ResponseCodes> Responses
        {
            get
            {
                return new List<ResponseCodes>();
            }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.Reporting;
            }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            /// Validate the addressbook service.

            if (addressbookService == null)
            {
                // This return comes before the try, so OnCompleted is not called on this path.
                return new CommandResult(ResponseCodes.NotImplementedCommand, Name);
            }

            /// Check auth username.

            var authUserName = context.GetVar("auth_username");

            // Providers are fetched per user, so an empty or absent auth_username is rejected
            // before the service is called. Like the check above, this path skips OnCompleted.
            if (string.IsNullOrEmpty(authUserName))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "username", Name);
            }

            // Any failure gives an empty provider list; completion still runs in the finally
            // block.
            try
            {
                // The user name is the only input to the query. The command takes no parameters.
                var providers = addressbookService.GetProviders(authUserName);

                // Select is deferred, so when the mapping to Id, Name and Type actually runs
                // depends on when the model reads the sequence.
                return new AddressbookProvidersModel(providers.Select(provider => new AddressbookProviderInfo(provider.Id, provider.Name, provider.Type)));
            }
            catch (Exception)
            {
            }
            finally
            {
                OnCompleted(false);
            }

            return new AddressbookProvidersModel(new List<AddressbookProviderInfo>());
        }
    }
}
