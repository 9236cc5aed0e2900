/*
 * Records one call session to disk and can encrypt the result. The constructor builds the file
 * names, removes old files with the same names, creates the recorders and looks up the encryption
 * key. Start attaches the recorders to the session, ReplaceSession moves them to another session,
 * and Stop detaches and finishes them. For MP3 and WAV, completion comes straight from Stop; for
 * MP4 it comes once both multiplex callbacks have arrived. From there, OnRecordFinished either
 * starts encrypting every file or raises FinishedRecording. With encryption, the event waits until
 * the encryptor has reported completion as many times as there are recorded files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using VeltaBex.Config.CallRecording;
using VeltaBex.Config.EncryptionKeys;
using VeltaBex.GUI.EncryptionKeys;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.Encryption;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using Ozeki.Media.MediaHandlers.Video;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Session;

namespace MelleTra.CallRecording
{
    internal class ConnectorContext
    {
        #region Fields

        /// <summary>
        /// Not readonly because ReplaceSession swaps it; Stop always acts on whichever session is
        /// current at that moment.
        /// </summary>
        private ISession _session;
        private readonly CallRecordingConfig _config;

        /// <summary>
        /// Set only for MP3 and WAV, writing to the single recorded file; it stays null for MP4.
        /// </summary>
        private readonly IAudioReceiver _audioRecorder;

        /// <summary>
        /// Set only for MP4, writing _recordedFiles[0] and [1]; null otherwise, which
        /// OnRecordFinished checks before disposing.
        /// </summary>
        private readonly MPEG4Recorder _callerRecorder;
        private readonly MPEG4Recorder _calleeRecorder;

        private readonly RecordingFormat _recordingFormat;
        /// <summary>
        /// Guards the two multiplex flags and the final encryption clean-up, both reached from
        /// recorder and encryptor callbacks.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Null unless encryption is enabled, a key name is configured and the key is found;
        /// OnRecordFinished treats null as "no encryption".
        /// </summary>
        private ICryptoService encryptor;
        private IEncryptionKeysService encryptionKeysService;

        private readonly ILog _logger;
        /// <summary>
        /// 0 until the first Dispose call, then 1; Interlocked.Exchange lets only one caller get
        /// past the check in Dispose(bool).
        /// </summary>
        private int _disposed;
        private readonly bool _recordVideo;
        /// <summary>
        /// Set by the first Stop call so later calls, including the one from Dispose, return at
        /// once.
        /// </summary>
        private bool _finished;
        /// <summary>
        /// Each flag is set when its MP4 recorder reports multiplexing done; OnRecordFinished runs
        /// only when both are true.
        /// </summary>
        private bool _callerMultiplexFinished;
        private bool _calleeMultiplexFinished;
        /// <summary>
        /// Holds the plain output paths until encryption finishes, then the encrypted paths
        /// instead.
        /// </summary>
        private List<string> _recordedFiles;
        /// <summary>
        /// Filled by OnRecordFinished in the same order as _recordedFiles.
        /// </summary>
        private List<string> _encryptedFileNames;
        private event EventHandler<EventArgs> _finishedRecording;

        /// <summary>
        /// Incremented once per Completed callback and compared with _recordedFiles.Count to detect
        /// that every file is encrypted.
        /// </summary>
        private int encryptedFileCount;
        /// <summary>
        /// Makes the clean-up and event run only once, even if the count check passes on more than
        /// one callback.
        /// </summary>
        private bool encryptorCompleted;
        #endregion

        #region Properties

        /// <summary>
        /// Returns a copy, so callers cannot change the internal list; after encryption completes
        /// it holds the ".enc" names.
        /// </summary>
        public string[] RecordedFiles
        {
            get { return _recordedFiles.ToArray(); }
        }

        #endregion



        public ConnectorContext(ISession session, CallRecordingConfig config)
        {
            _logger = LogManager.GetLogger("CallRecordingService");
            _recordingFormat = config.RecordingFormat;
            _recordVideo = config.RecordVideo;
            _session = session;
            _config = config;
            // GetRecordingFileNames reads _session and _config, so both must be assigned before
            // this call.
            _recordedFiles = this.GetRecordingFileNames();
            _encryptedFileNames = new List<string>();
            // Clears leftovers with the same names; a failed delete is logged and construction
            // continues.
            foreach (string recordedFile in _recordedFiles)
            {
                if (File.Exists(recordedFile))
                {
                    try
                    {
                        File.Delete(recordedFile);
                    }
                    catch (Exception exception)
                    {
                        _logger.ErrorFormat("Error occured while deleting file {0}: {1}", recordedFile,
                            exception.Message);
                    }
                }
            }
            // Audio formats use only index 0, MP4 uses both entries; a format outside these three
            // leaves every recorder null.
            switch (_recordingFormat)
            {
                case RecordingFormat.MP3:
                    _audioRecorder = new MP3StreamRecorder(_recordedFiles[0]);
                    break;
                case RecordingFormat.WAV:
                    _audioRecorder = new WaveStreamRecorder(_recordedFiles[0]);
                    break;
                case RecordingFormat.MP4:
                    _callerRecorder = new MPEG4Recorder(_recordedFiles[0]);
                    _calleeRecorder = new MPEG4Recorder(_recordedFiles[1]);
                    break;
            }
            // The key is resolved here, so a key that is missing at construction time means this
            // recording is not encrypted.
            InitializeEncryptor();
            ILogEx.LogWithCode(_logger, PBXLogCodes.CallRecordingActiveListening, session, String.Join(", ", _recordedFiles));
        }

        #region Overrides

        /// <summary>
        /// Runs Stop through Dispose(false) unless Dispose already ran, so Stop may touch the
        /// session and recorders from the finalizer.
        /// </summary>
        ~ConnectorContext()
        {
            Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// MP3 and WAV recorders are connected to the Remote party and started explicitly; MP4
        /// recorders are only connected. Both MP4 audio recorders receive the same Remote audio,
        /// while video is split per party.
        /// </summary>
        public void Start()
        {
            switch (_recordingFormat)
            {
                case RecordingFormat.MP3:
                    _session.ConnectAudioReceiver(CallParty.Remote, _audioRecorder);
                    ((MP3StreamRecorder) _audioRecorder).Start();
                    break;
                case RecordingFormat.WAV:
                    _session.ConnectAudioReceiver(CallParty.Remote, _audioRecorder);
                    ((WaveStreamRecorder) _audioRecorder).Start();
                    break;
                case RecordingFormat.MP4:

                    // When video is off, only the audio receivers are connected, so the MP4 files
                    // hold audio only.
                    if (_recordVideo)
                    {
                        _session.ConnectVideoReceiver(CallParty.Caller, _callerRecorder.VideoRecorder);
                        _session.ConnectVideoReceiver(CallParty.Callee, _calleeRecorder.VideoRecorder);
                    }
                    _session.ConnectAudioReceiver(CallParty.Remote, _callerRecorder.AudioRecorder);
                    _session.ConnectAudioReceiver(CallParty.Remote, _calleeRecorder.AudioRecorder);
                    break;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each receiver is disconnected from the old session and connected to newSession; MP4
        /// moves both audio and both video receivers.
        /// </summary>
        public void ReplaceSession(ISession newSession)
        {
            if (_recordingFormat == RecordingFormat.MP4)
            {
                _session.DisconnectAudioReceiver(CallParty.Remote, _callerRecorder.AudioRecorder);
                _session.DisconnectAudioReceiver(CallParty.Remote, _calleeRecorder.AudioRecorder);

                newSession.ConnectAudioReceiver(CallParty.Remote, _callerRecorder.AudioRecorder);
                newSession.ConnectAudioReceiver(CallParty.Remote, _calleeRecorder.AudioRecorder);

                _session.DisconnectVideoReceiver(CallParty.Caller, _callerRecorder.VideoRecorder);
                _session.DisconnectVideoReceiver(CallParty.Callee, _calleeRecorder.VideoRecorder);

                newSession.ConnectVideoReceiver(CallParty.Caller, _callerRecorder.VideoRecorder);
                newSession.ConnectVideoReceiver(CallParty.Callee, _calleeRecorder.VideoRecorder);
            }
            else
            {
                _session.DisconnectAudioReceiver(CallParty.Remote, _audioRecorder);
                newSession.ConnectAudioReceiver(CallParty.Remote, _audioRecorder);
            }
            // Assigned last so the disconnect calls above still reach the old session.
            _session = newSession;
        }

        /// <summary>
        /// MP3 and WAV finish synchronously through OnRecordFinished. MP4 finishes later, when both
        /// multiplex callbacks have arrived. Exceptions are caught and discarded, so the caller
        /// never sees an error from Stop.
        /// </summary>
        public void Stop()
        {
            if (_finished)
            {
                return;
            }
            // Set before any work so a repeated or re-entrant call returns immediately.
            _finished = true;
            try
            {
                switch (_recordingFormat)
                {
                    case RecordingFormat.MP3:
                        if (((MP3StreamRecorder) _audioRecorder).IsStreaming)
                        {
                            ((MP3StreamRecorder) _audioRecorder).Stop();
                        }
                        // The recorder is disposed before OnRecordFinished hands its file to the
                        // encryptor.
                        _audioRecorder.Dispose();
                        OnRecordFinished();
                        break;
                    case RecordingFormat.WAV:
                        if (((WaveStreamRecorder) _audioRecorder).IsStreaming)
                        {
                            ((WaveStreamRecorder) _audioRecorder).Stop();
                        }
                        _audioRecorder.Dispose();
                        OnRecordFinished();
                        break;
                    case RecordingFormat.MP4:
                        if (_recordVideo)
                        {
                            _session.DisconnectVideoReceiver(CallParty.Caller, _callerRecorder.VideoRecorder);
                            _session.DisconnectVideoReceiver(CallParty.Callee, _calleeRecorder.VideoRecorder);
                        }
                        _session.DisconnectAudioReceiver(CallParty.Remote, _callerRecorder.AudioRecorder);
                        _session.DisconnectAudioReceiver(CallParty.Remote, _calleeRecorder.AudioRecorder);

                        // Handlers are subscribed before Multiplex is called, so a completion
                        // reported during that call is still seen.
                        _callerRecorder.MultiplexFinished += OnMultiplexFinished;
                        _calleeRecorder.MultiplexFinished += OnMultiplexFinished;

                        _callerRecorder.Multiplex();
                        _calleeRecorder.Multiplex();
                        break;
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Encryption needs both UseEncryption and a non-empty key name; an unknown key returns
        /// quietly with encryptor left null, and other errors are only logged.
        /// </summary>
        private void InitializeEncryptor()
        {
            try
            {
                if (_config.UseEncryption && !String.IsNullOrEmpty(_config.EncryptionKey))
                {
                    encryptionKeysService = ServiceLocator.GetService<IEncryptionKeysService>();
                    EncryptionKey key = encryptionKeysService.Get(_config.EncryptionKey);
                    if (key == null) { return; }
                    encryptor = CryptoService.FromString(WorkType.Encryption, key.EncryptedKey);
                    encryptor.Completed += EncryptorOnCompleted;
                }
            }
            catch (Exception e)
            {
                _logger.ErrorFormat("Error occured while initialising the encryptor: {0}", e.Message);
            }
        }

        /// <summary>
        /// Runs once per encrypted file. For MP4 with two files, the first call makes the count 1
        /// and does nothing; the second makes it 2, which equals _recordedFiles.Count, and runs the
        /// clean-up. The count is checked outside the lock and again inside it.
        /// </summary>
        private void EncryptorOnCompleted(object sender, CompletedEventArgs completedEventArgs)
        {
            Interlocked.Increment(ref encryptedFileCount);
            // Run clean-up actions only when the encryption of the recording file is finished
            if (encryptedFileCount == _recordedFiles.Count)
            {
                lock(_sync)
                {
                    if(encryptedFileCount == _recordedFiles.Count)
                    {
                        if(encryptorCompleted)
                        {
                            return;
                        }
                        encryptorCompleted = true;
                        try
                        {
                            // Delete old files
                            foreach (var recordedFile in _recordedFiles)
                            {
                                // A failed delete is ignored, leaving the plain file on disk next
                                // to the encrypted one.
                                if (File.Exists(recordedFile))
                                {
                                    try
                                    {
                                        File.Delete(recordedFile);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            // From here on, RecordedFiles reports the encrypted names.
                            _recordedFiles.Clear();
                            _recordedFiles.AddRange(_encryptedFileNames);
                        }
                        catch(Exception ex)
                        {
                            _logger.ErrorFormat("Error occured while finishing the encryption progress: {0}", ex.Message);
                        }
                        // Raised even when the clean-up above threw, since that error is only
                        // logged.
                        RaiseRecordFinished();

                    }
                }
            }
        }

        /// <summary>
        /// Any sender other than _callerRecorder counts as the callee. Taking the lock means the
        /// second callback always sees the first one's flag. The bool in the event arguments is not
        /// checked.
        /// </summary>
        private void OnMultiplexFinished(object sender, VoIPEventArgs<bool> e)
        {
            lock (_sync)
            {
                if(sender == _callerRecorder)
                {
                    _callerMultiplexFinished = true;
                }
                else
                {
                    _calleeMultiplexFinished = true;
                }
    
                if (_calleeMultiplexFinished && _callerMultiplexFinished)
                {
                    OnRecordFinished();
                }
            }
        }
        
        /// <summary>
        /// Disposes the MP4 recorders if present. If there is no encryptor, it raises
        /// FinishedRecording at once; otherwise the event is left to EncryptorOnCompleted.
        /// </summary>
        private void OnRecordFinished()
        {
            if (_callerRecorder != null)
            {
                _callerRecorder.Dispose();
            }
            if (_calleeRecorder != null)
            {
                _calleeRecorder.Dispose();
            }
            if (this.encryptor != null)
            {
                FileInfo fileInfo;
                string newFileName;
                foreach (var recordedFile in _recordedFiles)
                {
                    fileInfo = new FileInfo(recordedFile);
                    // Inserts ".enc" before the extension, e.g. "rec/a_b.mp3" becomes
                    // "rec/a_b.enc.mp3"; generated names always contain a dot.
                    newFileName = recordedFile.Substring(0, recordedFile.LastIndexOf('.')) + ".enc" + fileInfo.Extension;
                    // The name is recorded before Start, so the list is complete before the last
                    // completion swaps it into _recordedFiles.
                    _encryptedFileNames.Add(newFileName);
                    this.encryptor.Start(recordedFile,newFileName);
                }
            }
            else
            {
                this.RaiseRecordFinished();
            }
            
        }

        /// <summary>
        /// Copies the delegate to a local so a handler removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        private void RaiseRecordFinished()
        {
            EventHandler<EventArgs> handler = _finishedRecording;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The pattern is yyyy_MM_dd_HHmmss_caller_callee_sessionID, and the extension is the
        /// lowercased format name, e.g. MP3 gives "mp3". MP4 gives two files, one ending
        /// "_caller.mp4" and one ending "_callee.mp4". The session ID keeps calls in the same
        /// second between the same parties apart.
        /// </summary>
        private List<string> GetRecordingFileNames()
        {
            // Name parts are built from dial info and cleaned, so display names cannot break the
            // path.
            string caller = ToFileNamePart(GetNameFromSIPAddress(_session.CallerInfo.DialInfo));
            string callee = ToFileNamePart(GetNameFromSIPAddress(_session.CalleeInfo.DialInfo));
            // Local time is used for the timestamp part of the name.
            DateTime now = DateTime.Now;
            string fileFormat = _config.RecordingFormat.ToString().ToLower();

            if (_recordingFormat == RecordingFormat.MP4)
            {
                // Both MP4 files share this base and differ only by the "_caller.mp4" or
                // "_callee.mp4" suffix.
                string id = String.Format("{0}_{1}_{2}_{3}", now.ToString("yyyy_MM_dd_HHmmss"), caller, callee, _session.SessionID);
                string fileName = Path.Combine(_config.RecordingPath, id);
                return new List<string> { fileName + "_caller.mp4", fileName + "_callee.mp4" };
            }

            return new List<string>
            {
                Path.Combine(_config.RecordingPath, String.Format("{0}_{1}_{2}_{3}.{4}", now.ToString("yyyy_MM_dd_HHmmss"), caller, callee, _session.SessionID, fileFormat))
            };
        }

        /// <summary>
        /// Replaces each character that is invalid in file names with '_', keeping the length, e.g.
        /// "a/b" becomes "a_b". Null or empty input is returned unchanged.
        /// </summary>
        private static string ToFileNamePart(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            char[] invalid = Path.GetInvalidFileNameChars();
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns the caller ID alone when there is no display name, and the display name alone
        /// when the two are equal. Otherwise it joins them, e.g. display "Desk" and ID "1001" give
        /// "Desk_1001". The same method is used for both callee and caller dial info.
        /// </summary>
        private string GetNameFromSIPAddress(DialInfo dialInfo)
        {
            if (dialInfo == null)
            {
                return String.Empty;
            }
            try
            {
                string displayName = dialInfo.CallerDisplay;
                string callerID = dialInfo.CallerID;
                if (String.IsNullOrEmpty(displayName))
                {
                    return callerID;
                }
                else
                {
                    return displayName == callerID ? displayName : String.Format("{0}_{1}", displayName, callerID);
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger,PBXLogCodes.CallRecordingSaveName, ex.Message);
                // The fallback is the CallerID, or an empty string when it is null or empty.
                return String.IsNullOrEmpty(dialInfo.CallerID) ? String.Empty : dialInfo.CallerID;
            }
        }

        /// <summary>
        /// The disposing flag is not used; both Dispose and the finalizer end up in Stop.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }
            Stop();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after the final files are in place, whether plain or encrypted; RecordedFiles
        /// then gives their paths.
        /// </summary>
        public event EventHandler<EventArgs> FinishedRecording
        {
            add { _finishedRecording += value; }
            remove { _finishedRecording -= value; }
        }

        #endregion

    }
}
