using Ozeki.MediaGateway;
using VelneZa.Session.Actions;

namespace VelneZa.Info
{
    public class ErrorInfo
    {
        public ErrorInfo(string message, string action = null, string callId = null)
        {
            Message = message;
            Action = action;
            CallId = callId;
        }

        public string Message { get; private set; }
        public string Action { get; private set; }
        public string CallId { get; private set; }
    }

    public class SessionStateModificationInfo : System.EventArgs
    {
        public SessionStateModificationInfo(string masterSessionId, AsObject action)
        {
            MasterSessionId = masterSessionId;
            Action = new SessionAction(action);
        }

        public string MasterSessionId { get; private set; }
        public SessionAction Action { get; private set; }
    }
}

namespace VelneZa.Session.Actions
{
    using System.Collections.Generic;

    /// <summary>The action object a client sends to modify a session: its keys name the action and its arguments.</summary>
    public class SessionAction
    {
        private readonly AsObject action;

        public SessionAction(AsObject action)
        {
            this.action = action;
        }

        public Dictionary<string, object> GetProperties()
        {
            return action == null ? new Dictionary<string, object>() : new Dictionary<string, object>(action);
        }
    }
}
