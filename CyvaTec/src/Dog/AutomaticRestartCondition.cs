/*
 * Watchdog check that fails when a Windows service is neither running nor starting. The status is
 * queried only on the first IsValid call and every 30th call after it; other calls pass without
 * touching the service, and ErrorString keeps the last failure text.
 */
using System.ServiceProcess;

namespace CyvaTec.Dog
{
    class AutomaticRestartCondition : IWatchdogCondition
    {
        private int tickCounter;
        private ServiceController serviceController;
        private int interval;

        public AutomaticRestartCondition(string serviceName)
        {
            interval = 30;
            serviceController = new ServiceController(serviceName);
        }
        public void Dispose()
        {
        }

        public bool IsValid()
        {
            tickCounter++;
            // With an interval of 30, calls 1, 30, 60, 90 and so on query the service.
            if (tickCounter % interval == 0 || tickCounter == 1)
            {
                if (!IsRunning())
                {
                    ErrorString = "currently not running";
                    return false;
                }
            }
            return true;
        }

        public string ErrorString { get; private set; }

        private bool IsRunning()
        {
            try
            {

                serviceController.Refresh();
                return serviceController.Status == ServiceControllerStatus.StartPending
                       || serviceController.Status == ServiceControllerStatus.Running;
            }
            catch (System.Exception)
            {
                // Any failure to read the status, such as a service name that does not exist,
                // counts as not running.
                return false;
            }
        }
    }
}
