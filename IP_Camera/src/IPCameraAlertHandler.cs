/*
 * Turns motion in a single camera's video into runs of the configured GartaTor script. The
 * constructor builds the timers, the motion detector and the camera, then feeds the camera's video
 * channel into the detector; Start begins streaming and detection. A detection starts a run only
 * when _readyToPlay is set and no engine is held. Completed or ErrorOccured clears the engine and
 * starts the gap timer, while a one-shot warning timer drops a run that never reports back. All
 * shared state is guarded by _sync.
 */
using System;
using System.ComponentModel.Composition;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.Media.IPCamera;
using VeltaBex.GartaTor;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using System.Timers;
using Ozeki.Common;
using log4net;

namespace IP_Camera
{
	/// <summary>
	/// Watches one camera's video for motion and runs the configured GartaTor script, with at most one
	/// engine running at a time.
	/// </summary>
	class IPCameraAlertHandler
	{
		//Objects and variables
		private object _sync;

		//Media components
		private MotionDetector _detector;
		private MediaConnector _connector;

		//Configuration and helper objects
		private IPCameraConfig _config;
		private IIPCamera _alertCamera;

		//Properties for calls
		private CallState _callState;
		private IPBXCall _call;

		//OzMLs objects
		private GartaTorEngine _gartaTorEngine;

		//Logger
		private ILog _logger;

		//Timers and timer dependent flags
		private bool _readyToPlay;
		private Timer _gartaTorTimer;
		private Timer _warningTimer;

		//Constructors
		public IPCameraAlertHandler(IPCameraConfig config, string loggerName)
		{
			_sync = new object();
			_config = config;
			_readyToPlay = true;

			_connector = new MediaConnector();
			_logger = LogManager.GetLogger(loggerName);

			InitializeTimers();
			InitializeDetector();
			InitializeAlertCamera();

			// Must run last, since it needs both the camera from InitializeAlertCamera and the
			// detector from InitializeDetector.
			_connector.Connect(_alertCamera.VideoChannel, _detector);
		}
		//Methods

		public void Start()
		{
			_alertCamera.Start(null, ListenedMedia.Video);
			_detector.Start();
		}

		public void Close()
		{
			lock (_sync)
			{
				try
				{
					_warningTimer.Dispose();
					_gartaTorTimer.Dispose();
					_connector.Dispose();
					if (_detector != null)
					{
						_detector.Dispose();
					}
					_alertCamera.Disconnect();

					if (_gartaTorEngine != null)
					{
						_gartaTorEngine.Cancel();
					}
				}
				catch (Exception) 
				{
				}
			}
		}

		//Private methods

		private void InitializeTimers()
		{
			lock (_sync)
			{
				int frequency;
				_gartaTorTimer = new Timer();
				// GartaTorExecuteFrequency is in seconds; 5 gives a 5000 ms gap between script runs.
				frequency = _config.GartaTorExecuteFrequency * 1000;
				// A zero setting falls back to a 10000 ms gap: 0 * 1000 = 0, which becomes 10000.
				if (frequency == 0)
				{
					frequency = 10000;
				}
				_gartaTorTimer.Interval = frequency;
				// Not started here; it first runs after a script completes or fails, then keeps
				// setting _readyToPlay each interval, so the null engine check in the motion
				// handler is what prevents overlapping runs.
				_gartaTorTimer.AutoReset = true;
				_gartaTorTimer.Elapsed += new System.Timers.ElapsedEventHandler(_gartaTorTimer_Elapsed);

				_warningTimer = new Timer();
				// One-shot 600000 ms limit on a single run, started when a run begins and stopped
				// when it ends.
				_warningTimer.Interval = 600000;
				_warningTimer.AutoReset = false;
				_warningTimer.Elapsed += new ElapsedEventHandler(_warningTimer_Elapsed);
			}
		}

		private void InitializeDetector()
		{
			lock (_sync)
			{
				try
				{
					_detector = new MotionDetector();
					_detector.PixelIntensitySensitivy = _config.PixelIntensity;
					_detector.PixelAmountSensitivy = _config.PixelAmount;
					_detector.DetectionFPS = _config.FPSCheck;
					_detector.HighlightMotion = default(HighlightMotion);
					_detector.MotionDetection += new EventHandler<Ozeki.Media.MediaHandlers.MotionDetectionEvent>(_detector_MotionDetection);
				}
				catch
				{
				}
			}
		}

		private void InitializeAlertCamera()
		{
			lock (_sync)
			{
				_alertCamera = IPCameraFactory.GetCamera(_config.IPAddress, _config.Username, _config.Password, false);
				_alertCamera.CameraStateChanged += new EventHandler<CameraStateEventArgs>(_alertCamera_CameraStateChanged);
				_alertCamera.CameraErrorOccurred += new EventHandler<CameraErrorEventArgs>(_alertCamera_CameraErrorOccurred);
			}
		}

		private void _gartaTorTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			_readyToPlay = true;
		}

		private void _warningTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			lock (_sync)
			{
				_readyToPlay = true;
				// Forgets a run that raised neither Completed nor ErrorOccured so the next
				// detection can start another; the old engine is not cancelled.
				_gartaTorEngine = null;
				_logger.WarnFormat("The GartaTor engine couldn't finish it's execution.");
			}
		}

		private void _detector_MotionDetection(object sender, Ozeki.Media.MediaHandlers.MotionDetectionEvent e)
		{
			lock (_sync)
			{
				// Requires reported motion, an elapsed gap and no run in progress.
				if ((e.Detection) && (_readyToPlay) && (_gartaTorEngine == null))
				{
					// Started before the engine is built, so if construction or RunBatch throws,
					// this timer later restores _readyToPlay and clears any engine reference.
					RestartWarningTimer();
					_readyToPlay = false;
					try
					{
						_gartaTorEngine = new GartaTorEngine(new VeltaBex.GartaTor.CommandContext(null, _config.ID));
						_gartaTorEngine.ErrorOccured += new EventHandler<CommandResultEventArgs>(gartaTorEngine_ErrorOccured);
						_gartaTorEngine.Completed += new EventHandler<EventArgs>(gartaTorEngine_Completed);
						_gartaTorEngine.RunBatch(_config.GartaTorScript);
					}
					catch (Exception ex)
					{
						_logger.ErrorFormat("Error occurred during GartaTor execution: " + ex.Message);
					}
				}
			}
		}

		private void gartaTorEngine_Completed(object sender, EventArgs e)
		{
			lock (_sync)
			{
				_gartaTorEngine = null;
				RestartGartaTorTimer();
				_warningTimer.Stop();
				_logger.InfoFormat("GartaTor completed successfully.");
			}
		}

		private void gartaTorEngine_ErrorOccured(object sender, VeltaBex.GartaTor.CommandResultEventArgs e)
		{
			lock (_sync)
			{
				try
				{
					// Unhooking Completed stops a later completion from this engine restarting the
					// timers; the catch covers _gartaTorEngine already being cleared by the
					// warning timer.
					_gartaTorEngine.Completed -= new EventHandler<EventArgs>(gartaTorEngine_Completed);
					_gartaTorEngine = null;
				}
				catch { };

				RestartGartaTorTimer();
				_warningTimer.Stop();
				try
				{
					_logger.ErrorFormat("GartaTor error occurred: " + e.CommandResult.Message);
				}
				catch
				{
					_logger.ErrorFormat("GartaTor error occurred: Unknown Error.");
				}
			}
		}

		private void _alertCamera_CameraStateChanged(object sender, CameraStateEventArgs e)
		{
		}

		private void _alertCamera_CameraErrorOccurred(object sender, CameraErrorEventArgs e)
		{
			if (e.Details == null)
			{
				_logger.ErrorFormat("Alert camera error occurred: {0}", e.Error);
			}
			else
			{
				_logger.ErrorFormat("Alert camera error occurred: {0}", e.Details);
			}
		}

		private void RestartGartaTorTimer()
		{
			lock (_sync)
			{
				// Stop then Start makes the countdown begin again from the full interval.
				_gartaTorTimer.Stop();
				_gartaTorTimer.Start();
			}
		}
		private void RestartWarningTimer()
		{
			lock (_sync)
			{
				_warningTimer.Stop();
				_warningTimer.Start();
			}
		}
	}
}
