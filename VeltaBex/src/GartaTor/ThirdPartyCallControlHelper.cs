/*
 * Shared steps for call control commands: finding the session a command targets and parsing its
 * party parameter. Each method returns a CommandResult holding Ok or an error code, and passes its
 * parsed value out through an out parameter. The call manager is looked up once and kept in a
 * static field.
 */
using System;
using System.Linq;
using VeltaBex.GartaTor.Responses;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;




namespace VeltaBex.GartaTor
{
    class ThirdPartyCallControlHelper
    {
        public const string PartyValuesHint = "It's value can be 'caller', 'callee' or 'all'."; //این جهت استفاده در کامند های مختلف
        public const string CallIdOmitHint = "If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted."; //این جهت استفاده در کامند های مختلف

        /// <summary>
        /// Filled lazily on the first FindSession call and reused afterwards; there is no locking
        /// around the first lookup.
        /// </summary>
        static private ICallManager callManager;

        /// <summary>
        /// With no callId it uses the session from the command context, and fails with
        /// InappropriateCommand if there is none. Otherwise it looks up the ID and returns
        /// CallNotFound when nothing matches. On any failure the out session is null.
        /// </summary>
        public static CommandResult FindSession(CommandContext context, string callId, string commandName, out ISession session)
        {
            if(callManager == null)
            {
                callManager = ServiceLocator.GetService<ICallManager>(); 
            }

            session = null;
            if (String.IsNullOrEmpty(callId))
            {
                if (context == null || context.Session == null)
                    return new CommandResult(ResponseCodes.InappropriateCommand, commandName);
                session = context.Session;
                return new CommandResult(ResponseCodes.Ok);
            }
            session = callManager.SessionContainer.GetSession(callId);
            if (session == null)
                return new CommandResult(ResponseCodes.CallNotFound, callId);

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Parsing ignores case, so "ALL" matches SessionParty.All. With bothEnabled false, that
        /// value is rejected with InvalidParameter. Enum.TryParse also accepts numeric strings.
        /// </summary>
        public static CommandResult ParsePartyParam(string partyString, string commandName, bool bothEnabled, out SessionParty sessionParty)
        {
            if( !Enum.TryParse(partyString, true, out sessionParty) || (!bothEnabled && sessionParty == SessionParty.All) )
                return new CommandResult(ResponseCodes.InvalidParameter, "party", commandName);
            return new CommandResult(ResponseCodes.Ok);
        }
    }

}
