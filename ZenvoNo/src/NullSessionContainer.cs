/*
 * Implements ISessionContainer as an always-empty container: every lookup by call or ID returns
 * null, and every session query returns a new empty list.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;
using System.Collections.Generic;

namespace ZenvoNo
{
	class NullSessionContainer : ISessionContainer
	{
		public NullSessionContainer()
		{
			// ActiveSessions is set once here, so callers that enumerate it get an empty list
			// rather than null.
			this.ActiveSessions = new List<ISession>();
		}

		public IBaseCall GetOtherCall(IBaseCall call)
		{
			return null;
		}
		
		public ISession GetSession(IBaseCall call)
		{
			return null;
		}
		
		public ISession GetSession(string sessionID)
		{
			return null;
		}
		
		public IEnumerable<ISession> GetSessionsByExtension(string extensionID)
		{
			return new List<ISession>(); 
		}

		public IEnumerable<ISession> GetSessionsByCallID(string callId)
		{
			return new List<ISession>(); 
		}

		public IEnumerable<ISession> GetSessions(string callerExtID, SIPAddress callerID, string calleeExtID, SIPAddress dialedNumber)
		{
			return new List<ISession>();
		}
		
		public IEnumerable<ISession> ActiveSessions { get; private set; }
	}
}
