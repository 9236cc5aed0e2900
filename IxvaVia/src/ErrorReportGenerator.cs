/*
 * Builds a password-protected zip of diagnostic data for a caller-chosen id on a background task,
 * and reports its progress through a shared static table. GenerateReportPackage first initialises
 * the location service and a cleanup timer, then copies settings, database, packet and system logs
 * into a staging folder "error_report_{id}", writes an info.txt, and compresses the staging folder
 * into the file named by ErrorReportHelper. Every stage updates the id's ErrorReportInfo under
 * _objectLock with a message and resets CurrentFile, while CopyAll and CompressFolder advance it.
 * GetCurrentGenerationState turns that entry into a status string. The timer later prunes stale
 * status entries, upload results and old files.
 */
namespace IxvaVia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Timers;

    using ICSharpCode.SharpZipLib.Core;
    using ICSharpCode.SharpZipLib.Zip;

    using VeltaBex.Config.User;
    using VeltaBex.Util;

    using GarmeNia;
    using GarmeNia.ServiceLocator;

    using Timer = System.Timers.Timer;

    public class ErrorReportGenerator
    {
        /// <summary>
        /// Progress per report id; it is read and written only while holding _objectLock, from
        /// request threads, generation tasks and the timer.
        /// </summary>
        private static Dictionary<string, ErrorReportInfo> _generationStates = new Dictionary<string, ErrorReportInfo>();
        private static object _objectLock = new object();

        /// <summary>
        /// 360000 * 60 = 21,600,000 milliseconds, so the cleanup timer fires every six hours.
        /// </summary>
        private const int timeout = 360000 * 60;

        static Timer _generationTimer;
        /// <summary>
        /// 0 until the first Init call sets it to 1; read and written only through
        /// Interlocked.Exchange.
        /// </summary>
        static int _initialized;

        static ILocationHelper service;
        /// <summary>
        /// Runs its body once per process: the atomic exchange returns 0 only to the first caller,
        /// and later callers return at once.
        /// </summary>
        private static void Init()
        {
            if (Interlocked.Exchange(ref _initialized, 1) != 0)
            {
                return;
            }

            // Must be set before ErrorReportPath is read, since that property goes through this
            // service.
            service = ServiceLocator.GetService<ILocationHelper>();

            // System.Timers.Timer repeats by default and raises Elapsed on a thread-pool thread,
            // hence the lock in the handler.
            _generationTimer = new Timer(timeout);
            _generationTimer.Elapsed += GenerationTimerOnElapsed;
            _generationTimer.Start();
        }

        /// <summary>
        /// Holds _objectLock for the whole pass, so status updates from running generations wait
        /// until cleanup finishes.
        /// </summary>
        private static void GenerationTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            lock (_objectLock)
            {
                try
                {
                    // Also expires upload results older than one hour, on this same six-hour
                    // schedule.
                    ErrorReportSender.DeleteOldErrorReports();

                    // ToList takes a snapshot so entries can be removed from the dictionary while
                    // looping.
                    foreach (var generationState in _generationStates.ToList())
                    {

                        var creationDate = generationState.Value.GenerationDate;
                        // An entry older than 30 minutes is dropped, after which
                        // GetCurrentGenerationState returns null for its id; because the timer
                        // fires every six hours, an entry can survive up to about six and a half
                        // hours.
                        if (creationDate.AddMinutes(30) < DateTime.Now)
                        {
                            _generationStates.Remove(generationState.Key);
                        }
                    }

                    if (!Directory.Exists(ErrorReportPath))
                    {
                        return;
                    }

                    var di = new DirectoryInfo(ErrorReportPath);
                    // GetFiles is not recursive, so only files directly in the ErrorReport folder,
                    // such as finished archives, are considered; staging subfolders are left
                    // alone.
                    foreach (var file in di.GetFiles())
                    {
                        try
                        {
                            // Files created more than six hours ago are removed; a file that
                            // cannot be deleted is skipped so the rest are still processed.
                            if (file.CreationTime.AddHours(6) < DateTime.Now)
                            {

                                File.Delete(file.FullName);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// Install directory plus "ErrorReport"; it requires Init to have set service.
        /// </summary>
        private static string ErrorReportPath
        {
            get
            {
                return Path.Combine(service.GetInstallDirecoryLocation(), "ErrorReport");
            }
        }
        /// <summary>
        /// Calling again with the same id restarts from scratch: the status entry is replaced and
        /// the staging folder is deleted and recreated.
        /// </summary>
        public static void GenerateReportPackage(string id, string userInfo)
        {
            // Init runs on the caller's thread before the task starts, so service and the timer
            // exist before the task needs them.
            Init();
            Task.Factory.StartNew(() =>
            {
                lock (_objectLock)
                {
                    // Each stage message below is paired with CurrentFile = -1, so percentages are
                    // hidden until the stage's first file is counted.
                    if (!_generationStates.ContainsKey(id))
                    {
                        _generationStates.Add(id, new ErrorReportInfo() { GenerationDate = DateTime.Now, GenerationState = "Generation started.", CurrentFile = -1 });
                    }
                    else
                    {
                        _generationStates[id] = new ErrorReportInfo() { GenerationDate = DateTime.Now, GenerationState = "Generation started.", CurrentFile = -1 };
                    }
                }

                // May resolve to null; the user details section of info.txt is then left out.
                var userDetailsStore = ServiceLocator.GetService<VeltaBex.Config.User.IUserDetailsConfigStore>();

                var errorReportPath = Path.Combine(ErrorReportPath, string.Format("error_report_{0}", id));

                // Rejects ids that would put the staging folder anywhere but directly under
                // ErrorReport; for example id "a\b" gives a parent of "error_report_a" and stops
                // generation with a failure message.
                if (!IsDirectChild(errorReportPath, ErrorReportPath))
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at starting generation: invalid report id.";
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }

                // Leftovers from an earlier run with this id are cleared so the archive contains
                // only this run's files.
                if (Directory.Exists(errorReportPath))
                {
                    Directory.Delete(errorReportPath, true);
                }

                Directory.CreateDirectory(errorReportPath);

                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Collecting configuration information...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    var settingsPath = Path.Combine(service.GetInstallDirecoryLocation(), "Settings");
                    lock (_objectLock)
                    {
                        // MaxFiles is the recursive file count of the source, and CopyAll advances
                        // CurrentFile once per copied file, giving the stage percentage; if the
                        // Settings folder is missing, GetFiles throws and the stage fails.
                        _generationStates[id].MaxFiles = Directory.GetFiles(settingsPath, "*.*", SearchOption.AllDirectories).Length;
                    }

                    CopyAll(new DirectoryInfo(settingsPath), new DirectoryInfo(Path.Combine(errorReportPath, "Settings")), id);
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at collecting configuration information: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }

                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Collecting log information...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    var logPath = Path.Combine(service.GetInstallDirecoryLocation(), "Database");
                    lock (_objectLock)
                    {
                        _generationStates[id].MaxFiles = Directory.GetFiles(logPath, "*.*", SearchOption.AllDirectories).Length;
                    }

                    // The Database folder is stored in the archive as "MongoDb"; "mongod.lock" is
                    // skipped only in its top level, since CopyAll's recursive call passes no
                    // exclusion list.
                    CopyAll(new DirectoryInfo(logPath), new DirectoryInfo(Path.Combine(errorReportPath, "MongoDb")), id, new List<string>() { "mongod.lock" });
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at collecting log information: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }


                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Collecting network capture information...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    var logPath = Path.Combine(service.GetInstallDirecoryLocation(), "Logs", "Packet");
                    lock (_objectLock)
                    {
                        // Unlike the other stages, a missing packet folder is tolerated: MaxFiles
                        // becomes 0 and CopyAll returns early for a missing source.
                        _generationStates[id].MaxFiles = Directory.Exists(logPath) ? Directory.GetFiles(logPath, "*.*", SearchOption.AllDirectories).Length : 0;
                    }

                    CopyAll(new DirectoryInfo(logPath), new DirectoryInfo(Path.Combine(errorReportPath, "Logs", "Packet")), id);
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at collecting network capture information: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }

                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Collecting system log information...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    var logPath = Path.Combine(service.GetInstallDirecoryLocation(), "Logs", "System");
                    lock (_objectLock)
                    {
                        // A missing System log folder makes GetFiles throw, which ends generation
                        // with a failure message.
                        _generationStates[id].MaxFiles = Directory.GetFiles(logPath, "*.*", SearchOption.AllDirectories).Length;
                    }

                    CopyAll(new DirectoryInfo(logPath), new DirectoryInfo(Path.Combine(errorReportPath, "Logs", "System")), id);
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at collecting system log information: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }

                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Collecting Operating System and Computer information...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    // info.txt is written at the staging root, so it ends up at the root of the
                    // archive.
                    using (var outputWriter = new StreamWriter(Path.Combine(errorReportPath, "info.txt")))
                    {
                        // The version written is the file version of the assembly that contains
                        // this code.
                        outputWriter.WriteLine("Ozeki Phone System XE version: " +
                                               FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
                        outputWriter.WriteLine("Operating System Details:");
                        outputWriter.WriteLine("* Name: {0}", OSVersionInfo.Name);
                        outputWriter.WriteLine("* Edition: {0}", OSVersionInfo.Edition);
                        if (OSVersionInfo.ServicePack != string.Empty)
                        {
                            outputWriter.WriteLine("* Service Pack: {0}", OSVersionInfo.ServicePack);
                        }
                        else
                        {
                            outputWriter.WriteLine("* Service Pack: None");
                        }
                        outputWriter.WriteLine("* Version: {0}", OSVersionInfo.VersionString);
                        outputWriter.WriteLine("* ProcessorBits: {0}", OSVersionInfo.ProcessorBits);
                        outputWriter.WriteLine("* OSBits: {0}", OSVersionInfo.OSBits);
                        outputWriter.WriteLine("* ProgramBits: {0}", OSVersionInfo.ProgramBits);
                        outputWriter.WriteLine();
                        outputWriter.WriteLine(".NET info: ");
                        outputWriter.WriteLine("* Version: " + Environment.Version);
                        outputWriter.WriteLine();

                        CultureInfo culture = CultureInfo.InstalledUICulture;
                        outputWriter.WriteLine("Default Language Info:");
                        outputWriter.WriteLine("* Name: {0}", culture.Name);
                        outputWriter.WriteLine("* Display Name: {0}", culture.DisplayName);
                        outputWriter.WriteLine("* English Name: {0}", culture.EnglishName);
                        outputWriter.WriteLine("* 2-letter ISO Name: {0}", culture.TwoLetterISOLanguageName);
                        outputWriter.WriteLine("* 3-letter ISO Name: {0}", culture.ThreeLetterISOLanguageName);
                        outputWriter.WriteLine("* 3-letter Win32 API Name: {0}", culture.ThreeLetterWindowsLanguageName);
                        outputWriter.WriteLine();

                        // For each interface, IPv4 addresses are listed with their mask and all
                        // other address families with the address only.
                        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

                        outputWriter.WriteLine("Network info:");
                        foreach (NetworkInterface item in interfaces)
                        {
                            IPInterfaceProperties properties = item.GetIPProperties();

                            outputWriter.WriteLine("* {0}", item.Description);
                            foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                            {
                                if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    outputWriter.WriteLine("*   {0} / {1}", ip.Address, ip.IPv4Mask);
                                }
                                else
                                {
                                    outputWriter.WriteLine("*   {0}", ip.Address);
                                }
                            }
                            // Speed is in bits per second and divided as integers, so
                            // 1,000,000,000 prints 1000.
                            outputWriter.WriteLine("*   {0} MBps", item.Speed / 1000000);
                            outputWriter.WriteLine("*   {0}", item.OperationalStatus.ToString());
                        }

                        outputWriter.WriteLine();
                        
                        // The free text typed by the user is included only when it is non-empty.
                        if (!string.IsNullOrEmpty(userInfo))
                        {
                            outputWriter.WriteLine("User Description:");
                            outputWriter.WriteLine("{0}", userInfo);
                        }
                        outputWriter.WriteLine();

                        if (userDetailsStore != null)
                        {
                            outputWriter.WriteLine("User Information:");
                            outputWriter.WriteLine("*   Company: {0}", userDetailsStore.Settings.Company ?? "");
                            outputWriter.WriteLine("*   Company Email: {0}", userDetailsStore.Settings.CompanyEmail ?? "");
                            outputWriter.WriteLine("*   Config Version: {0}", userDetailsStore.Settings.ConfigVersion ?? "");
                            outputWriter.WriteLine("*   Country: {0}", userDetailsStore.Settings.Company ?? "");
                            outputWriter.WriteLine("*   First Name: {0}", userDetailsStore.Settings.FirstName ?? "");
                            outputWriter.WriteLine("*   Last Name: {0}", userDetailsStore.Settings.LastName ?? "");
                            outputWriter.WriteLine("*   Phone Number: {0}", userDetailsStore.Settings.PhoneNum ?? "");
                        }


                        // Each command runs through cmd.exe; a command that cannot be started
                        // contributes an empty line.
                        outputWriter.WriteLine("\nTask List:");
                        outputWriter.WriteLine(GetSystemCommandOutput("tasklist"));

                        outputWriter.WriteLine("\nNetstat:");
                        outputWriter.WriteLine(GetSystemCommandOutput("netstat /ano"));

                        outputWriter.WriteLine("\nIP Config:");
                        outputWriter.WriteLine(GetSystemCommandOutput("ipconfig /all"));

                        outputWriter.WriteLine("\nRoute Config:");
                        outputWriter.WriteLine(GetSystemCommandOutput("route print"));

                        outputWriter.WriteLine("Report sending:");
                        outputWriter.WriteLine("* Offline");

                    }
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at collecting Operating System and Computer information: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                    return;
                }

                lock (_objectLock)
                {
                    _generationStates[id].GenerationState = "Creating Error Report file...";
                    _generationStates[id].CurrentFile = -1;
                }

                try
                {
                    // Throws ArgumentException for an id that would leave the ErrorReport folder;
                    // the catch below turns that into a failure message.
                    var filePath = ErrorReportHelper.GetFilePathById(id);

                    var compressedFile = File.Create(filePath);
                    var zipStream = new ZipOutputStream(compressedFile);
                    // SharpZipLib levels run from 0 (store) to 9 (best); 3 trades size for speed.
                    zipStream.SetLevel(3);

                    zipStream.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    // Characters to cut from each file path so entry names are relative to the
                    // staging folder; for example "...\error_report_7\Settings\a.xml" becomes
                    // "Settings\a.xml".
                    var folderOffset = errorReportPath.Length + (filePath.EndsWith("\\") ? 0 : 1);

                    lock (_objectLock)
                    {
                        // Progress in this stage counts the staged files, including info.txt.
                        _generationStates[id].MaxFiles = Directory.GetFiles(errorReportPath, "*.*", SearchOption.AllDirectories).Length;
                    }

                    CompressFolder(errorReportPath, zipStream, folderOffset, id);

                    // With the stream owner flag set, closing the zip stream also closes the
                    // underlying file, completing the archive.
                    zipStream.IsStreamOwner = true;
                    zipStream.Close();

                    // The staging folder is removed only after the archive is closed; on failure
                    // it stays until a later run with the same id deletes it.
                    if (Directory.Exists(errorReportPath))
                    {
                        Directory.Delete(errorReportPath, true);
                    }

                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Success";
                        _generationStates[id].CurrentFile = -1;
                    }
                }
                catch (Exception e)
                {
                    lock (_objectLock)
                    {
                        _generationStates[id].GenerationState = "Failure at creating Error Report file: " + e.Message;
                        _generationStates[id].CurrentFile = -1;
                    }
                }

            });
        }

        /// <summary>
        /// Returns null for an unknown or already pruned id.
        /// </summary>
        public static string GetCurrentGenerationState(string id)
        {
            lock (_objectLock)
            {
                if (_generationStates.ContainsKey(id))
                {
                    // The percentage is truncated, not rounded; for example with 5 of 12 files
                    // done it gives 41.67, shown as "... (41%)".
                    var generationState =
                        _generationStates[id].CurrentFile <= 0
                            ? _generationStates[id].GenerationState
                            : string.Format("{0} ({1}%)",
                                            _generationStates[id].GenerationState,
                                            (int)_generationStates[id].Percentage);
                    return generationState;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares the resolved parent of path with folder, ignoring trailing separators and
        /// letter case; for example "C:\R\x" is a direct child of "C:\R\", while "C:\R\..\x" is
        /// not.
        /// </summary>
        private static bool IsDirectChild(string path, string folder)
        {
            var parent = Path.GetDirectoryName(Path.GetFullPath(path));
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(parent, fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Depth first: the files of path are written before recursing into each subfolder, all
        /// into the same open stream and with the same offset.
        /// </summary>
        private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset, string id)
        {
            var files = Directory.GetFiles(path);

            foreach (var filename in files)
            {
                lock (_objectLock)
                {
                    if (_generationStates.ContainsKey(id))
                    {
                        // Counting happens before the entry is written, so a file that fails still
                        // advances progress before the exception ends generation.
                        _generationStates[id].CurrentFile += 1;
                    }
                }

                var fi = new FileInfo(filename);
                var entryName = filename.Substring(folderOffset);
                var buffer = new byte[4096];

                // CleanName turns the relative Windows path into a zip entry name using forward
                // slashes.
                entryName = ZipEntry.CleanName(entryName);
                var entry = new ZipEntry(entryName);
                entry.DateTime = fi.LastWriteTime;
                // Setting an AES key size together with the stream password makes SharpZipLib
                // encrypt this entry with AES-256.
                entry.AESKeySize = 256;
                // The size is declared up front from the file on disk before the content is
                // streamed.
                entry.Size = fi.Length;

                zipStream.PutNextEntry(entry);

                using (var fs = File.OpenRead(filename))
                {
                    StreamUtils.Copy(fs, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
            {
                var directories = Directory.GetDirectories(path);
                foreach (string directory in directories)
                {
                    CompressFolder(directory, zipStream, folderOffset, id);
                }
            }
        }

        /// <summary>
        /// Copies source into target recursively, overwriting existing files and advancing the id's
        /// CurrentFile once for each file that is not excluded.
        /// </summary>
        private static void CopyAll(DirectoryInfo source, DirectoryInfo target, string id, List<string> excludedFiles = null)
        {
            // Copying a folder onto itself is skipped; the comparison ignores letter case.
            if (source.FullName.ToLower() == target.FullName.ToLower())
            {
                return;
            }

            // A missing source copies nothing and is not an error, which the packet-log stage
            // relies on.
            if (!Directory.Exists(source.FullName))
            {
                return;
            }

            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            foreach (FileInfo fi in source.GetFiles())
            {
                if (excludedFiles != null && excludedFiles.Contains(fi.Name))
                {
                    continue;
                }

                // The counter moves even when the copy below fails, so progress reflects files
                // attempted rather than files copied.
                lock (_objectLock)
                {
                    if (_generationStates.ContainsKey(id))
                    {
                        _generationStates[id].CurrentFile += 1;
                    }
                }
                // A file that cannot be copied is skipped silently and the rest of the folder
                // still gets copied.
                try
                {
                    fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
                }
                catch (Exception)
                {

                }
            }

            foreach (DirectoryInfo subDir in source.GetDirectories())
            {
                // CreateSubdirectory creates the target subfolder if needed, so empty source
                // folders are kept in the copy.
                var nextTargetSubDir = target.CreateSubdirectory(subDir.Name);
                CopyAll(subDir, nextTargetSubDir, id);
            }
        }

        /// <summary>
        /// Runs the command through "cmd.exe /c" with no window and returns its standard output, or
        /// an empty string if anything throws.
        /// </summary>
        private static string GetSystemCommandOutput(String processCommand)
        {
            try
            {
                var iProcess = new Process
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
                iProcess.Start();
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full output pipe while this thread waits for it to exit.
                var sOutput = iProcess.StandardOutput.ReadToEnd();
                iProcess.WaitForExit();
                return sOutput;
            }
            catch (Exception)
            {

            }
            return String.Empty;
        }
    }
}
