using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using EltaTor;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.CallHistory
{
    /// <summary>
    /// Lists the active calls (sessions) of an extension for the details page of the web GUI.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [WCFService(typeof(CallInformationService), typeof(ICallInformationService))]
    public class CallInformationService : ICallInformationService
    {
        public bool AreThereAnyActiveCalls(string id)
        {
            return GetSessions(id).Any();
        }

        public List<CallInformation> GetCallInformations(string id)
        {
            return GetSessions(id).Select(session => new CallInformation
            {
                CallerId = session.CallerInfo.DialInfo.CallerID ?? string.Empty,
                DialedNumber = session.CallerInfo.DialInfo.Dialed ?? string.Empty,
                Destination = session.CalleeInfo != null && session.CalleeInfo.Owner != null ? session.CalleeInfo.Owner.ExtensionID : string.Empty,
                Duration = session.TalkDuration.ToString(@"hh\:mm\:ss"),
                CallState = session.SessionState.ToString(),
                Direction = SessionEx.GetDirection(session).ToString()
            }).ToList();
        }

        private static IEnumerable<ISession> GetSessions(string id)
        {
            var callManager = ServiceLocator.GetService<ICallManager>();
            if (callManager == null || string.IsNullOrEmpty(id))
                return Enumerable.Empty<ISession>();
            return callManager.SessionContainer.GetSessionsByExtension(id);
        }
    }
}
