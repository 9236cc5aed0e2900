// Stand-in for the maker's SIP/media engine (VoIPSDK): the PBX base class the application derives from
// (ZenvoNo's CaldeLio). Start builds the in-memory engine services handed out by GetService; the protected
// virtual hooks are where the application decides on registrations, authentication, messages and calls.
// The SIP layer (SIP/SIPLayer.cs) listens at the SetListenPort endpoints and drives the internal Process* entry points.
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.Network;
using Ozeki.VoIP.Engine;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;

namespace Ozeki.VoIP.PBX
{
    public abstract class PBXBase
    {
        readonly object sync = new object();
        readonly List<object> services = new List<object>();
        Engine.CallManager callManager;
        ExtensionContainer extensionContainer;
        Registrar registrar;
        Configurator configurator;
        ISIPMessageManipulator messageManipulator;
        SIPLayer sip;

        protected PBXBase(int minRtpPort, int maxRtpPort)
        {
            MinRTPPort = minRtpPort;
            MaxRTPPort = maxRtpPort;
        }

        internal int MinRTPPort { get; private set; }
        internal int MaxRTPPort { get; private set; }
        internal bool IsRunning { get; private set; }
        internal ISIPMessageManipulator MessageManipulator { get { return messageManipulator; } }

        /// <summary>Builds the engine services, then calls OnStart.</summary>
        public void Start()
        {
            lock (sync)
            {
                if (IsRunning) return;
                extensionContainer = new ExtensionContainer();
                callManager = new Engine.CallManager(extensionContainer);
                registrar = new Registrar();
                configurator = new Configurator();
                services.Clear();
                services.Add(extensionContainer);
                services.Add(callManager);
                services.Add(new CallFactory(callManager));
                services.Add(configurator);
                services.Add(registrar);
                services.Add(new ExtensionFactory(registrar));
                services.Add(new NotifierService((account, package, type, content) => { var layer = sip; if (layer != null) layer.Notify(account, package, type, content); }));
                services.Add(new BackupService(registrar, (e, from, expires) => Register(e, from, expires)));
                sip = new SIPLayer(this, callManager, registrar, configurator, services.OfType<ExtensionFactory>().First());
                IsRunning = true;
            }
            OnStart();
        }

        /// <summary>Calls OnStop, then closes every session and forgets the registrations.</summary>
        public void Stop()
        {
            lock (sync)
            {
                if (!IsRunning) return;
                IsRunning = false;
            }
            OnStop();
            callManager.CloseAll();
            sip.Close();
            registrar.Clear();
        }

        /// <summary>Stops the engine (OnStop, sessions, listeners, registrations) and takes a new RTP port range (used for
        /// media relays; nothing is relayed in memory); the next Start builds it again with the listen ports set then.</summary>
        public void Reinitialize(int minRtpPort, int maxRtpPort)
        {
            Stop();
            MinRTPPort = minRtpPort;
            MaxRTPPort = maxRtpPort;
        }

        /// <summary>The engine service of type T, or null before Start.</summary>
        protected T GetService<T>() where T : class
        {
            lock (sync) return services.OfType<T>().FirstOrDefault();
        }

        /// <summary>Adds a SIP listening address (kept in the configurator's ListenedEndpoints; UDP ones are opened).</summary>
        protected void SetListenPort(string address, int port, TransportType transport)
        {
            var config = GetService<Configurator>();
            if (config == null) throw new Common.Exceptions.VoIPException("The PBX is not started.");
            sip.Listen(address, port, transport);
            config.AddListenedEndpoint(new Endpoint(address, transport, port));
        }

        protected void SetSIPMessageManipulator(ISIPMessageManipulator manipulator) { messageManipulator = manipulator; }

        #region Hooks

        protected virtual void OnStart() { }
        protected virtual void OnStop() { }

        /// <summary>A message from an extension: by default it goes to the recipient extension.</summary>
        protected virtual SIPInstantMessageResult OnMessageReceived(Message message)
        {
            var container = GetService<IExtensionContainer>();
            var recipient = container == null ? null : container.GetExtension(message.GetRecipientID());
            if (recipient != null) recipient.OnMessageReceived(message);
            return new SIPInstantMessageResult();
        }

        /// <summary>By default a registering extension is added to the container.</summary>
        protected virtual RegisterResult OnRegisterReceived(ISIPExtension extension, SIPAddress from, int expires)
        {
            var container = GetService<IExtensionContainer>();
            if (container != null && !container.Contains(extension)) container.TryAddExtension(extension);
            return new RegisterResult(RegisterStatus.OK);
        }

        protected virtual void OnRegisterTimedOut(ISIPExtension extension) { Unbind(extension); }
        protected virtual void OnUnregisterReceived(ISIPExtension extension) { Unbind(extension); }

        protected virtual bool OnAuthenticationRequired(ISIPExtension extension, RequestAuthenticationInfo requestAuthInfo) { return true; }

        /// <summary>By default nobody is let in: the application decides.</summary>
        protected virtual AuthenticationResult OnAuthenticationRequest(ISIPExtension extension, RequestAuthenticationInfo requestAuthInfo)
        {
            return new AuthenticationResult(false, "Not authorized");
        }

        /// <summary>A call request from an extension: by default it is routed by the call manager.</summary>
        protected virtual void OnCallRequestReceived(ISessionCall call)
        {
            var manager = GetService<ICallManager>();
            if (manager != null) manager.RouteCall(call);
        }

        protected virtual void OnSIPMessageReceived(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint) { }
        protected virtual void OnSIPMessageSent(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint) { }

        #endregion

        #region Entry points for the SIP layer

        void Unbind(ISIPExtension extension)
        {
            var sip = extension as SIPExtension;
            if (sip != null && registrar != null) registrar.Remove(sip);
        }

        RegisterResult Register(SIPExtension extension, SIPAddress from, int expires)
        {
            sip.Attach(extension);
            registrar.Add(extension, expires);
            var result = OnRegisterReceived(extension, from, expires);
            if (result.Status != RegisterStatus.OK) registrar.Remove(extension);
            EngineLog.Extension(extension, 1006, "REGISTER from " + from + ", expires " + expires + ": " + result.Status);
            return result;
        }

        /// <summary>A REGISTER: authentication (if required), then OnRegisterReceived, or OnUnregisterReceived for expires 0.</summary>
        internal RegisterResult ProcessRegister(SIPExtension extension, SIPAddress from, int expires, RequestAuthenticationInfo info)
        {
            if (!ProcessAuthentication(extension, info).AuthenticationAccepted)
                return new RegisterResult(RegisterStatus.Forbidden);
            if (expires == 0)
            {
                OnUnregisterReceived(extension);
                return new RegisterResult(RegisterStatus.OK);
            }
            return Register(extension, from, expires);
        }

        /// <summary>A request from the extension (a REGISTER, or an INVITE from a peer not registered): let in unless authentication
        /// is required and refused.</summary>
        internal AuthenticationResult ProcessAuthentication(SIPExtension extension, RequestAuthenticationInfo info)
        {
            return OnAuthenticationRequired(extension, info) ? OnAuthenticationRequest(extension, info) : new AuthenticationResult(true);
        }

        internal bool ProcessAuthenticationRequired(SIPExtension extension, RequestAuthenticationInfo info) { return OnAuthenticationRequired(extension, info); }

        internal void ProcessRegisterTimeout(SIPExtension extension) { OnRegisterTimedOut(extension); }

        internal SIPInstantMessageResult ProcessMessage(Message message) { return OnMessageReceived(message); }

        internal void ProcessCallRequest(ISessionCall call) { OnCallRequestReceived(call); }

        internal void ProcessSIPMessage(SIPMessageInfo sipMessage, string userName, Endpoint remoteEndpoint, bool received)
        {
            if (received) OnSIPMessageReceived(sipMessage, userName, remoteEndpoint);
            else OnSIPMessageSent(sipMessage, userName, remoteEndpoint);
        }

        #endregion
    }
}
