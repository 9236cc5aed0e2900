/*
 * Records both sides of a call into an mp3 or wav file and, when recording ends, can notify an
 * application URL and run the commands it returns. OnStarted normalises Format, resolves the
 * session and starts recording only while the call is in progress. StartRecording and EndRecording
 * share the _sync lock and the _recordInitialized flag, so recording starts at most once and the
 * ending steps run once per start, even though both the session-ended event and OnCleanUp trigger
 * them. NotifyRecordFinished reports success, a download link, duration and extension IDs, and the
 * command completes when that follow-up work finishes.
 */
using GarmeNia.Settings;
using EltaTor.Config;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Ozeki.Media;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.GartaTor.Commands.Common;
using VeltaBex.GartaTor.Notifications;
using VeltaBex.GartaTor.RecordWrapper;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using GarmeNia.Util.Concurrent;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Session
{
    class SessionRecordCommand : AbstractCommand
    {
        /// <summary>
        /// Folder name under the install directory where recordings are written; GetRecordFile
        /// creates it on first use.
        /// </summary>
        private static string _recordsDir = "HttpRecordings";
        /// <summary>
        /// Guarded by _sync; true between a StartRecording and the matching EndRecording.
        /// </summary>
        private bool _recordInitialized = false;
        /// <summary>
        /// Bare GUID name without extension, set by GetRecordFile and reused to build the download
        /// link.
        /// </summary>
        private string _fileName;
        private AudioFormat _recordFormat;
        private IStreamRecorder _recorder;
        /// <summary>
        /// Serialises StartRecording and EndRecording, which are reached from the session state
        /// event and from cleanup.
        /// </summary>
        private object _sync;

        private CommandSetExecutor _commandSetExecutor;
        private string _recordFile;
        private DateTime _startTime;
        private TimeSpan _recordDuration;

        private ISession _session;

        private string _errorUrl;

        /// <summary>
        /// ID of the call to record audio from. If this command is in a response to a call notification, this
        /// parameter will be the ID of that call and can be omitted.
        /// </summary>
        [HttpParam("ID of the call to record audio from. If this command is in a response to a call notification, " +
                   "this parameter will be the ID of that call and can be omitted.", "345fad34", false, false)]
        public string CallId { get; set; }

        /// <summary>
        /// Record format supports mp3 or wav audio format, default is mp3.
        /// </summary>
        [HttpParam("Record format supports mp3 or wav audio format, default is mp3.", "mp3", false, false)]
        public string Format { get; set; }

        /// <summary>
        /// This URL will be requested if the record finished.
        /// </summary>
        [HttpParam("This URL will be requested if the record finished.", "http://yourapp.com/record_finished.php", false, false)]
        public string FinishedUrl { get; set; }

        public override string Name
        {
            get { return "Record"; }
        }

        public override string Description
        {
            get { return "Records the conversation in a call. When the call finished, a request " +
                         "will be sent to the specified URL."; }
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
            get { return new List<ResponseCodes> { ResponseCodes.CallNotFound }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ThirdPartyCallControl; }
        }

        public SessionRecordCommand()
        {
            // One fixed audio format, passed to whichever recorder type Format selects.
            _recordFormat = new AudioFormat(8000, 1, 16);
            _sync = new object();
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            if (string.IsNullOrEmpty(Format))
            {
                Format = "mp3";
            }
            // Example: an omitted Format becomes "mp3" and "WAV" becomes "wav". Any other value,
            // such as "ogg", returns InvalidParameter before the session is looked up.
            Format = Format.ToLowerInvariant();
            if (Format != "wav" && Format != "mp3")
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "Format", Name);
            }
            CommandResult result = ThirdPartyCallControlHelper.FindSession(context, CallId, Name, out _session);
            if (result.Code != (int) ResponseCodes.Ok)
                return result;

            // For a session no longer in call, nothing is recorded and the command completes at
            // once, yet the result is still Ok.
            if (_session.SessionState.IsInCall())
            {
                StartRecording();
            }
            else
            {
                OnCompleted();
            }
            return new CommandResult(ResponseCodes.Ok);
        }

        private void StartRecording()
        {
            lock (_sync)
            {
                if (_recordInitialized) //start only once
                    return;
                _recordFile = GetRecordFile();

                if (Format == "wav")
                {
                    _recorder = new WavRecorder(_recordFile, _recordFormat);
                }
                else
                {
                    _recorder = new MP3Recorder(_recordFile, _recordFormat);
                }
                // The same inner handler receives both parties, so the single file holds caller
                // and callee audio together.
                _session.ConnectAudioReceiver(CallParty.Caller, _recorder.GetInnerHandler());
                _session.ConnectAudioReceiver(CallParty.Callee, _recorder.GetInnerHandler());
                _recorder.Start();
                _startTime = DateTime.Now;
                // Subscribed only after the recorder has started, so the ended-state handler
                // always finds a recorder to stop.
                _session.SessionStateChanged += SessionOnSessionStateChanged;
                _recordInitialized = true;
            }
        }

        private void SessionOnSessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            if (e.SessionState.IsSessionEnded())
            {
                EndRecording();
            }
        }

        private void EndRecording()
        {
            bool recordSuccess;
            lock (_sync)
            {
                if (!_recordInitialized) //end only once
                    return;
                // Read before Stop: a recorder that is no longer running here marks the recording
                // as failed, which later leaves the download link empty.
                recordSuccess = _recorder.Running;
                // Example: a recording that ran for 65.9 seconds is reported in the notification
                // as 65 whole seconds, since the int cast truncates.
                _recordDuration = DateTime.Now.Subtract(_startTime);
                _recorder.Stop();
                _session.DisconnectAudioReceiver(CallParty.Caller, _recorder.GetInnerHandler());
                _session.DisconnectAudioReceiver(CallParty.Callee, _recorder.GetInnerHandler());
                _recorder.Dispose();
                // Cleared before notifying, so a second trigger from the session event or
                // OnCleanUp returns at the guard instead of touching a disposed recorder.
                _recordInitialized = false;
                NotifyRecordFinished(recordSuccess);
            }
        }

        /// <summary>
        /// Notify the application.
        /// </summary>
        private void NotifyRecordFinished(bool recordSuccess)
        {
            // Without a finished URL there is nobody to notify, so the command completes directly.
            if (string.IsNullOrEmpty(FinishedUrl))
            {
                OnCompleted();
                return;
            }
            WebServerConfig webConfig = ServiceLocator.GetService<IWebServerConfigStore>().Get("PBX");
            // When the PBX web configuration has no binding, the link falls back to port 6222;
            // otherwise the first binding's listened port is used.
            BindingInfo bindingInfo = webConfig.BindingInfos.FirstOrDefault();
            string ipAddress = IPAddressInfo.GetIpAddress();
            // The link combines the local IP address, the port and the file name with its
            // extension. On failure an empty string is sent instead, and the caller and callee
            // extension IDs come from the session's owner info.
            RecordCompletedNotification notification = new RecordCompletedNotification(
                recordSuccess,
                recordSuccess ?
                    string.Format("http://{0}:{1}/HTTPAPIDetails/GetRecordingFile?id={2}",
                        ipAddress, (bindingInfo == null) ? 6222 : bindingInfo.ListenedPort, this._fileName + "." + Format) : "",
                (int) _recordDuration.TotalSeconds,
                _session.CallerInfo.Owner.ExtensionID, _session.CalleeInfo.Owner.ExtensionID);
            string gartator = SendNotification(notification, FinishedUrl);
            // The text returned by the application is parsed into follow-up commands; a null list
            // means there is nothing to run, and the command completes.
            List<ICommand> commands = ParseGartaTor(gartator);
            if (commands != null)
            {
                // The executor runs the returned commands in InnerCommandContext. Its completion
                // and errors become this command's, and each notification it emits is sent with
                // the response fed back into it.
                _commandSetExecutor = new CommandSetExecutor(commands, InnerCommandContext);
                _commandSetExecutor.Completed += (s1, e1) =>
                        {
                            this.OnCompleted();
                        };
                _commandSetExecutor.ErrorOccured += (s1, e1) =>
                        {
                            this.OnErrorOccured(e1.CommandResult, null);
                        };
                _commandSetExecutor.NotificationSent += (s1, e1) =>
                        {
                            e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
                        };
                _commandSetExecutor.Start();
            }
            else
                OnCompleted();
        }

        /// <summary>
        /// Gets a new, unused record file path in the records directory.
        /// </summary>
        private string GetRecordFile()
        {
            string installDir = ServiceLocator.GetService<ILocationHelper>().GetInstallDirecoryLocation();
            string recordsDir = Path.Combine(installDir, _recordsDir);
            if (!Directory.Exists(recordsDir))
            {
                Directory.CreateDirectory(recordsDir);
            }
            string fileName;
            string recordFile;
            // Loops until a fresh GUID name, written as 32 hex digits plus the Format extension,
            // does not already exist in the folder.
            do
            {
                _fileName = Guid.NewGuid().ToString("N");
                fileName = _fileName + "." + Format;
                recordFile = Path.Combine(recordsDir, fileName);
            }
            while (File.Exists(recordFile));
            return recordFile;
        }

        protected override void OnCleanUp()
        {
            // Ends any running recording when the command is cleaned up; if recording never
            // started or already ended, the guard makes this a no-op.
            EndRecording();
        }
    }
}
