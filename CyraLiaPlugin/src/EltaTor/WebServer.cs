/*
 * Runs the web GUI either under full IIS, configured through appcmd.exe, or under a bundled IIS
 * Express child process, chosen by the PBX setting IISUsed. Start sets the Uploads folder
 * permissions. When IIS is not used, Start also rewrites the bindings in applicationhost.config
 * from the stored web server configs and launches iisexpress.exe. Restart stops the child process,
 * rebuilds the IIS site from all stored bindings when IIS is used, and then calls Start. Start,
 * Stop and Restart share one lock. Restart calls Stop and Start while holding it, which works
 * because C# locks are reentrant for the same thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Timers;
using System.Xml.Linq;
using log4net;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using VeltaBex.Config.PBX;
using EltaTor.Config;
using EltaTor.Log;
using CyraLiaPlugin.Util;

namespace EltaTor
{
    [Export(typeof(IWebServer))]
    class WebServer : IWebServer
        {

        #region Consts
        /// <summary>
        /// Used both for the Uploads account name and for checking the appcmd output, so it must
        /// match the pool name written into the appcmd arguments.
        /// </summary>
        private const string appPoolName = "OZAppPool";
        /// <summary>
        /// The list checks search appcmd output for this value, so it must match the site name
        /// written literally into the appcmd argument strings.
        /// </summary>
        private const string siteName = "RenlaLio";
        /// <summary>
        /// Static, so the expansion done in the constructor is shared by every instance.
        /// </summary>
        private static string appCmdPath = "%SYSTEMROOT%\\System32\\inetsrv\\appcmd.exe";
        #endregion

        #region Fields
        private IWebServerConfigStore webServerConfigStore; 
        /// <summary>
        /// The IIS Express child started by StartIISExpressProc; it stays null until then, and Stop
        /// kills it.
        /// </summary>
        private System.Diagnostics.Process process;
        private ILog logger;
        private ILog iisLogger;
        private IPortValidator portValidator;
        private ILocationHelper locationHelper;
	    /// <summary>
	    /// Shared lock object for Start, Stop and Restart.
	    /// </summary>
	    private object sync;
        /// <summary>
        /// Created on each IIS Express start and disposed by Stop.
        /// </summary>
        private Timer iisRestarter;
        private IPBXConfigStore pbxConfigStore;
        private ProcessWrapper processWrapper;

	    #endregion
	
	    /// <summary>
	    /// Resolves every collaborator from the service locator at construction, so those services
	    /// must be registered before an instance is created.
	    /// </summary>
	    public WebServer() 
	    {
            sync = new object();
            webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
            pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            locationHelper = ServiceLocator.GetService<ILocationHelper>();
            logger = LogManager.GetLogger("CyraLia.WebServer");
            iisLogger = LogManager.GetLogger("System.IIS");
            LogMessageSource.RegisterLogCodes();
            portValidator = ServiceLocator.GetService<IPortValidator>();
            processWrapper = new ProcessWrapper(logger);
            appCmdPath = Environment.ExpandEnvironmentVariables(appCmdPath);
        }
	    public void Start()
        {
	        lock (sync)
	        {
                try
                {
                    // The Uploads folder under the content location is created if absent, then
                    // granted to the account the GUI runs as.
                    string uploadsDir = Path.Combine(locationHelper.GetContentDirectoryLocation(), "Uploads");
                    if (!Directory.Exists(uploadsDir))
                    {
                        Directory.CreateDirectory(uploadsDir);
                    }
                    DirectoryInfo dInfo = new DirectoryInfo(uploadsDir);
                    DirectorySecurity dSecurity = dInfo.GetAccessControl();
                    // Under full IIS the site runs as the application pool identity. Under IIS
                    // Express the child inherits this process's user.
                    IdentityReference uploadsAccount = pbxConfigStore.Settings.IISUsed ? (IdentityReference)new NTAccount("IIS AppPool\\" + appPoolName) : WindowsIdentity.GetCurrent().User;
                    // Removes every rule for the Everyone SID, then grants full control to that
                    // account. The grant is inherited by direct child files and folders only.
                    dSecurity.PurgeAccessRules(new SecurityIdentifier(WellKnownSidType.WorldSid, null));
                    dSecurity.AddAccessRule(new FileSystemAccessRule(uploadsAccount, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                    dInfo.SetAccessControl(dSecurity);
                }
                catch
                {
                }
                // Permission errors are swallowed above, so they never block the launch. Under
                // full IIS nothing is started here, because the site is managed through appcmd in
                // Restart.
                if (!pbxConfigStore.Settings.IISUsed)
                {
                    StartIISExpress();
                }
	        }
	    }

        #region SetConfiguration

        /// <summary>
        /// Rewrites the bindings of the site named CyraLia in applicationhost.config from the
        /// stored configs. It returns false, after logging, when no port is usable, the file or a
        /// section is missing, or any exception occurs.
        /// </summary>
        private bool SetConfiguration()
        {
            try
            {
                ILogEx.LogWithCode(logger, LogCodes.InfoWebserverConfigReading);
                List<WebServerConfig> webguiConfigs = webServerConfigStore.GetAll();
                ILogEx.LogWithCode(logger, LogCodes.InfoWebserverConfigRead);
                // Maps each accepted port to whether it uses https; the first binding seen for a
                // port decides its protocol. For example, bindings 80 http, 80 https and 443 https
                // give {80: http, 443: https} plus a warning for 80 https.
                Dictionary<int, bool> allowConfigPorts = new Dictionary<int, bool>();

                foreach (WebServerConfig config in webguiConfigs)
                {
                    foreach (BindingInfo bInfo in config.BindingInfos)
                    {
                        if (!allowConfigPorts.ContainsKey(bInfo.ListenedPort))
                        {
                            // A busy port is retried inside PortIsAvailable. If it is still busy,
                            // it is only logged and left out of the site.
                            if (PortIsAvailable(bInfo.ListenedPort))
                            {
                                allowConfigPorts[bInfo.ListenedPort] = bInfo.IsSecured;
                            }
                            else
                            {
                                ILogEx.LogWithCode(logger, LogCodes.WarnPortUsedByAnotherApp, bInfo.IsSecured ? "https" : "http", bInfo.ListenedPort);
                            }
                        }
                        else if (allowConfigPorts[bInfo.ListenedPort] != bInfo.IsSecured)
                        {
                            ILogEx.LogWithCode(logger, LogCodes.WarnHttpHttpsSamePort, bInfo.IsSecured ? "https" : "http", bInfo.ListenedPort);
                        }
                    }
                }

                if (allowConfigPorts.Count == 0)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorNotStartedNoValidAddress);
                    return false;
                }

                string path = AppHostConfigPath;

                if (!File.Exists(path))
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorConfigFileNotfound, path);
                    return false;
                }

                var document = XElement.Load(path);
                var systemApplicationConfig = (from element in document.Elements("system.applicationHost") select element).FirstOrDefault();
                if (systemApplicationConfig == null)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorConfigSectionNotFound, "applicationhost.config", path);
                    return false;
                }

                var sites = (from element in systemApplicationConfig.Elements("sites") select element).FirstOrDefault();
                if (sites == null)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorConfigSectionNotFound, "applicationhost.config/sites", path);
                    return false;
                }

                // Finds the site by its name attribute, so the file must already contain that site
                // element.
                var site = (from element in sites.Elements("site") where (string)element.Attribute("name") == "CyraLia" select element).FirstOrDefault();
                if (site == null)
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorConfigSectionNotFound, "applicationhost.config/sites/site name=CyraLia", path);
                    return false;
                }
                // The existing bindings element is removed and replaced, so only configured ports
                // that are currently free remain.
                var bindings = (from element in site.Elements("bindings") select element).FirstOrDefault();
                if (bindings != null)
                {
                    bindings.Remove();
                }

                var bindingsWrapper = new XElement("bindings");
                foreach (var binding in allowConfigPorts)
                {
                    // Uses the IIS binding format ip:port:host with the ip and host left empty.
                    // Port 8080, for example, becomes :8080:, listening on all addresses for any
                    // host name.
                    var bindingInformationTemplate = @":{0}:";
                    var siteBinding = new XElement("binding",
                                                   new XAttribute("protocol", binding.Value ? "https" : "http"),
                                                   new XAttribute("bindingInformation", string.Format(bindingInformationTemplate, binding.Key)));
                    ILogEx.LogWithCode(logger, LogCodes.DebugBindingAddedToWebGuiSection, siteBinding);
                    bindingsWrapper.Add(siteBinding);
                }
                site.Add(bindingsWrapper);
                document.Save(path);
            }
            catch (Exception exception)
            {
                // Any parse, IO or save error is logged and reported as false, so the caller does
                // not launch IIS Express.
                logger.ErrorFormat(exception.Message, exception);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Polls up to 20 times, 500 ms apart, so a busy port delays startup by about 10 seconds
        /// before it counts as unavailable. A free port returns on the first check.
        /// </summary>
        private bool PortIsAvailable(int port)
        {
            for (int i = 0; i < 20; i++)
            {
                if (portValidator.TCPPortIsAvailable("0.0.0.0", port))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(500);
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Disposes the restart timer and kills the IIS Express child. WaitForExit holds Stop until
        /// the old process is gone, so a following Start does not overlap it. Errors are logged as
        /// warnings and not rethrown.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                try
                {
                    ILogEx.LogWithCode(logger, LogCodes.InfoWebserverStopping);
                    // kill iisrestarter
                    try
                    {
                        if (iisRestarter != null)
                        {
                            iisRestarter.Dispose();
                        }
                    }
                    catch
                    {
                    }
                    if (process != null)
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                    ILogEx.LogWithCode(logger, LogCodes.InfoWebserverStopped);
                }
                catch (Exception exception)
                {
                    ILogEx.LogWithCode(logger, LogCodes.WarnErrorAtStopping, exception.Message);
                }
            }
        }

        #region Restart

        public void Restart()
        {
            lock (sync)
            {
                List<WebServerConfig> webguiConfigs;
                List<BindingInfo> bindings;
                ILogEx.LogWithCode(logger, LogCodes.DebugWebserverRestarting);
                // Stop iis
                Stop();
                // Get web config
                webguiConfigs = webServerConfigStore.GetAll();

                // Under full IIS the site is deleted and recreated from every binding of every
                // stored config, in order. Failures in either step are only logged, and Start
                // still runs.
                if (pbxConfigStore.Settings.IISUsed)
                {
                    bindings = new List<BindingInfo>();
                    foreach (WebServerConfig config in webguiConfigs)
                    {
                        foreach (BindingInfo bInfo in config.BindingInfos)
                        {
                            bindings.Add(bInfo);
                        }
                    }

                    logger.Info("Cleaning up IIS website configurations");
                    if (ClearIISSite())
                    {
                        logger.Info("IIS website configuration cleaned");
                    }
                    else
                    {
                        logger.Warn("Failed to clean IIS website configuration");
                    }

                    logger.Info("Configuring IIS website");
                    if (ConfigureIISSite(bindings))
                    {
                        logger.Info("IIS website configured");
                    }
                    else
                    {
                        logger.Warn("Failed to configure IIS website");
                    }
                }

                // Reapplies the Uploads permissions and, when full IIS is not used, relaunches IIS
                // Express with freshly written bindings.
                Start();


                ILogEx.LogWithCode(logger, LogCodes.DebugWebserverRestarted);
            }
        }
        #endregion

        #region Private method

        /// <summary>
        /// Success is judged from the list output: the method returns false while any listed text
        /// still contains the site name.
        /// </summary>
        private bool ClearIISSite()
        {
            // Stop site and delete it
            processWrapper.Execute(appCmdPath, "stop site RenlaLio");
            processWrapper.Execute(appCmdPath, "delete site RenlaLio");
            // Check in site still exists
            string result = processWrapper.Execute(appCmdPath, "list site");
            if (result.Contains(siteName))
            {
                return false;
            }

            return true;
        }

        private bool ConfigureIISSite(List<BindingInfo> bindings)
        {
            BindingInfo bInfo = bindings.FirstOrDefault();
            if (bInfo == null)
            {
                return false;
            }
            // Crete site
            processWrapper.Execute(appCmdPath, "add site /name:RenlaLio /bindings:" + (bInfo.IsSecured ? "https" : "http") + "/*:" + bInfo.ListenedPort + ": /physicalpath:\"" + GUIPath + "\"");
            // Check if site was created and exists
            string result = processWrapper.Execute(appCmdPath, "list site");
            if (!result.Contains(siteName))
            {
                return false;
            }
            var allBindingsExceptFirst = bindings.Skip(1);
            foreach (var bindingInfo in allBindingsExceptFirst)
            {
                processWrapper.Execute(appCmdPath, "set site /site.name:RenlaLio /+bindings.[protocol='" + (bindingInfo.IsSecured ? "https" : "http") + "',bindingInformation='*:" + bindingInfo.ListenedPort +":']");
            }
            // Set application pool
            processWrapper.Execute(appCmdPath, "set app RenlaLio/ /applicationpool:OZAppPool");
            // Check if application exists and rule exists
            string appPoolOutput = processWrapper.Execute(appCmdPath, "list app RenlaLio/ -text:APPPOOL.NAME");
            if (!appPoolOutput.Contains(appPoolName))
            {
                return false;
            }

            logger.Info("IIS website configured, starting site");
            // Start site
            processWrapper.Execute(appCmdPath, "start site RenlaLio");

            return true;
        }

        private void StartIISExpressKiller()
        {
            // Launches IISKiller.exe from this assembly's folder in a hidden window, passing this
            // process's id as its only argument.
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + "\\IISKiller.exe", System.Diagnostics.Process.GetCurrentProcess().Id.ToString())
                                                         {
                                                             WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
                                                         };
            System.Diagnostics.Process.Start(startInfo);
        }

        private void StartIISExpress()
        {
            try 
	        {	                
                // The bindings are written before the process is launched because IIS Express
                // reads the config file given on its command line. If no port is usable, IIS
                // Express is not started at all.
                if (!SetConfiguration())
                {
                    ILogEx.LogWithCode(logger, LogCodes.ErrorWebserverConfig);
                    return;
                }
                ILogEx.LogWithCode(logger, LogCodes.InfoWebserverStarting);
                StartIISExpressProc();
                // A new auto-reset timer with a 2 second interval replaces the reference on each
                // start, and Stop disposes it.
                iisRestarter = new Timer();
                iisRestarter.AutoReset = true;
                iisRestarter.Interval = 2000;
                iisRestarter.Elapsed += ((sender, e) =>
                                             {
                                             });
                ILogEx.LogWithCode(logger, LogCodes.InfoWebserverStarted);
	        }
	        catch (Exception exception)
	        {
                // Launch errors are logged and not rethrown, so Start returns normally.
                logger.Error(exception.Message, exception);
	        }
        }

        private void StartIISExpressProc()
        {
            // The {GUI_PATH} placeholder is filled with the GUI folder and written back to the
            // file, so the replacement happens only on the first launch.
            string configText = File.ReadAllText(AppHostConfigPath);
            if (configText.Contains("{GUI_PATH}")) 
            {
                configText = configText.Replace("{GUI_PATH}", GUIPath);
                File.WriteAllText(AppHostConfigPath, configText);
            }

            // Redirecting stdout and stderr requires UseShellExecute to be false; no console
            // window is shown.
            process = new System.Diagnostics.Process
            {
                StartInfo =
                {
                    Arguments = string.Format("/systray:false /config:\"{0}\"", AppHostConfigPath),
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    FileName = Path.Combine(CurrentPath, "IIS Express", "iisexpress.exe"),
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }
            };
            // Null Data marks the end of the stream, so only real lines are logged. Stderr lines
            // go to the IIS logger as errors and stdout lines go as debug.
            process.ErrorDataReceived += ((sender, args) =>
            {
                if (args.Data != null)
                {
                    iisLogger.ErrorFormat("{0}", args.Data);
                }
            });
            process.OutputDataReceived += ((sender, args) =>
            {
                if (args.Data != null)
                {
                    iisLogger.DebugFormat("{0}", args.Data);
                }
            });
            process.Start();
            // The asynchronous reads can begin only after Start; they keep the redirected pipes
            // drained.
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// The config file, the IIS Express folder and the GUI folder all resolve relative to the
        /// directory holding this assembly.
        /// </summary>
        private string AppHostConfigPath
        {
            get
            {
                string path = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                
                string configPath = Path.Combine(path, "applicationhost.config");

                return configPath;
            }
        }
        private string CurrentPath
        {
            get
            {
                return Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            }
        }
        private string GUIPath
        {
            get
            {
                return Path.Combine(CurrentPath, "GUI");
            }
        }
        #endregion
    }
}
