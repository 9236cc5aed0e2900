/*
 * Connects an IP camera's audio and video to a PBX call and tears it down when the call ends.
 * StartToListen must supply the call first. When the call reaches Connected, the senders are
 * attached and the camera is started with the chosen media, and each time the camera reports
 * Streaming the call is answered. When the call ends the camera is disconnected and Completed is
 * raised. The PTZ methods pass straight through to the camera under _sync.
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
using Ozeki.Media.IPCamera.PTZ;

namespace IP_Camera
{
	class IPCameraCallHandler
	{
		//Objects and variables
		private object _sync;

		//Media components
		private MediaConnector _connector;
		private PhoneCallAudioSender _audioSender;
		private PhoneCallVideoSender _videoSender;
		private bool _detectorEnabled;

		//Configuration and helper objects
		private IIPCamera _ipCamera;
		private IPCameraConfig _config;
		private ListenedMedia _listenedMedia;

		//Properties for calls
		private CallState _callState;
		private IPBXCall _call;
		/// <summary>
		/// Null until StartToListen supplies a call.
		/// </summary>
		public string CallId
		{
			get
			{
				if (_call == null)
				{
					return null;
				}
				else
				{
					return _call.CallID;
				}
			}
		} 

		//Logger
		private ILog _logger;
	
		//Events required for the plugin to work
		public event EventHandler Completed;

		//Constructor
		public IPCameraCallHandler(IIPCamera camera, string password, ListenedMedia listenedStream, bool detectorEnabled, IPCameraConfig config, Ozeki.Media.MediaHandlers.HighlightMotion highlightMotion, string loggerName)
		{
			_sync = new object();
			_config = config;

			_connector = new MediaConnector();
			_audioSender = new PhoneCallAudioSender();
			_videoSender = new PhoneCallVideoSender();
			_logger = LogManager.GetLogger(loggerName);

			_detectorEnabled = detectorEnabled;
			_listenedMedia = listenedStream;	

			// A separate camera instance is opened from the given camera's host and user name,
			// using the password passed in.
			_ipCamera = IPCameraFactory.GetCamera(camera.DomainHost, camera.UserName, password, false);
			_ipCamera.CameraStateChanged += new EventHandler<CameraStateEventArgs>(_ipCamera_CameraStateChanged);
			_ipCamera.CameraErrorOccurred += new EventHandler<CameraErrorEventArgs>(_ipCamera_CameraErrorOccurred);
		}

		public void StartToListen(IPBXCall call)
		{
			lock (_sync)
			{
				_call = call;
				_call.CallStateChanged += new EventHandler<CallStateChangedArgs>(_call_CallStateChanged);
			}
		}

		public CameraAttributes GetAttributes()
		{
			lock (_sync)
			{
				if (_ipCamera == null)
				{
					return null;
				}
				// Returns null when no camera exists; only PTZ support is reported.
				return new CameraAttributes
				{
					PtzSupported = _ipCamera.IsPTZSupported,
				};
			}
		}

		public void MoveCamera(MoveDirection direction)
		{
			lock (_sync)
			{
				if (_ipCamera == null)
				{
					return;
				}
				_ipCamera.CameraMovement.ContinuousMove(direction, false, 0);
			}
		}

		public void SetHomePosition()
		{
			lock (_sync)
			{
				if (_ipCamera == null)
				{
					return;
				}
				_ipCamera.CameraMovement.SetHome();
			}
		}

		public void GoToHomePosition()
		{
			lock (_sync)
			{
				if (_ipCamera == null)
				{
					return;
				}
				_ipCamera.CameraMovement.GoToHome();
			}
		}

		public void Close()
		{
			lock (_sync)
			{
				try
				{
					// All steps share one try, so if hanging up or any disposal throws, the later
					// steps are skipped without logging.
					_call.HangUp();
					_connector.Dispose();
					_audioSender.Dispose();
					_videoSender.Dispose();
					_ipCamera.Disconnect();
				}
				catch { }
			}
		}
			
		//Events required by the plugin

		private void _ipCamera_CameraStateChanged(object sender, CameraStateEventArgs e)
		{
			var state = e.State;
			// Answers only on Streaming; this reads _call, so StartToListen must have run before
			// the camera starts streaming.
			if (state != IPCameraState.Streaming)
			{
				return;
			}
			_call.Answer();
		}

		private void _ipCamera_CameraErrorOccurred(object sender, CameraErrorEventArgs e)
		{
			if(e.Details == null)
			{
				_logger.ErrorFormat("Alert camera error occurred: {0}", e.Error);
			}
			else 
			{
				_logger.ErrorFormat("Alert camera error occurred: {0}", e.Details);
			}
		}

		private void _call_CallStateChanged(object sender, CallStateChangedArgs e)
		{
			_callState = e.State;
			switch (_callState)
			{
				case CallState.Connected:
					// The senders are attached to the call and wired to the camera channels before
					// the camera is started.
					InitializeMediaHandlers();
					_ipCamera.Start(null, _listenedMedia);
					break;
				case CallState.Error:
					_logger.ErrorFormat("Error occurred during the call: {0}", e.Error);
					break;
				case CallState.Completed:
					break;
				case CallState.Ringing:
					break;
			} 

			// Runs after the switch for whatever state IsCallEnded treats as ended, disconnecting
			// the camera and notifying listeners of Completed.
			if (CallStateEx.IsCallEnded(e.State))
			{
				_ipCamera.Disconnect();
				OnCompleted();
			}
		}
		
		//Private methods
		
		private void InitializeMediaHandlers()
		{
			try
			{
				if (_ipCamera != null)
				{
					// Both senders join the call before the connector feeds them the camera's
					// audio and video channels.
					_audioSender.AttachToCall(_call);
					_videoSender.AttachToCall(_call);
					_connector.Connect(_ipCamera.AudioChannel, _audioSender);
					_connector.Connect(_ipCamera.VideoChannel, _videoSender);
				}

			}
			catch { }
		}

		private void DestructMediaHandlers()
		{
			lock (_sync)
			{
			}
		}


		private void _detector_MotionDetection(object sender, Ozeki.Media.MediaHandlers.MotionDetectionEvent e)
		{
		}

		private void OnCompleted()
		{
			// Skips raising the event when nothing is subscribed.
			if (Completed != null)
			{
				Completed(this, EventArgs.Empty);
			}
		}
	}
}
