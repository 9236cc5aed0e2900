// Stand-in for the maker's SIP/media engine (VoIPSDK): PBX service interfaces (Ozeki.VoIP.PBX.Services).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.SIPBackup;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP.PBX.Services
{
    public interface ICallManager
    {
        IEnumerable<ISession> ActiveSessions { get; }
        SessionMode SessionMode { get; set; }
        int DefaultRingTime { get; set; }
        IDialplanProvider DialplanProvider { get; set; }
        ISessionContainer SessionContainer { get; }
        event EventHandler<VoIPEventArgs<ISession>> SessionClosed;
        event EventHandler<VoIPEventArgs<ISession>> SessionCreated;
        void RouteCall(IBaseCall caller);
        void RouteCall(ISessionCall caller);
        void RouteCall(IBaseCall caller, Destination destination);
        void RouteSessionCall(IBaseCall caller, string masterSessionID, string parentSessionID, string sessionId);
        List<Destination> GetRoutingHistory(string callID);
    }

    public interface IExtensionContainer
    {
        event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionAdded;
        event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionRemoved;
        bool Contains(ISIPExtension extension);
        List<IExtensionBase> GetExtensions();
        IExtensionBase GetExtension(string userName);
        bool TryAddExtension(IExtensionBase extension);
        bool TryRemoveExtension(IExtensionBase extension);
        bool TryRemoveSIPExtension(ISIPExtension extension);
        void Clear();
    }

    public interface IPBXCallFactory
    {
        IPBXCall CreateServerCall(IExtensionBase extension, string dialedNumber);
        IPBXCall CreateServerCall(IExtensionBase extension, DialParameters dialParams);
    }

    public interface IExtensionFactory
    {
        ISIPExtension CreateSIPTrunk(SIPExtensionConfiguration config);
        bool RegisterSIPTrunk(ISIPExtension extension);
        bool UnregisterSIPTrunk(ISIPExtension extension);
        ISIPClientExtension CreateSIPClientExtension(string extensionID, PhoneLineConfiguration config);
        bool RegisterSIPClientExtension(ISIPClientExtension client);
        bool UnregisterSIPClientExtension(ISIPClientExtension client);
        int GetRegistrationCount(SIPAddress identity);
        IEnumerable<ISIPExtension> GetRegistrations(SIPAddress identity);
    }

    public interface ISIPBackupService
    {
        SIPBackupInfo Backup();
        void Restore(SIPBackupInfo info);
    }

    /// <summary>Something that wants to hear about SIP subscriptions (e.g. message waiting).</summary>
    public interface INotifier { }

    public interface INotifierService
    {
        void RegisterNotifier(INotifier notifier);
        /// <summary>Sends an event's state (e.g. message-summary) to the phones registered for the account, as a NOTIFY.</summary>
        void SendNotification(string account, string eventPackage, string contentType, string content);
    }

    public interface IBindingsContainer
    {
        int GetBindingsCount(SIPAddress identity);
    }
}
