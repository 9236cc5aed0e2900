using System;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;

namespace VeltaBex.GartaTor.Commands.ThirdParty
{
    /// <summary>
    /// Follows the call placed by CallSetupCommand: routes it to the callee, transfers the answered
    /// call to the caller's number and reports Completed when the call has ended.
    /// </summary>
    public class CallSetupCallHandler
    {
        private readonly IPBXCall _call;
        private readonly ICallManager _callManager;
        private readonly CallSetupCommand _command;

        public event EventHandler<EventArgs> Completed;

        public CallSetupCallHandler(IPBXCall call, ICallManager callManager, CallSetupCommand command)
        {
            _call = call;
            _callManager = callManager;
            _command = command;
        }

        public void Handle()
        {
            _call.CallStateChanged += CallStateChanged;
            _call.TransferStateChanged += TransferStateChanged;
            _callManager.RouteCall(_call);
        }

        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            if (e.State == CallState.Answered)
                _call.BlindTransfer(_command.Caller);
            else if (e.State.IsCallEnded())
            {
                _call.CallStateChanged -= CallStateChanged;
                _call.TransferStateChanged -= TransferStateChanged;
                var handler = Completed;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        private void TransferStateChanged(object sender, VoIPEventArgs<TransferState> e)
        {
            if (e.Item == TransferState.Success)
                _call.HangUp();
        }
    }
}
