/*
 * Offline state of an account, and the one it starts in; deliveries and reports fall back to the
 * base defaults. Going online creates StateConnected, which needs the account's client already
 * set, and sends an online notification.
 */
namespace BrireRex.SmppServer.SmppServerExtension.States
{
    class StateNoConnection : SmppServerUserBaseStates
    {
        public StateNoConnection(SmppServerUserExtension extension)
            : base(extension)
        {
        }

        internal override void ChangeStateToOnline()
        {
            ChangeState(new StateConnected(Extension));
        }

        protected override void ChangeState(SmppServerUserBaseStates newState)
        {
            Extension.CurrentState = newState;
            if (Extension.NotificationManager != null && newState is StateConnected)
            {
                Extension.NotificationManager.ExtensionStateChanged(true, this.Extension.ExtensionID);
            }
        }
    }
}
