/*
 * Checks an update server for a newer release, downloads its zipped installer, unpacks the first
 * entry and launches it with /S. The static _stateMessage is shared by all instances. StartUpgrade
 * sets it, the WebClient handlers update it from other threads and GetUpgradeState reports it.
 * While it is non-empty, GetVersionInfo makes no server request. FinishUpgrade needs the _filePath
 * that StartUpgrade stores, and the download must have finished first. ExecuteCleanup then removes
 * the Installers folder.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using EltaTor;
using EltaTor.Config;
using CyraLiaPlugin.Config;
using EltaTor.Log;
using GarmeNia.ServiceLocator;
using GarmeNia;
using System.Diagnostics;

namespace CyraLiaPlugin
{
    [Export(typeof(IUpgradeService))]
    public class UpgradeService : IUpgradeService
    {
        /// <summary>
        /// Empty means no upgrade is under way; any other value makes GetVersionInfo return null.
        /// </summary>
        private static string _stateMessage = string.Empty;
        /// <summary>
        /// Path of the downloaded archive. Being static, it is seen by whichever instance later
        /// calls FinishUpgrade.
        /// </summary>
        private static string _filePath = string.Empty;
        private static readonly ILog _logger = LogManager.GetLogger("CyraLia.UpgradeLogger");
        

        public bool GetNewUpgradeNotification(out VersionInfo versionInfo)
        {
            // get config
            var configStore = ServiceLocator.GetService<IUpgradeNotificationConfigStore>();
            var config = configStore.Settings;

            // check for existing upgrade version
            versionInfo = GetVersionInfo();
            // Null comes back when the server can't be reached, the reply doesn't parse, or an
            // upgrade state message is already set.
            if (versionInfo == null)
            {
                return false;
            }

            // check notified versions list
            if (config.NotifiedVersions.Contains(versionInfo.UpgradeVersion))
            {
                return false;
            }

            var currentVersion = GetCurrentOpsVersion();
            // check if version is greater
            if (currentVersion < versionInfo.UpgradeVersion)
            {
                // add to notified versions list
                config.NotifiedVersions.Add(versionInfo.UpgradeVersion);

                // save config
                configStore.Settings = config;
                return true;
            }

            // An equal or older server version returns false and is not added to the notified
            // list.
            return false;
        }

        public void StartUpgrade(VersionInfo versionInfo)
        {
            _logger.LogWithCode(LogCodes.InfoStartinUpgrade, versionInfo.Version);
            _stateMessage = "Starting download...";

            var locationHelper = ServiceLocator.GetService<ILocationHelper>();
            // This is the same folder that ExecuteCleanup deletes.
            var downloadPath = Path.Combine(locationHelper.GetInstallDirecoryLocation(), "Installers");
            var parts = versionInfo.InstallUrl.Split('/');
            // The file name is the last '/'-separated URL segment, e.g. .../files/setup.zip gives
            // setup.zip.
            var fileName = parts.Last();
            if (!Directory.Exists(downloadPath))
            {
                Directory.CreateDirectory(downloadPath);
            }

            _filePath = Path.Combine(downloadPath, fileName);

            try
            {
                // The download is asynchronous, so this method returns at once and progress
                // arrives only through the two handlers. Only errors raised while starting it,
                // such as a malformed URL, reach the catch below.
                var client = new WebClient();
                client.DownloadProgressChanged += client_DownloadProgressChanged;
                client.DownloadFileCompleted += client_DownloadFileCompleted;
                client.DownloadFileAsync(new Uri(versionInfo.InstallUrl), _filePath);
            }
            catch (Exception e)
            {
                _logger.LogWithCode(LogCodes.ErrorDownloadingInstaller, e.Message);
                // Clearing the state lets GetVersionInfo query the server again.
                _stateMessage = string.Empty;
            }
        }

        public string GetUpgradeState()
        {
            return _stateMessage;
        }

        public void ResetUpgrade()
        {
            // Clearing the message re-enables version checks, while _filePath keeps its value.
            _stateMessage = string.Empty;
        }

        public void FinishUpgrade()
        {
            _stateMessage = string.Empty;
            // UnzipExecutable returns null on any failure, and then nothing is launched.
            var executablePath = UnzipExecutable(_filePath);
            if (!string.IsNullOrEmpty(executablePath))
            {
                ExecuteInstaller(executablePath);
            }
        }

        public void ExecuteCleanup()
        {
            try
            {
                _logger.LogWithCode(LogCodes.DebugCleenupAfterUpgrade);
                var locationHelper = ServiceLocator.GetService<ILocationHelper>();

                var folderPath = Path.Combine(locationHelper.GetInstallDirecoryLocation(), "Installers");
                // Directory.Delete below needs an empty folder, so the files go first. A
                // subfolder, a locked file or a missing Installers folder ends in the logged
                // catch.
                foreach (var file in Directory.GetFiles(folderPath))
                {
                    File.Delete(file);
                }

                Directory.Delete(folderPath);
            }
            catch (Exception e)
            {
                _logger.LogWithCode(LogCodes.ErrorCleanUp, e.Message);
            }
        }

        public VersionInfo GetVersionInfo()
        {
            // Any state from 'Starting download...' to 'Download completed.' counts as an upgrade
            // in progress.
            if (!string.IsNullOrEmpty(_stateMessage))
            {
                return null;
            }
            try
            {
                var wc = new WebClient();
                // The UpgradeServerUrl app setting overrides the built-in address.
                var result = wc.DownloadString(System.Configuration.ConfigurationManager.AppSettings["UpgradeServerUrl"] ?? "http://updates.example/index.php?owpn=622&type=version");
                var serializer = new XmlSerializer(typeof(VersionInfo));
                // With DTD processing prohibited and no resolver, the reply cannot pull in
                // external entities or documents.
                var reader = XmlReader.Create(new StringReader(result), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                var versionInfo = (VersionInfo)serializer.Deserialize(reader);
                return versionInfo;
            }
            catch (Exception e)
            {
                _logger.LogWithCode(LogCodes.DebugCouldntRetrieveVersionInfo, e.Message);
            }

            return null;
        }

        public Version GetCurrentOpsVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        private string UnzipExecutable(string zipFilePath)
        {
            try
            {
                _logger.LogWithCode(LogCodes.DebugUnpack);
                using (var fsIn = File.OpenRead(zipFilePath))
                {
                    using (var zipStream = new ZipInputStream(fsIn))
                    {
                        // Only the first archive entry is extracted, under its own name, into the
                        // zip's folder. An empty archive returns null.
                        var entry = zipStream.GetNextEntry();
                        if (entry != null)
                        {
                            var entryName = entry.Name;

                            var buffer = new byte[4096];

                            // Unzip file in buffered chunks. This is just as fast as unpacking
                            // to a buffer the full size of the file, but does not waste memory.
                            // The "using" will close the stream even if an exception occurs.
                            var executablePath = Path.Combine(Path.GetDirectoryName(zipFilePath), entryName);
                            // File.Create overwrites an earlier extract of the same name.
                            using (var streamWriter = File.Create(executablePath))
                            {
                                StreamUtils.Copy(zipStream, streamWriter, buffer);
                            }

                            return executablePath;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogWithCode(LogCodes.ErrorUnzipping, e.Message);
            }

            return null;
        }


        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _logger.LogWithCode(LogCodes.DebugInstallerDownloaded);
            // Locking on the shared logger pairs this write with the check in the progress
            // handler.
            lock (_logger) _stateMessage = string.Format("Download completed.");
        }

        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Example: 512000 of 2048000 bytes gives 25, shown as 'Downloading installer
            // (25%)...'. The fraction is truncated, not rounded.
            var bytesInCurrent = double.Parse(e.BytesReceived.ToString());
            var totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            var percentage = bytesInCurrent / totalBytes * 100;
            // Progress events run on pool threads and can come after the completion event; they must not hide it.
            lock (_logger) if (_stateMessage != "Download completed.") _stateMessage = string.Format("Downloading installer ({0}%)...", int.Parse(Math.Truncate(percentage).ToString()));
        }

        private void ExecuteInstaller(string pathToExecutable)
        {
            _logger.LogWithCode(LogCodes.InfoExecutingUpgrade);
            // The installer is a Windows program: elsewhere the downloaded upgrade is left in Installers.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                _logger.LogWithCode(LogCodes.ErrorExecutingUpgrade, "the installer runs on Windows only, it is left at " + pathToExecutable);
                return;
            }

            try
            {
                var startInfo = new ProcessStartInfo();
                // The installer is started and not waited on, so this method returns while it
                // runs.
                startInfo.Arguments = " /S";
                startInfo.FileName = pathToExecutable;

                var process = new Process
                {
                    StartInfo = startInfo
                };
                process.Start();
            }
            catch (Exception ex)
            {
                _logger.LogWithCode(LogCodes.ErrorExecutingUpgrade, ex.Message);
            }
        }

    }
}
