/*
 * Watches call manager sessions, picks recording profiles that match each new session, and keeps
 * the active recording contexts in a shared list guarded by a lock. When a session is created,
 * every profile from the config store goes through ShouldRecordSession. For the first match whose
 * directory passes a write probe, existing contexts for that session are handed the new session;
 * otherwise a new context is created and started. When a session closes, its recordings stop only
 * if no active session shares its master session ID. A one-minute timer deletes old recording
 * files for each profile, and Stop halts the timer and all recordings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Timers;
using log4net;
using VeltaBex;
using VeltaBex.Config.CallRecording;
using VeltaBex.Config.PBX;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;
using EltaTor.ConfigGenerator;

namespace MelleTra.CallRecording
{
	/// <summary>
	/// Exported through MEF as an ICoreService; the constructor resolves its stores and call
	/// manager from the service locator.
	/// </summary>
	[Export(typeof (ICoreService))]
	internal class CallRecordingService : ICoreService
	{
		private ILog logger;
		private IPBXConfigStore pbxConfigStore;

		private readonly ICallRecordingConfigStore configStore;
		private readonly Ozeki.VoIP.PBX.Services.ICallManager call_manager;
		/// <summary>
		/// Contexts currently recording; every read and change of this list happens while holding
		/// sync.
		/// </summary>
		private readonly List<CallRecordingContext> recording_contexts = new List<CallRecordingContext>();
		/// <summary>
		/// Monitor locks are reentrant, so GetRecordingContexts can lock this again while
		/// CallManagerOnSessionCreated already holds it.
		/// </summary>
		private readonly object sync = new object();
		private readonly Timer timer;
		/// <summary>
		/// One Resender is shared by every recording context the service creates.
		/// </summary>
		private readonly Resender resender;
		
		public CallRecordingService()
		{
			configStore = ServiceLocator.GetService<ICallRecordingConfigStore>();
			call_manager = ServiceLocator.GetService<Ozeki.VoIP.PBX.Services.ICallManager>();
			pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();

			// Subscribing here means sessions are handled from construction on; Start only starts
			// the cleanup timer.
			call_manager.SessionCreated += CallManagerOnSessionCreated;
			call_manager.SessionClosed += CallManagerOnSessionClosed;

			logger = LogManager.GetLogger("CallRecordingService");
			// 60000 ms is one minute, and AutoReset keeps it firing until Stop.
			timer = new Timer(60000) {AutoReset = true};
			timer.Elapsed += timer_Elapsed;
			resender = new Resender(logger);
		}

		/// <summary>
		/// Service starting
		/// </summary>
		public void Start()
		{
			timer.Start();
		}

		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Runs for every profile, including disabled ones, because DeleteRecordingFiles checks
			// only its own deletion settings.
			var configs = this.configStore.GetAll();
			foreach (var config in configs)
			{
				this.DeleteRecordingFiles(config);
			}
		}

		/// <summary>
		/// Stop service and all ongoing recordings
		/// </summary>
		public void Stop()
		{
			timer.Stop();
			StopRecordings();
		}

		private void DeleteRecordingFiles(CallRecordingConfig config)
		{
			// Nothing is deleted when deletion is off or the retention span is zero.
			if (!config.DeleteRecordings || config.DeleteAfter.Equals(TimeSpan.Zero))
				return;

			string[] files;
			try
			{
				// The pattern is the profile's string form followed by '*', so only files whose
				// names start with it are considered; a listing failure is logged and ends cleanup
				// for this profile only.
				files = Directory.GetFiles(config.RecordingPath, string.Format("{0}*", config));
			}
			catch (Exception e)
			{
				logger.LogWithCode(PBXLogCodes.RecordingCouldNotDeleteOldFiles, e.Message);
				return;
			}

			foreach (string filename in files)
			{
				FileInfo fi = new FileInfo(filename);
				// Both times are in UTC; a file written 2 hours ago with DeleteAfter of 1 hour
				// gives 2h > 1h and is deleted, while an age exactly equal to DeleteAfter is kept.
				var timePassed = DateTime.Now.ToUniversalTime().Subtract(fi.LastWriteTime.ToUniversalTime());
				
				if (timePassed.CompareTo(config.DeleteAfter) > 0)
				{
					try
					{
						File.Delete(filename);
					}
					catch (Exception e)
					{
						// A failed delete is logged and the loop goes on with the remaining files.
						logger.LogWithCode(PBXLogCodes.RecordingCouldNotDeleteFile, e.Message);
					}
				}
			}
		}


		/// <summary>
		/// Checks run in order: enabled flag, relayed calls setting, ringing-group exclusion, mode
		/// rule, then time periods. Any exception while reading the session's parties, such as an
		/// absent owner, is logged and means no recording.
		/// </summary>
		private bool ShouldRecordSession(CallRecordingConfig config, Ozeki.VoIP.PBX.Session.ISession session)
		{
			if (!config.Enabled)
				return false;

			if (!pbxConfigStore.Settings.RelayedCalls)
			{
				logger.WarnFormat("Unable to record call with recording profile '{0}'. Relayed calls option is not enabled under the PBX preferences.", config.ProfileName);
				return false;
			}

			bool should_record;
			try
			{
				// A session is never recorded when either party's owner has the type string
				// "RingingGroup".
				if ((session.CalleeInfo.Owner != null && session.CalleeInfo.Owner.Type == "RingingGroup") ||
				    session.CallerInfo.Owner != null && session.CallerInfo.Owner.Type == "RingingGroup")
				{
					return false;
				}

				switch (config.RecordingMode)
				{
					case RecordingModeType.Any:
						should_record = true;
						break;

					case RecordingModeType.AnyExtension:
						// AnyExtension holds only when neither side is an IOutsideLine;
						// AnyOutsideLine below is its exact opposite.
						should_record = !((session.CalleeInfo.Owner is IOutsideLine) || (session.CallerInfo.Owner is IOutsideLine));
						break;
					
					case RecordingModeType.AnyOutsideLine:
						should_record = (session.CalleeInfo.Owner is IOutsideLine) || (session.CallerInfo.Owner is IOutsideLine);
						break;
					
					case RecordingModeType.CallerID:
						should_record = session.CalleeInfo.DialInfo.CallerID == config.CallerID;
						break;
					
					case RecordingModeType.DialedNumber:
						should_record = session.CallerInfo.DialInfo.Dialed == config.DialedNumber;
						break;
					
					case RecordingModeType.ExtensionRange:
					
						// The range uses ordinal string comparison, not numbers: with RangeMin
						// "100" and RangeMax "199", "1000" falls inside while "20" does not. A
						// match on either party is enough.
						var caller_extension_nr = session.CallerInfo.Owner.ExtensionID;
					
						var caller_meets_criteria =
							string.Compare(caller_extension_nr, config.RangeMin, StringComparison.Ordinal) >= 0 &&
							string.Compare(caller_extension_nr, config.RangeMax, StringComparison.Ordinal) <= 0;
					
						var callee_extension_nr = session.CalleeInfo.Owner.ExtensionID;

						var callee_meets_criteria =
							string.Compare(callee_extension_nr, config.RangeMin, StringComparison.Ordinal) >= 0 &&
							string.Compare(callee_extension_nr, config.RangeMax, StringComparison.Ordinal) <= 0;

						should_record = caller_meets_criteria || callee_meets_criteria;
						break;

					case RecordingModeType.SpecificExtension:
						// Both specific modes compare the configured ID against the ExtensionID of
						// either party.
						should_record = session.CallerInfo.Owner.ExtensionID == config.SpecificExtensionID ||
						       session.CalleeInfo.Owner.ExtensionID == config.SpecificExtensionID;
						break;

					case RecordingModeType.SpecificOutsideLine:
						should_record = session.CallerInfo.Owner.ExtensionID == config.SpecificOutsideLineID ||
						       session.CalleeInfo.Owner.ExtensionID == config.SpecificOutsideLineID;
						break;
					
					default:
						should_record = false;
						break;
				}
			}
			catch (Exception e)
			{
				logger.LogWithCode(PBXLogCodes.RecordingCouldNotCalculateRule, e.Message);
				return false;
			}

			// Time periods are checked only after the mode rule has matched.
			if (should_record)
				should_record = CheckRecordingPeriods(config);

			return should_record;
		}

		/// <summary>
		/// Checks whether the current time falls into one of the recording periods of the profile.
		/// No periods means recording is always allowed.
		/// </summary>
		private static bool CheckRecordingPeriods(CallRecordingConfig config)
		{
			if (config.CallRecordingPeriods == null)
				return true;

			if (config.CallRecordingPeriods.Count == 0)
				return true;

			foreach (CallRecordingPeriod period in config.CallRecordingPeriods)
			{
				var utc_now = DateTime.UtcNow;
				var now = new TimeSpan(utc_now.Hour, utc_now.Minute, utc_now.Second);

				var period_start = period.Start.ToUniversalTime();
				var period_end = period.End.ToUniversalTime();

				// A period counts only when its UTC start or end day equals today's UTC day; then
				// just the time of day is compared, inclusive at both ends, e.g. Mon 08:00–17:00
				// matches at Mon 12:30.
				if (period_start.DayOfWeek != DateTime.UtcNow.DayOfWeek && period_end.DayOfWeek != DateTime.UtcNow.DayOfWeek)
					continue;

				var start_time = new TimeSpan(period_start.Hour, period_start.Minute, period_start.Second);
				var end_time = new TimeSpan(period_end.Hour, period_end.Minute, period_end.Second);

				if (TimeSpan.Compare(start_time, now) <= 0 && TimeSpan.Compare(now, end_time) <= 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Called after the session was Answered. Check if it meets the criteria and start recording
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">session</param>
		private void CallManagerOnSessionCreated(object sender, Ozeki.VoIP.VoIPEventArgs<Ozeki.VoIP.PBX.Session.ISession> e)
		{
			// A failed write probe or a replaced session returns from the whole handler, so the
			// remaining profiles are not evaluated.
			var configs = this.configStore.GetAll();

			foreach (var config in configs)
			{
				var should_record = ShouldRecordSession(config, e.Item);

				if (should_record)
				{
					try
					{
						logger.Debug("Check HasWritePermissionOnDir");
						// The probe runs outside the lock and also creates the directory when it
						// is missing.
						var ex = HasWritePermissionOnDir(config.RecordingPath);
						if (ex != null)
						{
							logger.LogWithCode(PBXLogCodes.PathNotValid, config.RecordingPath, ex.Message);
							return;
						}
						logger.Debug("Has write permission");
						lock (sync)
						{
							// Contexts that already hold this session are given the new session
							// object instead of starting a second recording.
							var recordings = GetRecordingContexts(e.Item);
							logger.Debug("Got recording context");
							if (recordings != null && recordings.Count > 0)
							{
								foreach (CallRecordingContext my_recording in recordings)
								{
									logger.Debug("Replacing session");
									my_recording.ReplaceSession(e.Item);
									logger.Debug("Replaced");
								}
								return;
							}
							else
							{
								// The context is added to the shared list and started while the
								// lock is still held.
								var my_recording = new CallRecordingContext(e.Item, config, this.resender);
								logger.Debug("Add new recording context");
								this.recording_contexts.Add(my_recording);
								logger.Debug("Start recording");
								my_recording.StartRecording();
							}
						}
					}
					catch (Exception ex)
					{
						logger.LogWithCode(PBXLogCodes.RecordingTryRecordingError, ex.Message + " Trace: " + ex.StackTrace);
					}
				}
			}
		}

		private void CreateDirectoryIfNecessary(string path)
		{
			try
			{
				// These cases are only logged and nothing is thrown, so the caller's probe file
				// decides whether the path is usable.
				if (string.IsNullOrEmpty(path))
				{
					logger.LogWithCode(PBXLogCodes.RecordingPathNotSet);
				}
				else if (path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) > -1)
				{
					logger.LogWithCode(PBXLogCodes.RecordingPathInvalidChar);
				}
				else
				{
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}
				}
			}
			catch (Exception e)
			{
				logger.LogWithCode(PBXLogCodes.RecordingCouldNotCreateDirectory, e.Message);
			}
		}

		/// <summary>
		/// Checks if service has write permission on a folder.
		/// </summary>
		/// <param name="path">folderpath to check</param>
		/// <returns>null if success, exception otherwise</returns>
		public Exception HasWritePermissionOnDir(string path)
		{
			try
			{
				CreateDirectoryIfNecessary(path);

				// Creates an empty file with a unique name, disposes it so it is closed, and
				// deletes it; any exception on the way is returned rather than thrown.
				var file = Path.Combine(path, UniqueIdGenerator.GenerateId());
				using (File.Create(file))
				{
				}
				File.Delete(file);
				return null;
			}
			catch (Exception e)
			{
				return e;
			}
		}

		/// <summary>
		/// Returns a new list so callers can iterate it while the shared list changes; a context
		/// whose HasSession throws is logged and skipped.
		/// </summary>
		List<CallRecordingContext> GetRecordingContexts(Ozeki.VoIP.PBX.Session.ISession session)
		{
			var recordings = new List<CallRecordingContext>();
			lock (sync)
			{
				foreach (CallRecordingContext rec in recording_contexts)
				{
					try
					{
						if (rec.HasSession(session))
							recordings.Add(rec);
					}
					catch (Exception e)
					{
						logger.LogWithCode(PBXLogCodes.RecordingCouldNotCheckSessionInfo, e.Message);
					}
				}
			}
			return recordings;
		}

		/// <summary>
		/// Called after the session was completed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">session</param>
		private void CallManagerOnSessionClosed(object sender, Ozeki.VoIP.VoIPEventArgs<Ozeki.VoIP.PBX.Session.ISession> e)
		{
			// Recording continues while any active session shares the closed session's master
			// session ID.
			foreach (var session in call_manager.ActiveSessions)
			{
				if (session.MasterSessionID.Equals(e.Item.MasterSessionID))
					return;
			}

			List<CallRecordingContext> recordings = GetRecordingContexts(e.Item);
			if (recordings.Count <= 0) return;

			lock (sync)
			{
				foreach (CallRecordingContext rec in recordings)
				{
					// Removes from the shared recording_contexts, not from the local result list.
					StopRecording(recording_contexts, rec);
				}
			}
		}

		private void StopRecording(List<CallRecordingContext> recordings, CallRecordingContext my_recording)
		{
			try
			{
				// The context is removed only after StopRecording returns; if stopping throws, it
				// stays in the list and the error is logged.
				my_recording.StopRecording();
				recordings.Remove(my_recording);
			}
			catch (Exception e)
			{
				logger.LogWithCode(PBXLogCodes.RecordingCouldNotStop, e.Message);
			}
		}


		/// <summary>
		/// Stop all recordings
		/// </summary>
		void StopRecordings()
		{
			List<CallRecordingContext> recordings;
			lock (sync)
			{
				if (recording_contexts.Count == 0) return;
				// The copy is needed because StopRecording removes entries from
				// recording_contexts, which cannot change while being enumerated.
				recordings = new List<CallRecordingContext>(recording_contexts);
				foreach (var current_recording in recordings)
				{
					StopRecording(recording_contexts, current_recording);
				}
			}
		}
	}
}
