/*
 * Represents the mock driver while it connects: MockConnect simulates a delay on a background task
 * and then moves the driver to the connected state.
 */
using System.Threading;
using System.Threading.Tasks;
using BrireRex.Drivers.Common;

namespace BrireRex.Drivers.MockDriver.States
{
    internal class StateConnecting : MockStateBase
    {
        public StateConnecting(DriverMockSlow driver)
            : base(driver)
        {
            Logger.Info("Enter to StateConnecting.");
            stateString = StateConnecting;
        }

        internal void MockConnect()
        {
            // Returns at once; about one second later, after two 500 ms sleeps, the task replaces
            // the driver's current state with StateConnected, which reports the driver as
            // available.
            Task.Factory.StartNew(() =>
                                      {
                                          for (var i = 0; i < 2; i++)
                                          {
                                              Logger.Info("Connecting " + i);
                                              Thread.Sleep(500);
                                          }
                                          ChangeState(new StateConnected(Driver));
                                      });
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            Driver.CurrentState = newState as MockStateBase;
        }
    }
}
