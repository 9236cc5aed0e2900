/*
 * Mock SMS driver that starts in the mock StateNoConnection. SetConfig only stores the new config
 * object, without casting it or telling the current state.
 */
namespace BrireRex.Drivers.MockDriver
{
    using BrireRex.Drivers.Common;
    using BrireRex.Drivers.MockDriver.States;
    using PridaRa.Config;

    public class DriverMockSlow : Driverbase
    {
        public DriverMockSlow(ConfigMockSlowDriver config)
            : base(config, "MockSmsdriver")
        {
            CurrentState = new StateNoConnection(this);
        }

        public override void SetConfig(ConfigDriverBase newconfig)
        {
            this.Config = newconfig;
        }
    }
}
