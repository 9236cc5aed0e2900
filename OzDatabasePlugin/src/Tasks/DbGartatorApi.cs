/*
 * Acts as a PBX extension whose calls are driven by database rows. A timer thread polls for
 * outgoing call requests, fetches each request's script and starts one outgoing handler per
 * request, keeping the count of live handlers under the configured limit. Handlers raise a
 * completion event that removes them and wakes the waiting poll thread. Incoming calls are matched
 * to a script by a parameterized query and passed to an incoming handler, or rejected. Start
 * registers the extension, opens the database handler and starts the timer; Stop clears the
 * started flag, releases a waiting poll thread and stops every handler before closing the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;

using VeltaBex.Helpers;
using GarmeNia.Concurrent;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;
using OzDatabasePlugin.Config;
using OzDatabasePlugin.GartaTor;
using System.Timers;
using System.Threading;
using GarmeNia;
using OzDatabasePlugin.Log;

namespace OzDatabasePlugin.Tasks
{
	internal class DbGartatorApi : IExtension, ITask
	{
		private ILog logger;
		private IDatabaseHandler databaseHandler;
		private IDatabaseHandlerFactory databaseHandlerFactory;
		private System.Timers.Timer pollTimer;
		private GartatorDatabaseConfig config;
		/// <summary>
		/// Live outgoing and incoming handlers; the poll loop compares its count with
		/// MaxSimultaneousCalls, and CallHandlerOnCompleted removes finished entries.
		/// </summary>
		private ConcurrentList<DbCallHandler> callHandlers = new ConcurrentList<DbCallHandler>();
		private IExtensionContainer extensionContainer;
		private object sync;
		/// <summary>
		/// Set when a handler completes or Stop runs; the poll thread waits on it while the handler
		/// limit is reached.
		/// </summary>
		private ManualResetEventSlim startNextCall = new ManualResetEventSlim(false);
		/// <summary>
		/// Cleared by Stop; the poll loop checks it between steps, and the timer restarts only
		/// while it is true.
		/// </summary>
		private bool _isStarted = false;
		private ParametrizedQueryTemplate callScriptQueryTemplate;
		private ParametrizedQueryTemplate inCallScriptQueryTemplate;
		private ParametrizedQueryTemplate callUpdateQueryTemplate;

		private List<String> outCallScriptQueryFields = new List<string>() { "id" };
		private List<String> inCallScriptQueryFields = new List<string>() { "source", "callerid", "dialednumber" };
		/// <summary>
		/// Each list gives a template's parameter names, and values are passed in the same order;
		/// UpdateCallState, for example, passes status, id, 0, null, null.
		/// </summary>
		private List<String> callUpdateFields = new List<string>() { "status", "id", "duration", "recordurl", "starttime" };

		public DbGartatorApi(GartatorDatabaseConfig config)
		{
			this.databaseHandlerFactory = ServiceLocator.GetService<IDatabaseHandlerFactory>();
			this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
			this.config = config;
			// ConnectionName reads config.ID, so config must be assigned before this line.
			this.logger = log4net.LogManager.GetLogger("Extension.OzDatabasePlugin.Connection." + this.ConnectionName);
			this.sync = new object();
			this.callScriptQueryTemplate = new ParametrizedQueryTemplate(config.OutgoingCallScriptQuery, outCallScriptQueryFields, config.DataSource);
			this.inCallScriptQueryTemplate = new ParametrizedQueryTemplate(config.IncomingCallScriptQuery, inCallScriptQueryFields, config.DataSource);
			this.Account = new Account(config.ID, config.ID, DialInfoHelper.GetPBXHost());
			this.callUpdateQueryTemplate = new ParametrizedQueryTemplate(config.OutgoingCallUpdateQuery, callUpdateFields, config.DataSource);

			// PollingInterval is in seconds: 0 falls back to 60000 ms, and 5 gives 5000 ms.
			this.pollTimer = new System.Timers.Timer(config.PollingInterval == 0 ? 60000 : config.PollingInterval * 1000);
			this.pollTimer.Elapsed += new ElapsedEventHandler(this.PollDatabaseTimerElapsed);
			this.ExtensionID = config.ID;
		}

		private void PollDatabaseTimerElapsed(object sender, ElapsedEventArgs args)
		{
			try
			{
				// The timer stays stopped for the whole poll and is restarted in finally, so a
				// long poll never overlaps the next tick.
				this.pollTimer.Stop();
				if (this.databaseHandler.Connected)
				{
					this.PollDatabase();
				}
			}
			catch (Exception ex)
			{
				this.logger.ErrorFormat("Error occured while polling the database for outgoing calls: {0}", ex.Message);
			}
			finally
			{
				// After Stop the flag is false, so the timer is not restarted.
				if (_isStarted)
				{
					this.pollTimer.Interval = (config.PollingInterval == 0 ? 60000 : config.PollingInterval * 1000);
					this.pollTimer.Start();
				}
			}
		}

		private void PollDatabase()
		{
			// Fetches up to twice the call limit; with MaxSimultaneousCalls 4, at most 8 requests.
			List<DbCallRequest> calls = QueryOutgoingCalls(config.MaxSimultaneousCalls * 2);
			var callQueue = new Queue<DbCallRequest>(calls);
			logger.DebugFormat("Initial outgoing call queue size {0}", callQueue.Count);

			while (callQueue.Count != 0)
			{
				// Waits while every slot is busy; each completion sets startNextCall, and the loop
				// then checks the count again.
				while (callHandlers.Count >= config.MaxSimultaneousCalls)
				{
					logger.DebugFormat("Max simultaneous number of calls reached, waiting to call finish");
					// Reset before Wait so a Set from an earlier completion does not let this pass
					// while the slots are still full; the flag and count are checked after the Reset.
					startNextCall.Reset();
					if (!_isStarted)
						return;
					if (callHandlers.Count >= config.MaxSimultaneousCalls)
						startNextCall.Wait();
					logger.DebugFormat("Call finished, go to next call");
				}

				// Stop may have run during the wait, so no further call is started.
				if (!_isStarted)
				{
					logger.DebugFormat("Finish timer callback thread");
					return;
				}

				var request = callQueue.Dequeue();
				string script = QueryScriptForOutgoingCall(request.ScriptId);
				if (script == null)
				{
					logger.DebugFormat("No script found with ID {0}", request.ScriptId);
					// A request with no script is marked "GartatorMissing" so it gets a final status
					// instead of staying pending.
					UpdateCallState(request.Id, "GartatorMissing");
				}
				else
				{
					var callHandler = new DbOutgoingCallHandler(script, ExtensionID, logger,
						databaseHandler, request, config, callUpdateQueryTemplate);
					// The handler is counted and subscribed before Start, so the slot is taken at
					// once and a completion raised during Start still removes it and wakes the
					// loop.
					callHandlers.Add(callHandler);
					logger.DebugFormat("Outgoing call handler starting, handlers {0}", callHandlers.Count);
					callHandler.Completed += CallHandlerOnCompleted;
					callHandler.Start();

					if (!_isStarted)
					{
						logger.DebugFormat("Finish timer callback thread");
						return;
					}

					// The queue is topped up after each started call, so one poll can keep calls
					// flowing without waiting for the next tick.
					FillCallQueue(callQueue);
					
					if (!_isStarted)
					{
						logger.DebugFormat("Finish timer callback thread");
						return;
					}
				}
			}
		}

		private void FillCallQueue(Queue<DbCallRequest> callQueue)
		{
			//Try to keep the queue always filled up with calls to minimize polling frequency
			if (callQueue.Count < config.MaxSimultaneousCalls / 2)
			{
				logger.DebugFormat("Fill outgoing call queue, current size {0}", callQueue.Count);
				// Refilling happens only below half the limit, using integer division: with a
				// limit of 4, a queue of 1 triggers a query for up to 3 rows. Rows already queued
				// may come back from the same query, so Queue.Contains, which uses the request
				// type's equality, filters them out.
				List<DbCallRequest> calls = QueryOutgoingCalls(config.MaxSimultaneousCalls - callQueue.Count);
				foreach (var call in calls)
				{
					if (!callQueue.Contains(call))
						callQueue.Enqueue(call);
				}
				logger.DebugFormat("Outgoing call queue filled, current size {0}", callQueue.Count);
			}
		}

		private void CallHandlerOnCompleted(object sender, EventArgs eventArgs)
		{
			// A sender that is not a DbCallHandler still sets the event below.
			var handler = sender as DbCallHandler;
			if (handler != null)
			{
				handler.Completed -= CallHandlerOnCompleted;
				bool removed = this.callHandlers.TryRemove(handler);
				if (!removed)
					logger.DebugFormat("Could not remove handler. Hash: {0}", handler.GetHashCode());
			}

			startNextCall.Set();
			logger.DebugFormat("Call handler finished, handlers {0}", callHandlers.Count);
		}

		private List<DbCallRequest> QueryOutgoingCalls(int maxNumber)
		{
			List<DbCallRequest> calls = new List<DbCallRequest>();

			// With no connection, no query is sent and the list is empty.
			if (!databaseHandler.Connected)
				return calls;

			logger.Debug("Query database for out calls");

			try
			{
				using (DbDataReader reader = databaseHandler.GetQueryReader(config.OutgoingCallQuery))
				{
					if (reader == null)
						return calls;

					int counter = 0;

					// The first three columns are read by position as the mandatory request
					// fields; with fewer than three columns no rows are read.
					if (reader.FieldCount < 3)
					{
						logger.WarnFormat("Mandatory parameters are missing from the query");
						return calls;
					}

					Dictionary<string, int> extraColumns = new Dictionary<string, int>();

					// Columns from index 3 on are optional and are looked up by lowercased name,
					// so their order and case do not matter. Two such columns with the same
					// lowercased name make Add throw, and the catch then returns the empty list.
					for (int i = 3; i < reader.FieldCount; i++)
					{
						extraColumns.Add(reader.GetName(i).ToLowerInvariant(), i);
					}


					while (reader.Read())
					{
						// A maxNumber of 0 or less reads every row.
						if (maxNumber > 0 && counter == maxNumber)
							break;

						calls.Add(new DbCallRequest(
							GetMandatory(0, reader),
							GetMandatory(1, reader),
							GetMandatory(2, reader),
							GetExtra("callerid", extraColumns, reader),
							GetExtra("callerdisplayname", extraColumns, reader),
							GetExtra("ringtime", extraColumns, reader)
						));
						counter++;
					}
				}
			}
			catch (Exception ex)
			{
				this.logger.WarnFormat("Failed to query out table: {0}", ex.Message);
			}


			return calls;
		}

		private string GetMandatory(int fieldIndex, DbDataReader reader)
		{
			// Convert.ChangeType turns any column type into text.
			return (string)Convert.ChangeType(reader.GetValue(fieldIndex), typeof(string));
		}

		private string GetExtra(string fieldName, Dictionary<string, int> extraColumns, DbDataReader reader)
		{
			if (!extraColumns.ContainsKey(fieldName))
				return null;
			return (string)Convert.ChangeType(reader.GetValue(extraColumns[fieldName]), typeof(string));
		}

		private string QueryScriptForOutgoingCall(string id)
		{
			// An empty id returns null without querying, and PollDatabase handles that as a
			// missing script.
			if (String.IsNullOrEmpty(id))
				return null;

			try
			{
				using (DbDataReader reader = databaseHandler.GetQueryReader(
						this.callScriptQueryTemplate.GenerateParametrizedQuery(
							new List<Object>() { id })))
				{
					if (reader == null)
						return null;

					while (reader.Read())
					{
						return reader.GetString(0);
					}
				}
			}
			catch (Exception ex)
			{
				this.logger.WarnFormat("Failed to query scripts table: {0}", ex.Message);
			}

			return null;
		}

		private string UpdateCallState(string id, string status)
		{
			try
			{
				// Sets the row's status; duration 0 and a null record URL and start time fill the
				// remaining template parameters.
				this.databaseHandler.AddNonQuery(
					this.callUpdateQueryTemplate.GenerateParametrizedQuery(
						new List<Object>() { status, id, 0, null, null }));

				this.databaseHandler.ExecutePendingNonQueries();
			}
			catch (Exception ex)
			{
				this.logger.WarnFormat("Failed to query scripts table: {0}", ex.Message);
			}

			return null;
		}

		public void SendMessage(Message message)
		{
		}

		private string[] QueryScriptForIncomingCall(String owner, String callerId, String dialedNumber)
		{
			// When disconnected this returns null, and OnCalled then rejects the call.
			if (!databaseHandler.Connected)
				return null;

			logger.Debug("Query database for script ID for incoming call");

			try
			{
				using (DbDataReader reader = databaseHandler.GetQueryReader(
						this.inCallScriptQueryTemplate.GenerateParametrizedQuery(
							new List<Object>() { owner, callerId, dialedNumber })))
				{
					if (reader == null)
						return null;

					while (reader.Read())
					{
						// The first row gives the script id as text from any column type, plus the
						// script body, which must be a string column.
						return new string[] { reader.GetValue(0).ToString(), reader.GetString(1) };
					}
				}
			}
			catch (Exception ex)
			{
				this.logger.WarnFormat("Failed to query script for incoming call: {0}", ex.Message);
			}

			return null;
		}

		public void OnMessageReceived(Message message)
		{
		}

		public string ExtensionID
		{
			get;
			private set;
		}

		public string Type
		{
			get
			{
				return "GartatorSQL";
			}
		}

		public void OnCalled(IPBXCall call, IncomingCallParams callParams)
		{
			logger.DebugFormat("Incoming call from {0} ({1}), dialed {2}", callParams.SourceExtension.ExtensionID, call.DialInfo.CallerID, call.DialInfo.Dialed);
			string[] script = QueryScriptForIncomingCall(callParams.SourceExtension.ExtensionID, call.DialInfo.CallerID, call.DialInfo.Dialed);
			if (script == null)
			{
				logger.DebugFormat("No matching script found");
				call.Reject();
				return;
			}

			logger.DebugFormat("Executing script ID {0} for incoming call", script[0]);
			logger.DebugFormat("Incoming call handler starting");

			// Incoming handlers share the list and the completion handler with outgoing ones, so
			// they count toward the limit the poll loop enforces.
			var handler = new IncomingCallHandler(call, script[1], logger, databaseHandler, config, script[0]);
			callHandlers.Add(handler);
			handler.Completed += CallHandlerOnCompleted;
			if (!handler.Start())
			{
				call.Reject();
			}
		}

		public bool Connected
		{
			get
			{
				if (this.databaseHandler == null)
					return false;
				return this.databaseHandler.Connected;
			}
		}

		public Account Account
		{
			get;
			private set;
		}

		public string ConnectionName
		{
			get
			{
				return config.ID;
			}
		}

		public void Start()
		{
			lock (this.sync)
			{
				this._isStarted = true;
				if (this.databaseHandler == null)
				{
					// Registering the extension, creating the handler and starting the timer
					// happen only when no handler exists; a repeat Start while started only sets the flag.
					this.extensionContainer.TryAddExtension(this);
					this.databaseHandler = this.databaseHandlerFactory.CreateDatabaseHandler(
						new DbConnectionInfo(this.config.DataSource, this.config.ConnectionString), this.logger, null, null);

					this.databaseHandler.Activate();
					this.pollTimer.Start();
				}
			}
		}

		public void Stop()
		{
			lock (this.sync)
			{
				this._isStarted = false;
				//Force call sending threads to finish so wait for them before releasing handler
				this.startNextCall.Set();
				foreach (var call in this.callHandlers)
				{
					call.Stop();
				}
				this.callHandlers.Clear();
				// The handler is deactivated and dropped, so a later Start recreates the handler
				// and restarts the timer.
				if (this.databaseHandler != null)
				{
					this.extensionContainer.TryRemoveExtension(this);
					this.databaseHandler.Deactivate();
					// The timer is stopped after the handler is deactivated; a tick already
					// running sees the cleared flag and does not restart it.
					this.pollTimer.Stop();
					this.databaseHandler = null;
				}
			}
		}
	}
}
