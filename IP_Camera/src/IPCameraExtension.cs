/*
 * Implements one PBX extension per IP camera configuration. Each incoming call gets an
 * IPCameraCallHandler that streams from the one shared camera object, and GUI control requests go
 * to the handler whose CallId matches. At construction the config is copied into fields, the
 * camera object is created and a first connection test runs in the background. A 30-second timer
 * repeats that test once the camera has been reached. With motion detection on, a second 30-second
 * timer starts or closes an alert handler as the configured time profile switches on or off. The
 * public and timer methods guard shared state with _sync, while ConnectionTest and the camera
 * event handlers run without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Ozeki.Media.MediaHandlers;
using Ozeki.Media.IPCamera;
using VeltaBex.TimeProfiles;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using System.Timers;
using System.Threading.Tasks;
using Ozeki.Media.WebCam;
using Ozeki.Media.IPCamera.PTZ;

namespace IP_Camera
{
    public class IPCameraExtension : IExtension
    {
        /// <summary>
        /// Guards the handler list, the timers and the alert handler; nested calls such as
        /// GetProperties calling GetDetectorProperties re-enter it on the same thread.
        /// </summary>
        private object _sync;
        /// <summary>
        /// Live call handlers, one per answered call; each is removed and closed when it raises
        /// Completed.
        /// </summary>
        private List<IPCameraCallHandler> _callHandlers;
        private ILog _logger;

        /// <summary>
        /// Single camera object used for connection tests and also handed to every call handler for
        /// streaming.
        /// </summary>
        private IIPCamera _testCamera;
        private IPCameraConfig _config;
        /// <summary>
        /// Last logged state; it starts as DISCONNECTED, so a first CONNECTED event is logged but a
        /// first DISCONNECTED event is not.
        /// </summary>
        private IPCameraState _cameraState;

        private string _domainHost;
        private string _username;
        private string _password;

        private ListenedMedia _listenedMedia;

        private ITimeProfileGUIService _timeProfileGuiService;
        private HighlightMotion _highlightMotion;

        private bool _detectorEnabled;
        /// <summary>
        /// Set by the first successful test; until then the inactivity timer skips retesting.
        /// </summary>
        private bool _connectedOnce;
        /// <summary>
        /// True only while ConnectionTest is connecting; state events that arrive while it is false
        /// are ignored.
        /// </summary>
        private bool _connectionTest;
        /// <summary>
        /// Allows a single error log; state transitions set it again.
        /// </summary>
        private bool _showError;
        private System.Timers.Timer _inactivityTester;
        private System.Timers.Timer _timeProfileTester;
        /// <summary>
        /// True when the factory reports an RTSP URI; such cameras are tested with Start and report
        /// STARTED instead of CONNECTED.
        /// </summary>
        private bool _rtspUri;

        private IPCameraAlertHandler _alertHandler;

        /// <summary>
        /// Set true when a test reaches CONNECTED (STARTED for RTSP) and false on authorization,
        /// connection or invalid-URI errors.
        /// </summary>
        public bool IsExtensionReached { get; private set; }

        /// <summary>
        /// GetProperties must run before InitializeCamera, which needs the host and credentials it
        /// copies. The time-profile timer is created only with motion detection, so
        /// _timeProfileTester can stay null.
        /// </summary>
        public IPCameraExtension(IPCameraConfig ipCameraConfig)
        {
            _sync = new object();
            _timeProfileGuiService = ServiceLocator.GetService<ITimeProfileGUIService>();
            ExtensionID = ipCameraConfig.ID;
            _logger = LogManager.GetLogger("Extension.CCTVCamera." + ExtensionID);
            _connectedOnce = false;
            _rtspUri = false;
            _config = ipCameraConfig;
            _callHandlers = new List<IPCameraCallHandler>();
            _cameraState = IPCameraState.DISCONNECTED;
            GetProperties();
            InitializeCamera();
            InitializeInactivityTimer();
            if (_config.MotionDetection)
                InitializeTimeProfileTest();
        }

        /// <summary>
        /// Uses the first handler with a matching call id; an unknown id is ignored, as in
        /// SetHomePosition and GoToHomePosition.
        /// </summary>
        public void MoveCamera(string callId, MoveDirection direction)
        {
            lock (_sync)
            {
                var callHandler = _callHandlers.FirstOrDefault(c => c.CallId == callId);
                if (callHandler == null)
                {
                    return;
                }
                callHandler.MoveCamera(direction);
            }
        }

        /// <summary>
        /// Returns null when no handler matches the call id.
        /// </summary>
        public CameraAttributes GetAttributes(string callId)
        {
            lock (_sync)
            {
                var callHandler = _callHandlers.FirstOrDefault(c => c.CallId == callId);

                if (callHandler == null)
                {
                    return null;
                }

                return callHandler.GetAttributes();
            }
        }

        public void SetHomePosition(string callId)
        {
            lock (_sync)
            {
                var callHandler = _callHandlers.FirstOrDefault(c => c.CallId == callId);
                if (callHandler == null)
                {
                    return;
                }
                callHandler.SetHomePosition();
            }
        }

        public void GoToHomePosition(string callId)
        {
            lock (_sync)
            {
                var callHandler = _callHandlers.FirstOrDefault(c => c.CallId == callId);
                if (callHandler == null)
                {
                    return;
                }
                callHandler.GoToHomePosition();
            }
        }
        

        #region IExtension impelentation

        public void OnMessageReceived(Message message)
        {
        }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            lock (_sync)
            {
                if (call.DialInfo.CallerID == "127.0.0.1")
                    StartCallHandler(call, ListenedMedia.VIDEO);
                else
                    StartCallHandler(call, _listenedMedia);
            }
        }

        public void Close()
        {
            lock (_sync)
            {
                // The first exception ends the remaining steps and is swallowed.
                try
                {
                    _inactivityTester.Dispose();
                    // Null when motion detection was off at construction.
                    if (_timeProfileTester != null)
                    {
                        _timeProfileTester.Dispose();
                    }
                    _testCamera.Disconnect();
                    if (_alertHandler != null)
                    {
                        _alertHandler.Close();
                    }
                    foreach (var callHandler in _callHandlers)
                    {
                        callHandler.Close();
                    }
                }
                catch (Exception) { }
            }
        }

        public string ExtensionID { get; private set; }

        public string Type { get; private set; }

        #endregion

        #region Private methods

        private void InitializeInactivityTimer()
        {
            lock (_sync)
            {
                _inactivityTester = new System.Timers.Timer();
                // 30 * 1000 ms is a 30-second period; AutoReset repeats it until Close disposes
                // the timer.
                _inactivityTester.Interval = 30 * 1000;
                _inactivityTester.AutoReset = true;
                _inactivityTester.Elapsed += _inactivityTest_Elapsed;
                _inactivityTester.Start();
            }
        }

        private void InitializeTimeProfileTest()
        {
            lock (_sync)
            {
                _timeProfileTester = new System.Timers.Timer();
                _timeProfileTester.Interval = 30 * 1000;
                _timeProfileTester.AutoReset = true;
                _timeProfileTester.Elapsed += _timeProfileTest_Elapsed;
                _timeProfileTester.Start();
            }
        }

        /// <summary>
        /// Runs every 30 seconds. For example, if the profile turns off while an alert handler
        /// exists, that handler is closed and cleared, and the next tick that finds the profile on
        /// creates a new one.
        /// </summary>
        void _timeProfileTest_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_sync)
            {
                bool isEnabled = true;
                // The always-on profile skips the time-profile lookup and counts as enabled.
                if (_config.TimeProfile != IPCameraConfig.AlwaysTimeProfile)
                {
                    isEnabled = _timeProfileGuiService.CheckTimeProfileFromDate(_config.TimeProfile, DateTime.Now);
                }

                // Only transitions act: an enabled tick with a running handler, or a disabled tick
                // with none, changes nothing.
                if (isEnabled && _alertHandler == null)
                {
                    _alertHandler = new IPCameraAlertHandler(_config, _logger.Logger.Name);
                    _alertHandler.Start();
                }
                else if (!isEnabled && _alertHandler != null)
                {
                    _alertHandler.Close();
                    _alertHandler = null;
                }
            }
        }

        private void _inactivityTest_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_sync)
            {
                // A camera that has never been reached is not retested here.
                if (_connectedOnce)
                {
                    ConnectionTest();
                }
            }
        }

        private void GetProperties()
        {
            lock (_sync)
            {
                _domainHost = _config.IPAddress;
                _username = _config.Username;
                _password = _config.Password;
                _listenedMedia = _config.ListenedMedia;
                GetDetectorProperties();
            }
        }

        private void GetDetectorProperties()
        {
            lock (_sync)
            {
                var startDetection = _config.MotionDetection;
                if (startDetection)
                {
                    _detectorEnabled = true;
                }
                else
                {
                    _detectorEnabled = false;
                }
                // Any value other than OFF, RED or GREEN falls back to OFF.
                switch (_config.MotionHighlight)
                {
                    case HighlightMotion.OFF:
                        _highlightMotion = HighlightMotion.OFF;
                        break;
                    case HighlightMotion.RED:
                        _highlightMotion = HighlightMotion.RED;
                        break;
                    case HighlightMotion.GREEN:
                        _highlightMotion = HighlightMotion.GREEN;
                        break;
                    default:
                        _highlightMotion = HighlightMotion.OFF;
                        break;
                }
            }
        }

        private void InitializeCamera()
        {
            lock (_sync)
            {
                // Built from the host and credentials that GetProperties copied from the config.
                _testCamera = IPCameraFactory.GetCamera(_domainHost, _username, _password, false);
                _testCamera.CameraStateChanged += _testCamera_CameraStateChanged;
                _testCamera.CameraErrorOccurred += _testCamera_CameraErrorOccurred;
                if (_testCamera.UriType == CameraUriType.RTSPUri)
                {
                    _rtspUri = true;
                }
                // The first test runs on the thread pool, so the constructor returns without
                // waiting for the camera.
                Task.Factory.StartNew(ConnectionTest);
            }
        }

        /// <summary>
        /// The flag is set before connecting so that state events raised during Connect or Start
        /// are counted. It is cleared before Disconnect, so the resulting DISCONNECTED event is
        /// ignored. Exceptions are only logged.
        /// </summary>
        private void ConnectionTest()
        {
            try
            {
                _connectionTest = true;
                if (!_rtspUri)
                {
                    _testCamera.Connect();
                }
                else
                {
                    _testCamera.Start();
                }
                _connectionTest = false;
                _testCamera.Disconnect();
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("ConnectionTest error: {0}", ex.Message);
            }
        }

        private void _testCamera_CameraErrorOccurred(object sender, CameraErrorEventArgs e)
        {
            switch (e.Error)
            {
                case IPCameraError.AUTHORIZATION_ERROR:
                case IPCameraError.CONNECTION_ERROR:
                case IPCameraError.INVALID_URI:
                    IsExtensionReached = false;
                    // Example: after a state change has set the flag, the first connection error
                    // is logged and later errors stay silent until the next state change.
                    if (_showError)
                    {
                        _showError = false;
                        _logger.ErrorFormat("Error occurred during connecting to device: {0}", e.Error);
                    }
                    break;
            }
        }

        private void _testCamera_CameraStateChanged(object sender, CameraStateEventArgs e)
        {
            switch (_connectionTest)
            {
                case true:
                    {
                        var state = e.State;
                        // Non-RTSP cameras count CONNECTED as success and re-arm _showError on
                        // each change; RTSP cameras count STARTED and leave _showError as it is.
                        if (!_rtspUri)
                        {
                            switch (state)
                            {
                                case IPCameraState.CONNECTED:
                                    IsExtensionReached = true;
                                    if (!_connectedOnce)
                                    {
                                        _connectedOnce = true;
                                    }
                                    if (_cameraState != state)
                                    {
                                        _cameraState = state;
                                        _logger.InfoFormat("Camera state changed to: " + state);
                                        _showError = true;
                                    }
                                    break;
                                case IPCameraState.DISCONNECTED:
                                    if (_cameraState != state)
                                    {
                                        _cameraState = state;
                                        _logger.InfoFormat("Camera state changed to: " + state);
                                        _showError = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            switch (state)
                            {
                                case IPCameraState.STARTED:
                                    IsExtensionReached = true;
                                    if (!_connectedOnce)
                                    {
                                        _connectedOnce = true;
                                    }
                                    if (_cameraState != state)
                                    {
                                        _cameraState = state;
                                        _logger.InfoFormat("Camera state changed to: " + state);
                                    }
                                    break;
                                case IPCameraState.DISCONNECTED:
                                    if (_cameraState != state)
                                    {
                                        _cameraState = state;
                                        _logger.InfoFormat("Camera state changed to: " + state);
                                    }
                                    break;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// The handler is added to the list before StartToListen so that its Completed event can
        /// find it; any exception from construction or start is swallowed.
        /// </summary>
        private void StartCallHandler(IPBXCall call, ListenedMedia listenedMedia = ListenedMedia.VIDEO)
        {
            lock (_sync)
            {
                try
                {
                    var callHandler = new IPCameraCallHandler(_testCamera, _password, listenedMedia, _detectorEnabled, _config, _highlightMotion, _logger.Logger.Name);
                    callHandler.Completed += callHandler_Completed;
                    _callHandlers.Add(callHandler);
                    callHandler.StartToListen(call);
                }
                catch { }
            }
        }

        /// <summary>
        /// The sender is the handler that finished; it is removed from the list and then closed.
        /// </summary>
        private void callHandler_Completed(object sender, EventArgs e)
        {
            lock (_sync)
            {
                try
                {
                    var callHandler = (IPCameraCallHandler)sender;
                    _callHandlers.Remove(callHandler);
                    callHandler.Close();
                    callHandler = null;
                }
                catch { }
            }
        }
        #endregion
    }
}
