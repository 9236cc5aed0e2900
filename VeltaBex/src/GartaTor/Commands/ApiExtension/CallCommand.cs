/*
 * Places an outgoing call from an API extension to Dialed and, once it is answered, runs a
 * GartaTor command set on it, reporting how the call ended to FinishedUrl. OnStarted selects the
 * extension, builds the caller address, creates the call, starts the ring timer, subscribes to
 * call-state changes and hands the call to the call manager for routing. The command ends through
 * OnCompleted when the ring timer fires, when the call errors or ends, when no commands can be
 * obtained after answering, or when the inner command set completes. The completed flag, set on
 * timeout and on error, makes later state changes do nothing. OnCleanUp disposes the timer,
 * cancels the command set, ends a call that is still ringing or active and detaches the state
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using VeltaBex.ApiExtension;
using VeltaBex.GartaTor.Commands.AllSubscriber;
using VeltaBex.GartaTor.Notifications;
using VeltaBex.GartaTor.Responses;
using Timer = System.Timers.Timer;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    /// <summary>
    /// Places an outgoing call from an API extension and, once it is answered, runs an GartaTor command
    /// set on that call, reporting the outcome to FinishedUrl.
    /// </summary>
    public class CallCommand : AbstractCommand
    {
        #region Constructors

        public CallCommand()
        {
            _pbxCallFactory = GarmeNia.ServiceLocator.ServiceLocator.GetService<IPBXCallFactory>();
            _callManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<ICallManager>();
            // Default ring time in seconds; it can be overridden through the HTTP parameter.
            RingTime = 120;
        }

        /// <summary>
        /// Commands given here take precedence over ResponseGartaTor and Url when the call is answered.
        /// </summary>
        public CallCommand(List<ICommand> commands) : this()
        {
            _commandsToRun = commands;
        }

        #endregion

        #region Properties

        [HttpParam("Phone number of the callee.", "100", true, true)]
        public string Dialed { get; set; }

        [HttpParam("API Extension from where the call will be initiated, it must be a configured API extension. It can be omitted if sent in a response to a call notification.", "1000", false, false)]
        public string ApiExtension { get; set; }

        [HttpParam("Phone number of the caller, which will be displayed on the called side.", "1000", false, false)]
        public string CallerId { get; set; }

        [HttpParam("Displayed name of the caller, which will be displayed on the called side.", "John Smith", false, false)]
        public string CallerDisplayName { get; set; }

        [HttpParam("The PBX will send a request to this URL once the call is connected. The PBX awaits a response containing an GARTATOR from the script located at this URL. This URL is not being used during this test.", "http://yourapp.com/callconnected.php", false, false)]
        public string Url { get; set; }

        [HttpParam("When call connected, this GartaTor script will be executed on the call.", "<response><speak>hello</speak></response>", false, false)]
        public string ResponseGartaTor { get; set; }

        [HttpParam("This URL will be requested if any errors occur during the call.", "http://yourapp.com/error.php", false, false)]
        public string ErrorUrl { get; set; }

        [HttpParam("This URL will be requested when the call is completed successfully.", "http://yourapp.com/callfinished.php", false, false)]
        public string FinishedUrl { get; set; }

        [HttpParam("The ring time of the call. If expires, the call will be closed.", "120", false, false)]
        public int RingTime { get; set; }

        public override string Name
        {
            get { return "Call"; }
        }

        public override string Description
        {
            get { return "Calls a number with a programmable API extension to make operations on the call later on."; }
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
            get { return new List<ResponseCodes> { ResponseCodes.CallConnectFailed, ResponseCodes.ApiExtensionUnavailable }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        #endregion

        public override CommandResult OnStarted(CommandContext context)
        {
            if (string.IsNullOrEmpty(Dialed))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, new[] { "dialed", Name });
            }

            // A null result is reported as unavailable, quoting the extension name as given, which
            // may be empty.
            var apiExtension = CommandHelper.SelectApiExtension(ApiExtension, context);
            if (apiExtension == null)
            {
                return new CommandResult(ResponseCodes.ApiExtensionUnavailable, new[] { ApiExtension });
            }

            // The timer is created even when RingTime is zero or less, so Stop on answer and
            // Dispose in cleanup always have an object to work on.
            _ringTimer = new Timer();
            _ringTimer.Elapsed += _ringTimer_Elapsed;

            // Blank caller details fall back to the extension ID: for extension "1000" with no
            // CallerId or CallerDisplayName, the callee sees 1000 as both number and name.
            string callerId = string.IsNullOrEmpty(CallerId) ? apiExtension.ExtensionID : CallerId;
            string displayName = string.IsNullOrEmpty(CallerDisplayName) ? apiExtension.ExtensionID : CallerDisplayName;
            _callerAddr = new SIPAddress(displayName, callerId, apiExtension.ExtensionID);

            call = _pbxCallFactory.CreateServerCall(apiExtension, new DialParameters(new DialInfo(Dialed, _callerAddr)));

            // Logging happens only when the extension also implements IApiExtension.
            var api = apiExtension as VeltaBex.ApiExtension.IApiExtension;
            if (api != null)
                api.LogCall(call, "GartaTor call command");

            // A call that could not be created is reported as a bad dialed parameter.
            if (call == null)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, new[] { "dialed", Name });
            }
            // The inner context wraps the new call and is the one the command set runs on; the
            // original context is kept so a termination inside can be passed outward.
            InnerCommandContext = new CommandContext(call, ApiExtension);
            OriginalContext = context;

            if (RingTime > 0)
            {
                // Seconds become milliseconds, so 120 gives 120000.
                _ringTimer.Interval = RingTime * 1000;
                _ringTimer.Start();
            }

            // The handler is attached before RouteCall, so no state change raised during routing
            // is missed.
            call.CallStateChanged += CallStateChanged;
            _callManager.RouteCall(call);
            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// A timeout reports zero talk seconds with reason "RingTimeout", and completed is set
        /// first so state changes that follow, such as from ending the call in cleanup, are
        /// ignored.
        /// </summary>
        private void _ringTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            SendNotification(new CallFinishedResult(0, "RingTimeout"), FinishedUrl);
            completed = true;
            OnCompleted(false);
        }

        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            // Once the command has finished through a timeout or an error, no further notification
            // is sent.
            if (completed)
            {
                return;
            }

            string state = e.State.ToString();

            if (e.State.IsCallEnded())
            {
                if (e.State == CallState.Error)
                {
                    // An error ending reports the error value as the reason, with zero talk
                    // seconds.
                    SendNotification(new CallFinishedResult(0, e.Error.ToString()), FinishedUrl);
                    completed = true;
                    OnCompleted(false);
                    return;
                }

                // An unanswered call reports its final state name with zero talk seconds.
                if (!call.IsAnswered)
                {
                    SendNotification(new CallFinishedResult(0, state), FinishedUrl);
                }
                else
                {
                    // Talk time counts whole seconds from _callStart: answered at 10:00:00 and
                    // ended at 10:01:05 gives 65; a call under one second gives 0 and sends no
                    // notification.
                    var callTime = (int)DateTime.Now.Subtract(_callStart).TotalSeconds;
                    if (callTime != 0)
                    {
                        SendNotification(new CallFinishedResult(callTime, state), FinishedUrl);
                    }
                }

                // While a blind transfer is running, the end of this leg does not complete the
                // command; that is left to the command set, whose Completed handler calls
                // OnCompleted.
                if (_commandSetExecutor != null && _commandSetExecutor.GetRunningCommand() is BlindTransferCommand)
                {
                    return;
                }

                Interlocked.Increment(ref callCounter);

                OnCompleted(false);
            }
            else if (e.State == CallState.Answered)
            {
                // Get GartaTor commands.
                _ringTimer.Stop();
                // Precedence: commands given to the constructor, then inline ResponseGartaTor, then
                // GartaTor returned by the Url notification.
                if (_commandsToRun == null)
                {
                    if (!string.IsNullOrEmpty(ResponseGartaTor))
                    {
                        // Inline GartaTor is parsed directly, with no HTTP request.
                        _commandsToRun = ParseGartaTor(ResponseGartaTor);
                    }
                    else
                    {
                        // The response body to the call-connected notification sent to Url is
                        // parsed as the command set.
                        _commandsToRun = ParseGartaTor(SendNotification(new CallConnectedNotification(call), Url));
                    }
                }

                // Missing or unparsable GartaTor ends the command while the call is still up; cleanup
                // then hangs it up.
                if (_commandsToRun == null)
                {
                    OnCompleted(false);
                    return;
                }

                // Taken after the GartaTor is fetched, so the wait for the HTTP response is not
                // counted as talk time.
                _callStart = DateTime.Now;

                // The command set runs against the answered call through the inner context.
                _commandSetExecutor = new CommandSetExecutor(_commandsToRun, InnerCommandContext);
                _commandSetExecutor.Completed += (s1, e1) =>
                {
                    // A termination raised inside the command set marks the enclosing context
                    // terminated too, if there is one.
                    if (InnerCommandContext.Terminated && OriginalContext != null)
                    {
                        OriginalContext.SetTerminated();
                    }

                    OnCompleted(false);
                };
                // Errors from nested commands are reported to ErrorUrl.
                _commandSetExecutor.ErrorOccured += (s1, e1) => OnErrorOccured(e1.CommandResult, ErrorUrl);
                _commandSetExecutor.NotificationSent += (s1, e1) =>
                {
                    // Nested commands' notifications go out through this command, and the GartaTor
                    // response is handed back to them.
                    e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
                };

                _commandSetExecutor.Start();
            }
        }
        protected override void OnCleanUp()
        {
            // Disposing also stops the timer, so a pending ring timeout cannot fire after cleanup.
            _ringTimer.Dispose();

            if (_commandSetExecutor != null)
            {
                _commandSetExecutor.Cancel();
            }

            if (call != null)
            {
                // A call still ringing is rejected if incoming and hung up if outgoing; an active
                // call is hung up; a call that has already ended is left alone.
                if (call.CallState.IsRinging())
                {
                    if (call.IsIncoming)
                    {
                        call.Reject();
                    }
                    else
                    {
                        call.HangUp();
                    }
                }
                else if (!call.CallState.IsCallEnded())
                {
                    call.HangUp();
                }

                // The handler is detached only after the call has been ended, so any state change
                // raised in between still reaches CallStateChanged.
                call.CallStateChanged -= CallStateChanged;
            }
        }

        private IPBXCall call = null;
        private readonly IPBXCallFactory _pbxCallFactory;
        private readonly ICallManager _callManager;
        private SIPAddress _callerAddr;
        private SIPAddress _calleeAddr;
        private CommandSetExecutor _commandSetExecutor;
        private DateTime _callStart;
        private List<ICommand> _commandsToRun;
        private Timer _ringTimer;
        /// <summary>
        /// Set on ring timeout and on call error; checked first in CallStateChanged.
        /// </summary>
        private bool completed = false;

        /// <summary>
        /// Static, so it is shared by every CallCommand and incremented from event threads with
        /// Interlocked.
        /// </summary>
        private static int callCounter = 0;
    }
}
