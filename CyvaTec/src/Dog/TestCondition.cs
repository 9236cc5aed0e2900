/*
 * Watchdog check that fails on every call with a fixed message.
 */
namespace CyvaTec.Dog
{
    class TestCondition : IWatchdogCondition
    {
        public bool IsValid()
        {
            ErrorString = "Fasza";
            return false;
        }

        public string ErrorString { get; private set; }
        public void Dispose()
        {
        }
    }
}
