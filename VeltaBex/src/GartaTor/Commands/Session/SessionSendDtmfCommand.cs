/*
 * Sends one or more DTMF keys to the caller, the callee or both parties of a call. OnStarted
 * validates Party, resolves the session and converts every character of Keys before anything is
 * sent, so one invalid key rejects the whole request. The sending loop is then passed to
 * TaskEx.Start, which pauses DtmfPause milliseconds after each key and raises OnCompleted only
 * after the last key. OnStarted returns Ok after handing the loop over.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Threading;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.Concurrent;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionSendDtmfCommand : AbstractCommand
    {
        /// <summary>
        /// Pause in milliseconds after each key, applied once per key regardless of how many
        /// parties receive it.
        /// </summary>
        private const int DtmfPause = 200;

        [HttpParam("ID of the call to send the DTMF keys to. If this command is in a response to a call notification, this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        [HttpParam("The party of the call who will receive the DTMF keys. It's value can be 'caller', 'callee' or 'all'.", "caller", true, false)]
        public string Party { get; set; }

        [HttpParam("Specifies the DTMF key or keys to send.", "01234", true, false)]
        public string Keys { get; set; }

        public override string Name
        {
            get { return "SendDTMF"; }
        }

        public override string Description
        {
            get { return "Sends a DTMF key or keys to a call in progress."; }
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
            get { return new List<ResponseCodes>{ResponseCodes.CallNotFound}; }
        }

        public override CommandCategory Category
        {
            get
            {
                return CommandCategory.ThirdPartyCallControl;
            }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            ISession session;
            SessionParty party;
            CommandResult result = ThirdPartyCallControlHelper.ParsePartyParam(Party, this.Name, true, out party);
            if (result.Code != (int)ResponseCodes.Ok)
                return result;
            result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out session);
            if (result.Code != (int)ResponseCodes.Ok)
                return result;

            // An empty Keys string yields an empty list, so the task sends nothing and completes
            // right away.
            List<int> dtmfVals = new List<int>();
            // Each character is converted on its own through DtmfNamedEventConverter. An exception
            // for any character returns InvalidParameter and leaves OnCompleted unraised.
            foreach (char c in Keys.ToCharArray())
            {
                try
                {
                    var dtmf = DtmfNamedEventConverter.FromString(c.ToString(CultureInfo.InvariantCulture));
                    dtmfVals.Add((int)dtmf);
                }catch(Exception)
                {
                    return new CommandResult(ResponseCodes.InvalidParameter, "Invalid DTMF keys");
                }
            }
            
            TaskEx.Start(() =>
                            {
                foreach (int dtmf in dtmfVals)
                {
                    // With party All, each key goes to the caller first and then the callee before
                    // the shared pause. Example: Keys "123" with All makes six SendDTMF calls and
                    // three 200 ms pauses, about 600 ms in total plus send time.
                    if (party == SessionParty.Caller || party == SessionParty.All)
                    {
                        session.SendDTMF(dtmf, CallParty.Caller);
                    }
                    if (party == SessionParty.Callee || party == SessionParty.All)
                    {
                        session.SendDTMF(dtmf, CallParty.Callee);
                    }
                    Thread.Sleep(DtmfPause);
                }
                this.OnCompleted();
            });
            return new CommandResult(ResponseCodes.Ok);
        }
    }
}
