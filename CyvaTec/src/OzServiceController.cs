/*
 * Wraps one Windows service. Once Init is called, it polls the service status every second and
 * raises StatusChanged with each new status, and it can also start, stop or restart the service.
 * Stop and Restart return at once and do their work on a task. Stopping asks the service to stop
 * and waits up to a minute; if it is still not stopped, every process with the configured name is
 * killed along with all its descendants.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Timers;
using ElriRio.Util;
using CyvaTec.Log;

namespace CyvaTec
{
    class OzServiceController
    {
        private ServiceController serviceController;
        private string processName;
        private string serviceName;
        private Timer timer;
        /// <summary>
        /// Null until the first poll, so the first tick always raises StatusChanged with the
        /// initial status.
        /// </summary>
        private ServiceControllerStatus? currentStatus;
        private Logger logger;

        public OzServiceController(string serviceName, string processName)
        {
            this.serviceName = serviceName;
            this.processName = processName;
            serviceController = new ServiceController(serviceName);
            logger = Logger.Instance;
            timer = new Timer(1000);
            timer.Elapsed += timer_Elapsed;
        }

        public event ElriRio.Util.EventHandler<ServiceControllerStatus> StatusChanged;

        public void Init()
        {
            timer.Start();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            serviceController.Refresh();

            if (!currentStatus.HasValue || currentStatus.Value != serviceController.Status)
            {
                currentStatus = serviceController.Status;
                OnStatusChanged(currentStatus.Value);
            }
        }

        private void OnStatusChanged(ServiceControllerStatus status)
        {
            var temp = StatusChanged;
            if (temp != null)
            {
                temp(this, status);
            }
        }

        public bool IsInstalled()
        {
            try
            {
                // Looks the name up among all installed services; a failure to enumerate them
                // counts as not installed.
                return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Start()
        {
            try
            {
                if (!IsInstalled())
                {
                    return;
                }
                // Errors from starting, such as the service already running, are ignored.
                serviceController.Start();
            }
            catch (System.Exception)
            {
            }
        }

        public void Restart()
        {
            if (!IsInstalled())
            {
                return;
            }
            // Stop and start run in sequence on one task, so the start is tried only after the
            // stop, wait and kill step has finished; a failed start is logged.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    StopProcess();
                    serviceController.Start();
                }
                catch (System.Exception ex)
                {
                    Log(ex.Message);
                }
            });
        }

        public void Stop()
        {
            if (!IsInstalled())
            {
                return;
            }
            Task.Factory.StartNew(() => StopProcess());
        }

        private void StopProcess()
        {
            try
            {
                logger.Log("stopping service..");
                serviceController.Stop();
                try
                {
                    // A timeout is swallowed here; the status left by the wait decides whether to
                    // kill.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                }
                if (serviceController.Status != ServiceControllerStatus.Stopped)
                {
                    KillProcess();
                }
                logger.Log("service stopped");
            }
            catch (System.Exception ex)
            {
                logger.Log(ex.Message);
            }
        }

        private void KillProcess()
        {
            try
            {
                // Every process with this name is targeted, and a failure on one does not stop the
                // others.
                var processes = Process.GetProcessesByName(processName);
                foreach (var process in processes)
                {
                    try
                    {
                        KillProcessAndChildren(process.Id);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log(ex.Message);
            }
        }

        /// <summary>
        /// Works depth first: WMI lists the direct children by parent id, and each subtree is
        /// killed before its parent, so a parent 100 with child 200 and grandchild 300 dies in the
        /// order 300, 200, 100.
        /// </summary>
        private static void KillProcessAndChildren(int pid)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid);
            ManagementObjectCollection moc = searcher.Get();
            foreach (ManagementObject mo in moc)
            {
                KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
            }
            try
            {
                Process proc = Process.GetProcessById(pid);
                proc.Kill();
            }
            catch (ArgumentException)
            {
                // Process already exited.
            }
        }

        private void Log(string message)
        {
            Logger.Instance.LogFormat("{0} - {1}.", "Service controller ", message);
        }
    }
}
