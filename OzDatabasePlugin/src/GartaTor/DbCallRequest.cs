/*
 * Holds one outgoing call request: the number to dial, the script ID, and optional caller ID,
 * display name and ring time, all kept as strings and set only by the constructor.
 */
using System;

namespace OzDatabasePlugin.GartaTor
{
	public class DbCallRequest
    {
        public string Id { get; private set; }
        public string Dialed { get; private set; }
	    public string ScriptId { get; private set; }
		public string CallerId { get; private set; }
		public string CallerDisplayName { get; private set; }
		public string RingTime { get; private set; }

		public DbCallRequest(string id, string dialed, string scriptId, string callerId, string callerDisplayName, string ringTime)
        {
            Id = id;
            Dialed = dialed;
			ScriptId = scriptId;
			CallerId = callerId;
			CallerDisplayName = callerDisplayName;
			RingTime = ringTime;
		}

		/// <summary>
		/// Two requests are equal when their Id values match, whatever the other fields hold; two
		/// null Ids also count as equal.
		/// </summary>
		public override bool Equals(Object obj)
		{
			DbCallRequest other = obj as DbCallRequest;
			if (other == null)
				return false;

			if (other.Id == Id)
				return true;
			else
				return false;
		}
	}
}
