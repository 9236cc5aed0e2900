/*
 * Runs a GartaTor script on an incoming PBX call and records the outcome in the database. Start
 * checks the script and subscribes to call state changes. The engine starts only when the incoming
 * call rings. OnCompleted is reached from a call end, engine completion, Stop or an invalid
 * script. It unsubscribes, rejects a call that is still ringing or hangs up a live one, cancels
 * the engine, writes the row with the configured incoming update query and raises Completed.
 */
using log4net;
using OzDatabasePlugin.Config;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Notifications;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using System;
using System.Collections.Generic;

namespace OzDatabasePlugin.GartaTor
{
    public class IncomingCallHandler : DbCallHandler
    {
        public override event EventHandler<EventArgs> Completed;

        private readonly IPBXCall _call;
        private readonly string _scriptId;
        private string _callerId;

        private ParametrizedQueryTemplate callUpdateQuery;

        /// <summary>
        /// The order must match the value list in UpdateStatus: caller ID, script ID, duration,
        /// status, record URL, start time.
        /// </summary>
        private List<string> callUpdateFields = new List<string>()
        {
            "callerid",
            "scriptid",
            "duration",
            "status",
            "recordurl",
            "starttime"
        };

        public IncomingCallHandler(IPBXCall call, string gartator, ILog logger, IDatabaseHandler databaseHandler, GartatorDatabaseConfig config, string scriptId) : base(databaseHandler, logger, config, gartator)
        {
            _call = call;
            _scriptId = scriptId;
            // The caller ID is captured once at construction and reused for every status write.
            _callerId = call.DialInfo.CallerID;

            callUpdateQuery = new ParametrizedQueryTemplate(Config.IncomingCallUpdateQuery, callUpdateFields, config.DataSource);
        }

        public override bool Start()
        {
            CallStart = DateTime.Now;
            // The engine is created here but runs only once the call rings.
            Engine = new GartaTorEngine(new CommandContext(_call));
            var result = Engine.IsValidSyntax(Gartator, true);
            if (result.Code != (int)ResponseCodes.Ok)
            {
                Logger.WarnFormat("GartaTor to execute in incoming call is invalid: {0}, {1}", result.Code, result.Message);
                Status = "GartatorError";
                OnCompleted();
                return false;
            }
            // The state-change handler is attached only when the script is valid, because the
            // invalid path has already completed.
            _call.CallStateChanged += CallOnCallStateChanged;
            return true;
        }

        public override void Stop()
        {
            if(Engine != null)
                Engine.Cancel();

            // Completes at once and does not wait for the engine to finish after Cancel.
            OnCompleted();
        }

        private void CallOnCallStateChanged(object sender, CallStateChangedArgs e)
        {
            IPBXCall call = (IPBXCall)sender;
            // InternalError records "CallError" and leaves Duration as it is. Other end states
            // record "Completed" with whole seconds since CallStart; the cast truncates, so 12.8 s
            // becomes 12.
            if (CallStateEx.IsCallEnded(e.State))
            {
                if (e.State == CallState.InternalError)
                {
                    Status = "CallError";
                    OnCompleted();
                }
                else
                {
                    Status = "Completed";
                    Duration = (int)DateTime.Now.Subtract(CallStart).TotalSeconds;
                    OnCompleted();
                }
            }
            else if (CallStateEx.IsRinging(e.State) && call.IsIncoming)
            {
                // CallStart is reset at ringing, so the duration counts from the ring. Engine
                // handlers are attached only here, so the engine's events reach this handler only
                // after the batch starts.
                CallStart = DateTime.Now;
                Engine.Completed += EngineOnCompleted;
                Engine.ErrorOccured += EngineOnErrorOccured;
                Engine.NotificationSent += EngineOnNotificationSent;
                Engine.RunBatch(Gartator);
            }
        }

        private void EngineOnNotificationSent(object sender, NotificationEventArgs e)
        {
            HandleGeneralNotification(e);
        }

        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            Logger.WarnFormat("GartaTor execute error: {0}, {1}", e.CommandResult.Code, e.CommandResult.Message);
            Status = "GartatorError";
        }

        private void EngineOnCompleted(object sender, EventArgs eventArgs)
        {
            OnCompleted();
        }

        private void UpdateStatus()
        {
            if (!DatabaseHandler.Connected)
                return;

            lock (DbSync)
            {
                DatabaseHandler.AddNonQuery(callUpdateQuery.GenerateParametrizedQuery(new List<object>
                {
                    _callerId,
                    _scriptId,
                    Duration,
                    Status,
                    RecordUrl,
                    CallStart.ToString("yyyy-MM-dd HH:mm:ss")
                }));
                DatabaseHandler.ExecutePendingNonQueries();
            }
        }

        private void OnCompleted()
        {
            if (Engine != null)
            {
                Engine.Completed -= EngineOnCompleted;
                Engine.ErrorOccured -= EngineOnErrorOccured;
                Engine.NotificationSent -= EngineOnNotificationSent;
            }
            _call.CallStateChanged -= CallOnCallStateChanged;

            // A call that is still ringing is rejected without a duration. A live call keeps any
            // status already set, or defaults to "Completed", and gets its duration before
            // hang-up. A call that has already ended is left alone.
            if (CallStateEx.IsRinging(_call.CallState))
            {
                _call.Reject();
            }else if(!CallStateEx.IsCallEnded(_call.CallState))
            {
                if (Status == null)
                    Status = "Completed";
                Duration = (int)DateTime.Now.Subtract(CallStart).TotalSeconds;
                _call.HangUp();
            }

            // Clamps a negative duration to zero before it is written.
            if (Duration < 0) Duration = 0;
            if (Engine != null)
                Engine.Cancel();
            UpdateStatus();
            if(Completed != null)
                Completed(this, EventArgs.Empty);
        }
    }
}
