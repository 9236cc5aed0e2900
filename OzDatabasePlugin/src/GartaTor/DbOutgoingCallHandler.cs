/*
 * Places an outgoing call with the GartaTor engine and records each stage in the database. Start
 * writes "Calling", checks the script and subscribes to engine events. It then runs a single call
 * command built from the request. When the callee answers, the configured script is handed to the
 * engine as its next script and the status becomes "Talking". A finish result supplies the
 * duration and final state. When the engine completes, the handler unsubscribes, writes the final
 * row and raises Completed.
 */
using log4net;
using OzDatabasePlugin.Config;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Notifications;
using VeltaBex.GartaTor.Responses;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using System;
using System.Collections.Generic;
using System.Security;
using Ozeki.VoIP;

namespace OzDatabasePlugin.GartaTor
{
    public class DbOutgoingCallHandler : DbCallHandler
    {
        /// <summary>
        /// Overrides the base event with its own backing field, and only OnCompleted in this class
        /// raises it.
        /// </summary>
        public override event EventHandler<EventArgs> Completed;
        private readonly string _extensionId;
        
        private readonly DbCallRequest _callRequest;

        /// <summary>
        /// UpdateStatus fills this caller-supplied template with status, request Id, duration,
        /// record URL and start time, in that order.
        /// </summary>
        private ParametrizedQueryTemplate callUpdateQueryTemplate;

        public DbOutgoingCallHandler(string responseGartator, string extensionId, ILog logger, IDatabaseHandler databaseHandler, DbCallRequest callRequest, GartatorDatabaseConfig config, ParametrizedQueryTemplate callUpdateQueryTemplate) : base(databaseHandler, logger, config, responseGartator)
        {
            _extensionId = extensionId;
            _callRequest = callRequest;

            this.callUpdateQueryTemplate = callUpdateQueryTemplate;
        }

        public override bool Start()
        {
            // The "Calling" row is written before the script is checked, so an invalid script
            // later overwrites it with "GartatorError".
            CallStart = DateTime.Now;
            Status = "Calling";
            UpdateStatus();
            Engine = new GartaTorEngine(new CommandContext(null, _extensionId));
            Logger.DebugFormat("Outgoing call {0} executing, calling {1}, using script ID {2}", _callRequest.Id,
                _callRequest.Dialed, _callRequest.ScriptId);
            var result = Engine.IsValidSyntax(Gartator, true);
            // Invalid syntax ends the request at once with "GartatorError"; the caller sees false.
            if (result.Code != (int)ResponseCodes.Ok)
            {
                Logger.WarnFormat("GartaTor to execute in outgoing call is invalid: {0}, {1}", result.Code, result.Message);
                Status = "GartatorError";
                OnCompleted();
                return false;
            }

            Engine.Completed += EngineOnCompleted;
            Engine.ErrorOccured += EngineOnErrorOccured;
            Engine.NotificationSent += EngineOnNotificationSent;
            // A missing optional value becomes an empty string, which leaves a blank in the
            // command. Given values are XML-escaped so quotes or angle brackets cannot break the
            // attribute, e.g. A"B becomes CallerId="A&quot;B".
            string callerId = "";
            if (!string.IsNullOrEmpty(_callRequest.CallerId))
                callerId = "CallerId=\"" + SecurityElement.Escape(_callRequest.CallerId) + "\"";
            string callerDisplayName = "";
            if (!string.IsNullOrEmpty(_callRequest.CallerDisplayName))
                callerDisplayName = "CallerDisplayName=\"" + SecurityElement.Escape(_callRequest.CallerDisplayName) + "\"";
            string ringTime = "";
            if(!string.IsNullOrEmpty(_callRequest.RingTime))
                ringTime = "RingTime=\"" + SecurityElement.Escape(_callRequest.RingTime) + "\"";
            // {0} is the dialed number as the element body and {1} to {3} are the optional
            // attributes; with Dialed "100" and nothing else the command is <gartator><call
            // >100</call></gartator>.
            CommandResult callExecutionResult = Engine.RunSingleCommand(string.Format("<gartator><call {1} {2} {3}>{0}</call></gartator>", SecurityElement.Escape(_callRequest.Dialed), callerId, callerDisplayName, ringTime));
            // A failed command sets "Error" and completes. Start still returns true here, because
            // only a script with invalid syntax returns false.
            if (callExecutionResult.Code != (int)ResponseCodes.Ok)
            {
                Logger.WarnFormat("Failed to run call command: {0}", callExecutionResult.Message);
                Status = "Error";
                OnCompleted();
            }
            return true;
        }

        /// <summary>
        /// Stop writes nothing itself; the "Cancelled" status reaches the database only when
        /// OnCompleted later runs through EngineOnCompleted.
        /// </summary>
        public override void Stop()
        {
            Status = "Cancelled";
            if(Engine != null)
                Engine.Cancel();
        }

        private void EngineOnNotificationSent(object sender, NotificationEventArgs e)
        {
            if (e.Notification is CallConnectedNotification)
            {
                // The configured script is given to the engine only on connect, so it runs only
                // after the callee answers.
                e.ResponseGartaTor = Gartator;
                Logger.DebugFormat("Running script with ID {0}, handling call with ID {1}", _callRequest.ScriptId, _callRequest.Id);
                Status = "Talking";
                UpdateStatus();
            }else if (e.Notification is CallFinishedResult)
            {
                // These values are kept only in memory and are written by OnCompleted when the
                // engine completes.
                CallFinishedResult callFinished = (CallFinishedResult) e.Notification;
                Duration = callFinished.Duration;
                Status = callFinished.CallState;
            }
            else
            {
                HandleGeneralNotification(e);
            }
        }

        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            Logger.WarnFormat("Error occured during executing script: {0}", e.CommandResult.Message);
            // Only CallConnectFailed maps to "CallFailed"; every other code becomes
            // "GartatorError". The value is stored until the final write.
            Status = (e.CommandResult.Code == (int)ResponseCodes.CallConnectFailed) ? "CallFailed" : "GartatorError";
        }

        private void EngineOnCompleted(object sender, EventArgs eventArgs)
        {
            // Detaching all three handlers first means no later engine event can change the state
            // after the final row is written.
            Engine.Completed -= EngineOnCompleted;
            Engine.ErrorOccured -= EngineOnErrorOccured;
            Engine.NotificationSent -= EngineOnNotificationSent;
            OnCompleted();

        }

        private void UpdateStatus()
        {
            // Skips the write when the database is disconnected or the request has no Id to pass
            // as the second value.
            if (!DatabaseHandler.Connected || _callRequest.Id == null)
                return;

            lock (DbSync)
            {
                // The start time is formatted as local 24-hour time with seconds, e.g. 2:05:09 PM
                // gives 14:05:09 after the date part.
                DatabaseHandler.AddNonQuery(callUpdateQueryTemplate.GenerateParametrizedQuery(new List<object>()
                {
                    Status,
                    _callRequest.Id,
                    Duration,
                    RecordUrl,
                    CallStart.ToString("yyyy-MM-dd HH:mm:ss")
                }));
                
                // The queued statement is flushed while the lock is still held, so the write goes
                // out at once and in order with this handler's other database use.
                DatabaseHandler.ExecutePendingNonQueries();
            }
        }

        private void OnCompleted()
        {
            // The row is updated before Completed is raised, so listeners see the final status
            // already stored.
            UpdateStatus();
            if(Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }
}
