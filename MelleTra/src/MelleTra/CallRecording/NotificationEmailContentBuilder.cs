/*
 * Builds the parameters of the call-recording notification e-mail for one call session. The
 * constructor fetches the SIP extension and user config stores from the service locator, then Init
 * precomputes the talk duration, source and destination texts once. GetMessageTemplate combines
 * these with values passed per recording and with values read from the session at call time, such
 * as the caller ID and session state. Internal extensions are shown with the user's full name when
 * one exists. Outside lines are shown with the caller ID or the dialed number instead.
 */
using Ozeki.VoIP.PBX.Session;
using VeltaBex;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.User;
using VeltaBex.Message;
using VeltaBex.Message.MessageTemplate;
using VeltaBex.Util;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using System;
using System.IO;

namespace MelleTra.CallRecording
{
    class NotificationEmailContentBuilder
    {
        ISIPExtensionConfigStore sipExtensionConfigStore;
        IUserConfigStore userConfigStore;
        ISession session;
        string source;
        string destination;
        string durationofCall;

        /// <summary>
        /// The store lookups must happen before Init, because Init resolves user names through
        /// GetUserFullNameOrUserName, which reads both stores.
        /// </summary>
        public NotificationEmailContentBuilder(ISession session)
        {
            this.session = session;
            sipExtensionConfigStore = GarmeNia.ServiceLocator.ServiceLocator.GetService<ISIPExtensionConfigStore>();
            userConfigStore = GarmeNia.ServiceLocator.ServiceLocator.GetService<IUserConfigStore>();

            Init();
        }

        void Init()
        {
            // Talk time is formatted as minutes:seconds, led by whole hours when present, so 1 h 2 min 5 s shows as "1:02:05".
            durationofCall = session.TalkDuration.TotalHours >= 1
                ? String.Format("{0}:{1}", (int)session.TalkDuration.TotalHours, session.TalkDuration.ToString("mm\\:ss"))
                : session.TalkDuration.ToString("mm\\:ss");
            // Under an hour the duration has no hour part, so 5 min 30 s shows as "05:30".
            var callersExtension = session.CallerInfo.Owner;
            var calleeExtension = session.CalleeInfo.Owner;

            var dialednumber = session.CalleeInfo.DialInfo.Dialed;

            // For an outside line the caller ID comes first and the line's extension ID goes in
            // parentheses. For an internal extension the extension ID comes first and the resolved
            // user name goes in parentheses.
            if (callersExtension is IOutsideLine)
                source = String.Format("{0} ({1})", session.CallerInfo.DialInfo.CallerID, callersExtension.ExtensionID);
            else
                source = String.Format("{0} ({1})", callersExtension.ExtensionID, GetUserFullNameOrUserName(callersExtension.ExtensionID));

            // For an outside callee the number that was dialed stands first, since the line's own
            // ID says nothing about who was called.
            if (calleeExtension is IOutsideLine)
                destination = String.Format("{0} ({1})", dialednumber, calleeExtension.ExtensionID); 
            else
                destination = String.Format("{0} ({1})", calleeExtension.ExtensionID, GetUserFullNameOrUserName(calleeExtension.ExtensionID));
        }

        public MessageTemplate GetMessageTemplate(string profileName, string recorderFilename, DateTime recordStart, string recordingFormat)
        {
            // The template is created from a fixed identifier string and filled through named
            // parameters.
            MessageTemplate message = new MessageTemplate("C25D8F3A-0B06-4B7C-8B8D-6BB099AE3969");
            // The start time uses a 24-hour, year-first layout, for example "2000-01-31 14:05:09".
            message.SetParameterValue("date", recordStart.ToString("yyyy-MM-dd HH:mm:ss"));
            message.SetParameterValue("duration", durationofCall);
            message.SetParameterValue("source", source);
            message.SetParameterValue("callerid", session.CallerInfo.DialInfo.CallerID);
            message.SetParameterValue("dialednumber", session.CallerInfo.DialInfo.Dialed);
            message.SetParameterValue("destination", destination);
            // The state is read here, not in Init, so it reflects the session as it is when the
            // e-mail is built.
            message.SetParameterValue("callstate", GetStateString(session.SessionState));
            message.SetParameterValue("fileformat", recordingFormat);
            // Only the file name is passed, with the directory part of the recording path removed.
            message.SetParameterValue("filename", Path.GetFileName(recorderFilename));
            message.SetParameterValue("profilename", profileName);
            message.SetParameterValue("pbxip", IPAddressInfo.GetIpAddress());

            return message;
        }

        /// <summary>
        /// Resolution order is the user's non-blank full name, then the extension's UserID, then
        /// the input itself. For example, an extension with UserID "u1" and a blank full name
        /// yields "u1". An unknown extension, or one without a UserID, yields the extension name
        /// passed in.
        /// </summary>
        string GetUserFullNameOrUserName(string extensionusername)
        {
            var ext = sipExtensionConfigStore.Get(extensionusername);

            if (ext != null && ext.UserID != null)
            {
                var user = userConfigStore.Get(ext.UserID);
                if (user != null)
                {
                    if (!String.IsNullOrWhiteSpace(user.ContactDetails.FullName))
                        return user.ContactDetails.FullName;

                    return ext.UserID;
                }
                return ext.UserID;
            }


            return extensionusername;
        }

        /// <summary>
        /// Only the two BYE states get readable texts. Any other state is shown by its enum name.
        /// </summary>
        string GetStateString(Ozeki.VoIP.PBX.Session.SessionState sessionState)
        {
            switch (sessionState)
            {
                case SessionState.ByeSent:
                    return " Hanged up by caller";
                case SessionState.ByeReceived:
                    return "Hanged up by callee";
                default:
                    return sessionState.ToString();
            }
        }
    }
}
