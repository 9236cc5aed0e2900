/*
 * Records the audio of the command's call into a wav or mp3 file and, when recording ends, posts a
 * completion notification to FinishedUrl and runs any command set returned in reply. OnStarted
 * checks the parameters and, if the call is in progress, StartRecording builds the media chain,
 * arms the timers and subscribes to the events. Recording ends through EndRecording, which is
 * reached from the duration timer, the inactivity timer, a finish digit or cleanup. The _sync lock
 * and the _recordInitialized flag make setup and teardown each run once per recording, whichever
 * trigger fires first. When Inactivity is above zero, the recorder waits for the first detected
 * voice before it starts writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.RecordWrapper;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.Media;
using GarmeNia;
using GarmeNia.Settings;
using VeltaBex.GartaTor.Notifications;
using GarmeNia.Util;
using EltaTor.Config;
using System.IO;
using Ozeki.VoIP.PBX.Services;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    [GartatorCommand]
    public class RecordCommand : AbstractCommand
    {
        /// <summary>
        /// Name of the directory inside of plugin used for saving records.
        /// </summary>
        public static string RecordsDir = "HttpRecordings";

        private MediaConnector _connector;
        private bool _recordInitialized;
        /// <summary>
        /// File name without extension. It is used as the id in the recording URL of the
        /// notification.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Fixed recording format: 8000 Hz, one channel, 16-bit samples.
        /// </summary>
        private AudioFormat _recordFormat;
        private IStreamRecorder _recorder;
        private PhoneCallAudioReceiver _audioReceiver;
        /// <summary>
        /// Guards StartRecording and EndRecording, because timer callbacks and DTMF events arrive
        /// on other threads.
        /// </summary>
        private object _sync;
        private IPBXCall _call;
        private AudioQualityEnhancer _audioEnhancer;
        private VADFilter _vadFilter;
        private Timer _durationTimer;
        private Timer _vadTimer;
        private CommandSetExecutor _commandSetExecutor;
        private string _recordFile;
        /// <summary>
        /// Set when the recorder actually starts, so the reported duration leaves out any time
        /// spent waiting for voice.
        /// </summary>
        private DateTime _startTime;
        private TimeSpan _recordDuration;
        private ICallManager _callManager;

        /// <summary>
        /// Duration until the recording will run at the most, expressed in seconds.
        /// (unless voice activity detector or call party will hang up first)
        /// </summary>
        [HttpParam("Duration until the recording will run at the most, expressed in seconds. (unless voice activity detector or call party will hang up first)", "60")]
        public int Duration { get; set; }

        /// <summary>
        /// When no voice is detected at the specified time in seconds, the command will be finished.
        /// </summary>
        [HttpParam("When voice is not detected for this amount of seconds, the record command will be finished.", "5")]
        public int Inactivity { get; set; }

        /// <summary>
        /// Mp3 or Wav audio format.
        /// </summary>
        [HttpParam("Record format supports mp3 or wav audio format, default is mp3.", "mp3")]
        public string Format { get; set; }

        /// <summary>
        /// URL that will be requested if the record is finished.
        /// </summary>
        [HttpParam("This URL will be requested if the record finished.", "http://yourapp.com/record_finished.php")]
        public string FinishedUrl { get; set; }

        /// <summary>
        /// Digits that finish recording, if one of these digits are pressed, the command will be terminated.
        /// </summary>
        [HttpParam("When one of these digits are pressed, the record command will be interrupted.", "1234567890*#")]
        public string FinishDigits { get; set; }

        /// <summary>
        /// Path where records are saved. If null, the records will be saved in the plugins install directory inside
        /// a record folder.
        /// </summary>
        [HttpParam("If the record path is specified, the audio file will be saved in the specified location.", "D:/recordings")]
        public string RecordPath { get; set; }

        public override string Name
        {
            get { return "Record"; }
        }

        public override string Description
        {
            get { return "Records the voice of the current call"; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        /// <summary>
        /// The media parts are created per instance and disposed in EndRecording, so one instance
        /// can record only once.
        /// </summary>
        public RecordCommand()
        {
            _connector = new MediaConnector();
            _audioReceiver = new PhoneCallAudioReceiver();
            _audioEnhancer = new AudioQualityEnhancer();
            _vadFilter = new VADFilter();
            _recordFormat = new AudioFormat(8000, 1, 16);
            _callManager = ServiceLocator.GetService<ICallManager>();
            _sync = new object();
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);
            }
            InnerCommandContext = context;

            // Empty or null Format falls back to mp3. Lowercasing then lets "MP3" or "Wav" pass
            // the check below.
            if (String.IsNullOrEmpty(Format))
            {
                Format = "mp3";
            }
            Format = Format.ToLowerInvariant();

            if (Format != "wav" && Format != "mp3")
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "Format", Name);
            }

            // Zero or negative Duration means one hour. For example, Duration 0 becomes 3600 s,
            // and the timer interval becomes 3,600,000 ms.
            if (Duration < 1)
            {
                Duration = 3600;
            }

            _call = context.Call;
            // If the call is no longer in progress, the command completes at once without a file
            // but still reports Ok.
            if (_call.CallState.IsInCall())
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
                // A second start on an already wired chain would connect the handlers twice, so it
                // returns early.
                if (_recordInitialized)
                {
                    return;
                }
                // Initializing record file and file format.
                _recordFile = GetRecordFile();
                if (Format == "wav")
                {
                    _recorder = new WavRecorder(_recordFile, _recordFormat);
                }
                else
                {
                    _recorder = new MP3Recorder(_recordFile, _recordFormat);
                }

                // Initializing media parts. Audio from the call is passed through
                // an audio enhancer, then sent to a voice activity detector
                // and stored in a record file.
                _vadFilter.ActivationLevel = -20;
                _audioEnhancer.AcousticEchoCancellation = false;
                _audioEnhancer.AutoGainControl = true;
                _audioEnhancer.NoiseReductionLevel = NoiseReductionLevel.None;
                _connector.Connect(_audioReceiver, _audioEnhancer);
                _connector.Connect(_audioEnhancer, _vadFilter);
                _connector.Connect(_audioEnhancer, _recorder.GetInnerHandler());
                _audioReceiver.AttachToCall(_call);

                //Initializing duration timer and voice activity detector timer.
                _durationTimer = new Timer();
                // Seconds to milliseconds, for example Duration 60 gives 60000. AutoReset false
                // makes the timer fire once.
                _durationTimer.Interval = Duration * 1000;
                _durationTimer.AutoReset = false;
                _durationTimer.Elapsed += DurationTimerOnElapsed;
                _durationTimer.Start();
                // With inactivity detection on, the recorder, the DTMF handler and the start time
                // are all deferred to the first VoiceDetected. If voice never comes, only the
                // duration timer ends the command, with no file reported.
                if (Inactivity > 0)
                {
                    _vadTimer = new Timer();
                    _vadTimer.Interval = Inactivity * 1000;
                    _vadTimer.AutoReset = false;
                    _vadTimer.Elapsed += VadTimerOnElapsed;
                    _vadFilter.VoiceDetected += VoiceDetected;
                }
                else
                {
                    // Without inactivity detection, recording and finish-digit handling start
                    // immediately.
                    _recorder.Start();
                    _call.DtmfReceived += CallOnDtmfReceived;
                    _startTime = DateTime.Now;
                }

                _recordInitialized = true;
            }
        }

        /// <summary>
        /// Called when voice activity detector detected voice in the conversation.
        /// </summary>
        private void VoiceDetected(object sender, EventArgs e)
        {
            // The first detection starts the recorder and the inactivity countdown. Later
            // detections go to the else branch.
            if (!_recorder.Running)
            {
                _recorder.Start();
                _vadTimer.Start();
                _call.DtmfReceived += CallOnDtmfReceived;
                _startTime = DateTime.Now;
            }
            else
            {
                // Assigning Interval to a running System.Timers.Timer restarts its countdown, so
                // the timer measures Inactivity seconds since the last detected voice.
                _vadTimer.Interval = Inactivity * 1000;
            }
        }

        /// <summary>
        /// Called when one of the predefined finish digits are pressed.
        /// </summary>
        private void CallOnDtmfReceived(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            String dtmf = DtmfNamedEventConverter.DtmfNamedEventsToString(e.Item.Signal.Signal);
            // Matches the pressed digit as a substring of FinishDigits. For example, with "#*",
            // pressing # ends recording and 5 does not. An empty FinishDigits disables this.
            if (!String.IsNullOrEmpty(FinishDigits) && FinishDigits.Contains(dtmf))
            {
                EndRecording();
            }
        }

        /// <summary>
        /// Stops the recording and sends the notification.
        /// </summary>
        private void EndRecording()
        {
            lock (_sync)
            {
                // Makes repeated triggers harmless, for example a finish digit and the duration
                // timer firing together, or cleanup after a normal end.
                if (!_recordInitialized)
                {
                    return;
                }
                // Read before Stop changes it. It is false when the recorder never started because
                // no voice was detected, and that yields a failed notification with no URL.
                var hasFile = _recorder.Running;
                _durationTimer.Stop();
                _durationTimer.Dispose();
                if (_vadTimer != null)
                {
                    _vadTimer.Stop();
                    _vadTimer.Dispose();
                }
                _recordDuration = DateTime.Now.Subtract(_startTime);
                
                // Teardown runs in the reverse order of setup: detach from the call, unwire the
                // chain, then dispose each part.
                _call.DtmfReceived -= CallOnDtmfReceived;
                _recorder.Stop();
                _audioReceiver.Detach();
                _connector.Disconnect(_audioEnhancer, _recorder.GetInnerHandler());
                _connector.Disconnect(_audioEnhancer, _vadFilter);
                _connector.Disconnect(_audioReceiver, _audioEnhancer);
                _audioEnhancer.Dispose();
                _recorder.Dispose();
                _connector.Dispose();
                _audioReceiver.Dispose();
                _recordInitialized = false;
                NotifyRecordFinished(hasFile);
            }
        }

        private void DurationTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            EndRecording();
        }

        private void VadTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            EndRecording();
        }

        private void NotifyRecordFinished(bool recordSuccess)
        {
            IPBXCall call = _call;

            // The owner is the extension of this call. The destination is the other party's
            // extension, or empty when the session container has no other call.
            string owner = call.Owner.ExtensionID;

            IBaseCall otherCall = _callManager.SessionContainer.GetOtherCall(call);
            string destination = "";
            if (otherCall != null)
            {
                destination = otherCall.Owner.ExtensionID;
            }

            // The recording URL uses the first binding of the PBX web server for its port, and a
            // fixed default port when no binding exists.
            var bindingInfo = ServiceLocator.GetService<IWebServerConfigStore>().Get("PBX").BindingInfos.FirstOrDefault();

            string ip = IPAddressInfo.GetIpAddress();
            string recordUrl = "";
            if (recordSuccess)
            {
                // The id is _fileName plus the requested Format. For example, RecordPath
                // "D:/recordings/call1.wav" with Format mp3 gives id "call1.mp3".
                recordUrl = string.Format("http://{0}:{1}/HTTPAPIDetails/GetRecordingFile?id={2}", ip,
                    bindingInfo == null ? 6222 : bindingInfo.ListenedPort, _fileName + "." + Format);
            }
            var notification = new RecordCompletedNotification(recordSuccess, recordUrl, (int)_recordDuration.TotalSeconds,
                owner, destination);
            // The reply to FinishedUrl is parsed as a command set. If there is none, the command
            // completes. Otherwise the command completes when that set finishes.
            var commandSet = ParseGartaTor(SendNotification(notification, FinishedUrl));
            if (commandSet == null)
            {
                OnCompleted();
                return;
            }
            // The follow-up set runs with this command's context, so it keeps acting on the same
            // call. Its own notifications are sent through this command.
            _commandSetExecutor = new CommandSetExecutor(commandSet, InnerCommandContext);
            _commandSetExecutor.Completed += (s, e1) =>
            {
                OnCompleted();
            };
            _commandSetExecutor.ErrorOccured += (s, e1) =>
            {
                OnErrorOccured(e1.CommandResult, null);
            };
            _commandSetExecutor.NotificationSent += (s, e1) =>
            {
                e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
            };
            _commandSetExecutor.Start();
        }

        /// <summary>
        /// Gets the record filename
        /// </summary>
        private string GetRecordFile()
        {
            // A given RecordPath is used as the full file path. Only its parent folder is created,
            // and an existing file there is not checked for.
            if (!String.IsNullOrEmpty(RecordPath))
            {
                var parent = Directory.GetParent(RecordPath).FullName;
                if (!Directory.Exists(parent))
                {
                    Directory.CreateDirectory(parent);
                }
                _fileName = Path.GetFileNameWithoutExtension(RecordPath);
                return RecordPath;
            }
            String installDir = ServiceLocator.GetService<ILocationHelper>().GetInstallDirecoryLocation();
            String recordsPath = Path.Combine(installDir, RecordsDir);
            if (!Directory.Exists(recordsPath))
            {
                Directory.CreateDirectory(recordsPath);
            }
            String fileName;
            do
            {
                // The "N" format gives 32 hex digits with no hyphens. The loop keeps drawing until
                // the name is unused in the records folder.
                _fileName = Guid.NewGuid().ToString("N");
                fileName = Path.Combine(recordsPath, _fileName + "." + Format);
            } while (File.Exists(fileName)); //checking if the filename is already in use
            return fileName;
        }


        /// <summary>
        /// Ends an active recording on cleanup, which also sends the notification. It does nothing
        /// if recording never started or has already ended.
        /// </summary>
        protected override void OnCleanUp()
        {
            EndRecording();
        }
    }
}
