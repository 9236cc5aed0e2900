/*
 * Defines the contract for one connected web client. Its methods are what other code calls to push
 * state to the client: grant or deny access, announce an incoming call, report call and client
 * state changes, start publishing or playing a media stream, deliver a message, or close. Its
 * events carry what the client asks for: authentication, outgoing calls, answering, rejecting,
 * hanging up, transferring, holding, DTMF and chat messages. Events for a call carry its call id
 * as a string. Stream work is paired: PublishStream with StreamPublicationCompleted, and
 * PlayStream with StreamPlayingStarted.
 */
using System;
using Ozeki.MediaGateway;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VelneZa.Client.Auth;
using VelneZa.Client.Call;
using VeltaBex.Config.SecurityToken;

namespace VelneZa.Client
{
    internal interface IWebphoneClient : IExtension
    {
        string RemoteAddress { get; }
        log4net.ILog Logger { get; }
        AsObject Properties { get; }

        event EventHandler<VoIPEventArgs<ClientState>> ClientStateChanged;
        void NotifyClientStateChanged(IExtension client);

        ClientState ClientState { get; }

        void AccessGranted(SecurityToken token, string authId);
        void AccessDenied(AccessDenialReason accessDenialReason);

        event EventHandler<VoIPEventArgs<string>> AuthRequest;

        /// <summary>
        /// transferer defaults to null, so callers that have no transferring party can omit it.
        /// </summary>
        void NotifyIncomingCall(string callId, string callerPhoneNumber, string callerDisplayName, MediaType mediaType, string transferer = null);

        event EventHandler<VoIPEventArgs<string>> AcceptCall;
        event EventHandler<VoIPEventArgs<string>> RejectCall;
        event EventHandler<VoIPEventArgs<string>> HangUpCall;
        event EventHandler<RedirectionInfo> TransferCall;
        event EventHandler<VoIPEventArgs<string>> Hold;
        event EventHandler<VoIPEventArgs<string>> Unhold;
        event EventHandler<MessageInfo> MessageSent;

        void NotifyCallStateChanged(CallStateInfo callStateInfo);

        //Outgoing call
        event EventHandler<CallRequestInfo> CallRequest;
        event EventHandler<DtmfInfo> SendDTMF;

        void PublishStream(string callId, string streamName);
        event EventHandler<VoIPEventArgs<string>> StreamPublicationCompleted;

        event EventHandler<VoIPEventArgs<string>> StreamPlayingStarted;
        /// <summary>
        /// remoteExtensionId is optional and defaults to null.
        /// </summary>
        void PlayStream(string callId, string streamName, string remoteExtensionId = null);

        void Close();

        void MessageReceived(string callId, string message);
    }
}
