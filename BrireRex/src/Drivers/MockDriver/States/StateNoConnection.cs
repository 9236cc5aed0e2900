/*
 * Represents the disconnected mock driver, which reports itself unavailable on entry and starts a
 * connection on Connect.
 */
using BrireRex.Drivers.Common;

namespace BrireRex.Drivers.MockDriver.States
{
    internal class StateNoConnection : MockStateBase
    {
        public StateNoConnection(DriverMockSlow driver)
            : base(driver)
        {
            Logger.Info("Enter to StateNoConnection.");
            stateString = StateNotConnected;
            driver.RaiseDriverAvailabilityChanged(false);
        }

        internal override void Connect()
        {
            var newState = new StateConnecting(Driver);
            // Installing the connecting state before MockConnect starts its task keeps this
            // assignment from overwriting the connected state that the task sets later.
            ChangeState(newState);
            newState.MockConnect();
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            Driver.CurrentState = newState as MockStateBase;
        }
    }
}
