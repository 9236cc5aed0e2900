/*
 * Base for the mock driver states. It holds the driver and its config cast to
 * ConfigMockSlowDriver, and routes TestMethod by name to the PDU decode hooks, whose bodies are
 * empty. States built on it report offline unless they override IsOnline.
 */
namespace BrireRex.Drivers.MockDriver.States
{
    using BrireRex.Drivers.Common;
    using BrireRex.Drivers.MockDriver;
    using BrireRex.SmsProtocols.Gsm.Pdus;
    using PridaRa.Config;

    internal abstract class MockStateBase : DriverStateBase
    {
        protected ConfigMockSlowDriver CurrentConfig;

        protected DriverMockSlow Driver {get; private set;}

        public MockStateBase(DriverMockSlow driver) : base(driver)
        {
            this.Driver = driver;
            this.CurrentConfig = (ConfigMockSlowDriver)driver.GetConfig();           
        }

        public override void ModifyConfiguration(ConfigDriverBase configDriverBase)
        {
            // Only the held config is swapped here. No reconnection or other state change follows.
            this.CurrentConfig = (ConfigMockSlowDriver)configDriverBase;
        }

        public override void TestMethod(object[] parameters)
        {
            // parameters needs at least two entries, or this throws IndexOutOfRangeException.
            // Entries that are not strings become null through the as cast.
            string methodName = parameters[0] as string;
            string hexString = parameters[1] as string;
            // Names match exactly and case-sensitively. Any other name, including null, falls to
            // default and does nothing.
            switch (methodName)
            {
                case "decodesubmit":
                    this.TestDecodeSubmitSM(hexString);
                    break;
                case "decodedeliver":
                    this.TestDecodeDeliverSM(hexString);
                    break;
                default:
                    break;
            }

        }

        internal override bool IsOnline()
        {
            return false;
        }

        public void TestDecodeSubmitSM(string hexString)
        {
        }

        public void TestDecodeDeliverSM(string hexString)
        {
        }
    }
}
