using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// The state a GartaTor script runs in: the call (or session) it is bound to, the API extension,
    /// the variables and arrays set by Var/Array commands, and whether an Exit was reached.
    /// </summary>
    public class CommandContext
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _vars = new Dictionary<string, string>();
        private readonly Dictionary<string, List<object>> _arrays = new Dictionary<string, List<object>>();
        private ISession _session;

        public CommandContext(IPBXCall call, string apiExtensionId = null)
        {
            Call = call;
            ApiExtensionId = apiExtensionId;
        }

        public CommandContext(ISession session)
        {
            _session = session;
        }

        public IPBXCall Call { get; private set; }

        public string ApiExtensionId { get; private set; }

        public bool Terminated { get; private set; }

        /// <summary>
        /// The session given at creation, else the session of the bound call.
        /// </summary>
        public ISession Session
        {
            get
            {
                if (_session == null && Call != null)
                {
                    var callManager = ServiceLocator.GetService<ICallManager>();
                    if (callManager != null)
                        _session = callManager.SessionContainer.GetSession(Call);
                }
                return _session;
            }
        }

        public void SetTerminated()
        {
            Terminated = true;
        }

        public void SetVar(string name, string value)
        {
            lock (_sync)
                _vars[name] = value;
        }

        /// <summary>
        /// Returns null for an unknown variable.
        /// </summary>
        public string GetVar(string name)
        {
            string value;
            lock (_sync)
                return _vars.TryGetValue(name, out value) ? value : null;
        }

        public List<KeyValuePair<string, string>> GetVars()
        {
            lock (_sync)
                return new List<KeyValuePair<string, string>>(_vars);
        }

        public void SetArray(string name, List<object> items)
        {
            lock (_sync)
                _arrays[name] = items;
        }

        /// <summary>
        /// Returns null for an unknown array.
        /// </summary>
        public List<object> GetArray(string name)
        {
            List<object> items;
            lock (_sync)
                return _arrays.TryGetValue(name, out items) ? items : null;
        }
    }
}
