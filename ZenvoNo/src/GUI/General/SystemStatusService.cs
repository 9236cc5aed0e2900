namespace ZenvoNo.GUI.General
{
    using VeltaBex.GUI;
    using VeltaBex.SystemStatus;
    using GarmeNia;
    using GarmeNia.ServiceLocator;
    using GarmeNia.WCF;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>
    /// Exposed as a WCF service and exported through MEF under ISystemStatusService, so callers
    /// resolve it by interface and not by this internal type.
    /// </summary>
    [WCFService(typeof (SystemStatusService), typeof (ISystemStatusService))]
    [Export(typeof (ISystemStatusService))]
    internal class SystemStatusService : ISystemStatusService
    {
        #region Constructors

        public SystemStatusService()
        {
            // Resolved once per instance. Both disk methods use it to find the drive the system is
            // installed on.
            this.locationHelper = ServiceLocator.GetService<ILocationHelper>();
        }

        #endregion

        #region Private Fields

        private const string processName = "RenlaLioService";

        /// <summary>
        /// The counters are static, so every instance shares them. They are bound to the
        /// performance counter instance named by processName, so they only read that process.
        /// </summary>
        private static PerformanceCounter memoryCounter = new PerformanceCounter("Process", "Working Set - Private",
                                                                                 processName);

        /// <summary>
        /// This is a rate counter. Its first NextValue call has no earlier sample and yields 0, so
        /// a zero on the first request is expected.
        /// </summary>
        private static PerformanceCounter cpuCounter = new PerformanceCounter("Process", "% Processor Time", processName);

        private ILocationHelper locationHelper;

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts bytes to megabytes
        /// </summary>
        /// <param name="bytes">The number of bytes</param>
        /// <returns>The number of megabytes</returns>
        private int ConvertToMegaBytes(long bytes)
        {
            // 1048576 is 1024 * 1024. Dividing as a double and then rounding gives the nearest
            // whole MB; for example, 3,670,016 bytes is 3.5 MB, which rounds to 4.
            return (int) Math.Round(bytes/1048576.0);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the free disk space in MB
        /// </summary>
        /// <returns>Returns the free disk space on the drive where the system is installed. </returns>
        public int GetFreeDiskSpace()
        {
            // For an install path such as "D:\Oz", the root is "D:\" and only the letter "D" is
            // kept below.
            var drivename = Path.GetPathRoot(locationHelper.GetInstallDirecoryLocation());
            if (drivename == null)
            {
                // If the root cannot be determined, the C drive is assumed.
                drivename = "C";
            }
            else
            {
                // DriveInfo accepts a bare drive letter, so the colon and backslash are dropped.
                drivename = drivename[0].ToString();
            }

            // Any drive failure, such as a drive that is not ready or an invalid letter, is
            // reported as 0 instead of being thrown.
            try
            {
                var disk = new DriveInfo(drivename);
                return ConvertToMegaBytes(disk.TotalFreeSpace);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the total disk space in MB
        /// </summary>
        /// <returns>Returns the total disk space on the drive where the system is installed in megabytes. </returns>
        public int GetTotalDiskSpace()
        {
            // This uses the same drive resolution as GetFreeDiskSpace, so free and total space
            // refer to the same drive. Change both together.
            var drivename = Path.GetPathRoot(locationHelper.GetInstallDirecoryLocation());
            if (drivename == null)
            {
                drivename = "C";
            }
            else
            {
                drivename = drivename[0].ToString();
            }


            try
            {
                var disk = new DriveInfo(drivename);
                return ConvertToMegaBytes(disk.TotalSize);
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Gets memory usage in MB of the RenlaLio process
        /// </summary>
        /// <returns>The process memory usage in MB, otherwise 0</returns>
        public int GetProcessMemoryUsage()
        {
            // Any counter failure, such as the process instance not running, gives 0.
            try
            {
                // The counter reports bytes. Two integer divisions truncate the result; for
                // example, 157,286,400 bytes gives 150.
                return Convert.ToInt32(memoryCounter.NextValue())/1024/1024;
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Gets the total memory of the computer in MB
        /// </summary>
        /// <returns>Return the toatal memory in megabytes</returns>
        public int GetTotalMemory()
        {
            try
            {
                // Only the first operating system object is read, because the method returns
                // inside the loop.
                var wmi = new ManagementObjectSearcher("SELECT * FROM CIM_OperatingSystem");
                foreach (ManagementObject mo in wmi.Get())

                {
                    var byteTotalMemory = Convert.ToUInt32(mo["TotalVisibleMemorySize"]);
                    uint megByteTotalVisible = byteTotalMemory/1024;

                    return (int)megByteTotalVisible;
                }
            }
            catch
            {
                
            }

            // Reached when the query fails or returns no objects.
            return 0;
        }

        /// <summary>
        /// Gets process CPU usage factored by the number of processors.
        /// </summary>
        /// <returns>Process CPU usage in percent..</returns>
        public float GetProcessCPUUsage()
        {
            // This call is not wrapped in a try, so a counter failure reaches the caller.
            var cpuUsage = cpuCounter.NextValue();

            // Only positive readings are scaled. Zero is returned as it is.
            if (cpuUsage > 0)
            {
                // Window Performance Counter reports in relation to a single processor/core.
                // therefore we need to calculate percentage relative to all cores
                cpuUsage = cpuUsage/Environment.ProcessorCount;
                // The result is clamped to 100. For example, a reading of 260 on 2 cores gives
                // 130, which becomes 100; on 4 cores it gives 65.
                if (cpuUsage > 100)
                {
                    cpuUsage = 100;
                }
            }
            
            return cpuUsage;
        }

        /// <summary>
        /// Gets the name of the cpu name in the registry.
        /// </summary>
        /// <returns>Name of the processor.</returns>
        public string GetProcessorName()
        {
            // Only the first processor's key is read. If the key is absent, null is returned.
            var registryKey =
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Hardware\\Description\\System\\CentralProcessor\\0",
                                                                 Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree);
            if (registryKey != null)
            {
                return registryKey.GetValue("ProcessorNameString").ToString();
            }
            return null;
        }

        /// <summary>
        /// Gets various basic system preferences
        /// </summary>
        /// <returns>System preferences object e.g. cpu_usage, disk_space, memory_usage</returns>
        public SystemPreferences GetSystemPreferences()
        {
            // The object is always returned. Fields filled before an exception keep their values,
            // and the rest stay at their defaults.
            var systemPreferences = new SystemPreferences();
            try
            {
                var mos = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
                foreach (ManagementBaseObject managementObject in mos.Get())
                {
                    var managementObj = (ManagementObject) managementObject;

                    // Each WMI property is copied only when it is present, so a missing value
                    // leaves the default in place.
                    if (managementObj["Caption"] != null)
                    {
                        systemPreferences.OperatingSystemName = managementObj["Caption"].ToString();
                    }
                    if (managementObj["OSArchitecture"] != null)
                    {
                        systemPreferences.OperatingSystemArchitecture = managementObj["OSArchitecture"].ToString();
                    }
                    if (managementObj["CSDVersion"] != null)
                    {
                        systemPreferences.OperatingSystemServicePack = managementObj["CSDVersion"].ToString();
                    }
                }

                // These calls run in order inside one try. If one throws, for example the CPU
                // counter, every later field stays unset.
                systemPreferences.ProcessorName = GetProcessorName();
                systemPreferences.ProcessCpuUsagePercent = GetProcessCPUUsage();
                systemPreferences.FreeDiskSpaceMb = GetFreeDiskSpace();
                systemPreferences.TotalDiskSpaceMb = GetTotalDiskSpace();
                systemPreferences.ProcessMemoryUsageMb = GetProcessMemoryUsage();
                systemPreferences.TotalMemoryMb = GetTotalMemory();
                systemPreferences.DotnetVersion = Environment.Version.ToString();

                systemPreferences.LanguageInfoOutput = GetLanguageInfo();
                systemPreferences.NetworkInfoOutput = GetNetworkInfo();
                systemPreferences.TaskListOutput = GetTaskList();
                systemPreferences.NetstatOutput = GetNetstat();
                systemPreferences.IpConfigOutput = GetIpConfig();
                systemPreferences.RouteConfigOutput = GetRouteInfo();
            }
            catch
            {
            }

            return systemPreferences;
        }

        /// <summary>
        /// Gets the system default language info
        /// </summary>
        public string GetLanguageInfo()
        {
            // InstalledUICulture is the language the OS was installed with, not the culture of the
            // current thread.
            var languageDetails = CultureInfo.InstalledUICulture;
            var builder = new StringBuilder();

            builder.AppendLine("Default Language Info:");
            builder.AppendLine(String.Format("Name: {0}", languageDetails.Name));
            builder.AppendLine(String.Format("Display Name: {0}", languageDetails.DisplayName));
            builder.AppendLine(String.Format("English Name: {0}", languageDetails.EnglishName));
            builder.AppendLine(String.Format("2-letter ISO Name: {0}", languageDetails.TwoLetterISOLanguageName));
            builder.AppendLine(String.Format("3-letter ISO Name: {0}", languageDetails.ThreeLetterISOLanguageName));
            builder.AppendLine(String.Format("3-letter Win32 API Name: {0}",
                                             languageDetails.ThreeLetterWindowsLanguageName));

            return builder.ToString();
        }

        /// <summary>
        /// Gets the network interfaces
        /// </summary>
        public string GetNetworkInfo()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var builder = new StringBuilder();

            foreach (NetworkInterface networkInterface in interfaces)
            {
                var properties = networkInterface.GetIPProperties();

                builder.AppendLine(String.Format("{0}", networkInterface.Description));

                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    // IPv4 addresses are listed with their subnet mask. Other families, such as
                    // IPv6, are listed as the address alone.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        builder.AppendLine(String.Format("\t{0} / {1}", address.Address,
                                                         address.IPv4Mask));
                    }
                    else
                    {
                        builder.AppendLine(String.Format("\t{0}", address.Address));
                    }
                }

                // Speed is in bits per second, and integer division gives whole megabits. For
                // example, 1,000,000,000 gives 1000.
                builder.AppendLine(String.Format("\t{0} MBps",
                                                 networkInterface.Speed/1000000));
                builder.AppendLine(String.Format("\t{0}",
                                                 networkInterface.OperationalStatus.ToString()));

                // A blank line separates one interface from the next.
                builder.AppendLine();
            }

            return builder.ToString();
        }


        /// <summary>
        /// Gets the running tasks. A task represents a running process on the machine.
        /// </summary>
        public string GetTaskList()
        {
            // Like the methods below, this runs through the shell and returns an empty string if
            // the command fails to start.
            return GetSytemCommandOutput("tasklist");
        }

        /// <summary>
        /// Gets the network connections.
        /// </summary>
        public string GetNetstat()
        {
            return GetSytemCommandOutput("netstat /ano");
        }

        /// <summary>
        /// Gets the ip configuration.
        /// </summary>
        public string GetIpConfig()
        {
            return GetSytemCommandOutput("ipconfig /all");
        }


        /// <summary>
        /// Gets the network route.
        /// </summary>
        public string GetRouteInfo()
        {
            return GetSytemCommandOutput("route print");
        }

        /// <summary>
        /// Gets the system command output for a specific process.
        /// </summary>
        /// <param name="processCommand">The process command.</param>
        /// <returns>System command output; Or empty string in case of error.</returns>
        private string GetSytemCommandOutput(string processCommand)
        {
            try
            {
                // "cmd /c" runs the command and then exits. UseShellExecute must be false for the
                // output to be redirected.
                var process = new Process
                                  {
                                      StartInfo =
                                          new ProcessStartInfo
                                              {
                                                  FileName = "cmd.exe",
                                                  CreateNoWindow = true,
                                                  Arguments = "/c " + processCommand,
                                                  RedirectStandardError = true,
                                                  RedirectStandardOutput = true,
                                                  UseShellExecute = false
                                              }
                                  };

                process.Start();
                // All of standard output is read before waiting for exit. This stops the child
                // from blocking on a full output pipe while this method waits for it.
                var result = process.StandardOutput.ReadToEnd();

                process.WaitForExit();

                return result;
            }
            catch (Exception)
            {
            }

            // An empty string means the command could not be run or read.
            return String.Empty;
        }

        #endregion
    }
}
