/*
 * Moves the web application between IIS and IIS Express by running appcmd.exe and
 * aspnet_regiis.exe through ProcessWrapper, then telling a local WCF settings service which server
 * to use. CheckIISVersion is meant to run before SwitchToIIS. SwitchToIIS clears leftover entries,
 * registers ASP.NET, configures the OZAppPool pool and then notifies the service.
 * ConnectToPhoneSystem also caches the service's current choice, which IISUsed returns. Pool and
 * site steps are judged by searching appcmd listing output rather than by exit codes.
 */
using System;
using IISConfigTool;
using IISSwitcher.Model;
using Microsoft.Win32;
using CalroLor;
using System.ServiceModel;
using System.Linq;
using System.IO;

namespace IISSwitcher.ViewModel
{
    class IISSwitcher
    {
        private const string iisRegKey = "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\W3SVC\\Parameters";
        private const string appPoolName = "OZAppPool";
        private const string siteName = "RenlaLio";
        public enum CheckIISResult { Ok, UnsupportedVersion, NotInstalled, AspNotInstalled }

        /// <summary>
        /// Set only by ConnectToPhoneSystem; it stays false until a connection succeeds.
        /// </summary>
        private bool _iisUsed;

        private Logger logger;
        /// <summary>
        /// Static, yet expanded in each constructor; once expanded it holds no % variables, so
        /// later expansions leave it unchanged.
        /// </summary>
        private static string appCmdPath = "%SYSTEMROOT%\\System32\\inetsrv\\appcmd.exe";

        public IISSwitcher()
        {
            logger = Logger.Instance;
            appCmdPath = Environment.ExpandEnvironmentVariables(appCmdPath);
        }

        public CheckIISResult CheckIISVersion()
        {
            // Registry.GetValue yields null when the key or value is missing, which gives
            // NotInstalled. A MajorVersion of 6 gives UnsupportedVersion, while 7 or more goes on
            // to the ASP.NET check.
            var iisVersion = (int?)Registry.GetValue(iisRegKey, valueName: "MajorVersion", defaultValue: null);
            if (!iisVersion.HasValue) return CheckIISResult.NotInstalled;
            if (iisVersion < 7 && iisVersion.HasValue) return CheckIISResult.UnsupportedVersion;

            // Only exit code 0 from this listing of the ManagedEngine module counts as ASP.NET
            // being present; any other code gives AspNotInstalled.
            var exitCode = ProcessWrapper.ExecuteForReturnCode(appCmdPath, "list config /section:globalModules /text:[name='ManagedEngine'].image");
            if (exitCode != 0) return CheckIISResult.AspNotInstalled;
            return CheckIISResult.Ok;
        }

        public ISettingsWizardService ConnectToPhoneSystem()
        {
            var channelFactory = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(),
            String.Format("net.tcp://localhost:{0}/{1}", 32103, typeof(ISettingsWizardService).FullName));
            var service = channelFactory.CreateChannel();

            if (service == null) return null;

            try
            {
                // Creating the channel does not contact the service, so this first call is the
                // real connection test. Any exception from it is logged as a failed connection and
                // null is returned.
                _iisUsed = service.IISUsed();
            }
            catch (Exception)
            {
                logger.Error("Error occured during connecting to Ozeki Phone System XE");
                return null;
            }

            return service;
        }

        public bool IISUsed()
        {
            return _iisUsed;
        }

        public bool SwitchToIIS()
        {
            logger.Info("Removing old application pools and sites");
            // These run quietly and their results are ignored, so a site or pool left from an
            // earlier setup is cleared without failing the switch.
            RemoveSite(true);
            RemovePool(true);

            // Its outcome is not checked; only pool configuration and the service connection can
            // make this method return false.
            AspNetRegIIS();

            logger.Info("Configure application pool");
            if (!ConfigurePool())
            {
                logger.Error("Failed to configure application pool");
                return false;
            }

            logger.Info("Changing webserver configuration in OPS");
            var service = ConnectToPhoneSystem();
            if (service == null) return false;
            service.SwitchToIIS();
            return true;
        }

        public bool SwitchToIISExpress()
        {
            logger.Info("Remove site");
            // Unlike SwitchToIIS, a removal failure here stops the switch before the service is
            // told.
            if (!RemoveSite())
            {
                logger.Error("Failed to remove site");
                return false;
            }

            logger.Info("Remove application pool");
            if (!RemovePool())
            {
                logger.Error("Failed to remove application pool");
                return false;
            }

            logger.Info("Changing configuration in OPS");

            var service = ConnectToPhoneSystem();
            if (service == null) return false;
            service.SwitchToIISExpress();

            return true;
        }

        private void AspNetRegIIS()
        {
            logger.Info("Register ASP.NET for IIS");

            var partialPath32 = Environment.ExpandEnvironmentVariables("%windir%\\Microsoft.NET\\Framework");
            var partialPath64 = Environment.ExpandEnvironmentVariables("%windir%\\Microsoft.NET\\Framework64");

            string dir32 = null;
            string dir64 = null;

            if (Directory.Exists(partialPath32))
            {
                // Takes the first subdirectory whose name begins with v4. If none is found, the
                // value stays null and that bitness is skipped with a debug line.
                dir32 = Directory
                            .GetDirectories(partialPath32, "v4*")
                            .FirstOrDefault();
            }

            if (Directory.Exists(partialPath64))
            {
                dir64 = Directory
                            .GetDirectories(partialPath64, "v4*")
                            .FirstOrDefault();
            }

            if (dir32 == null)
            {
                logger.Debug("Skip IIS register for a not found .NET 4 directory for 32 bit at {0}", partialPath32);
            }
            else
            {
                var aspNetRegIisLocation = Path.Combine(dir32, "aspnet_regiis.exe");
                ProcessWrapper.Execute(aspNetRegIisLocation, "-ir");
            }

            if (dir64 == null)
            {
                logger.Debug("Skip IIS register for a not found .NET 4 directory for 64 bit at {0}", partialPath64);
            }
            else
            {
                var aspNetRegIisLocation = Path.Combine(dir64, "aspnet_regiis.exe");
                ProcessWrapper.Execute(aspNetRegIisLocation, "-ir");
            }
        }

        private bool ConfigurePool()
        {
            // The add result is ignored and success is judged by the listing below. A process
            // error yields "Exception", which does not contain the pool name, so the method
            // returns false.
            ProcessWrapper.Execute(appCmdPath, "add apppool /name:OZAppPool");

            var apppoolList = ProcessWrapper.Execute(appCmdPath, "list apppool");
            if (!apppoolList.Contains(appPoolName)) return false;

            // Setting of app pool .net version is safe to repeat
            ProcessWrapper.Execute(appCmdPath, "set apppool OZAppPool /managedruntimeversion:v4.0");

            var managedRuntimeVersion = ProcessWrapper.Execute(appCmdPath, "list apppool /apppool.name:OZAppPool -text:managedRuntimeVersion");
            if (!managedRuntimeVersion.Contains("v4.0")) return false;

            return true;
        }

        private bool RemovePool(bool quiet = false)
        {
            ProcessWrapper.Execute(appCmdPath, "stop apppool OZAppPool", quiet);
            ProcessWrapper.Execute(appCmdPath, "delete apppool OZAppPool", quiet);

            var apppoolList = ProcessWrapper.Execute(appCmdPath, "list apppool", quiet);
            // Contains is a substring test, so any listed pool whose name contains OZAppPool makes
            // the removal count as failed.
            if (apppoolList.Contains(appPoolName)) return false;
            return true;
        }

        private bool RemoveSite(bool quiet = false)
        {
            ProcessWrapper.Execute(appCmdPath, "stop site RenlaLio", quiet);
            // Stop and delete results are ignored, so a site that is already gone still passes
            // once the listing no longer names it.
            ProcessWrapper.Execute(appCmdPath, "delete site RenlaLio", quiet);

            var siteList = ProcessWrapper.Execute(appCmdPath, "list site", quiet);

            if (siteList.Contains(siteName)) return false;
            return true;
        }
    }
}
