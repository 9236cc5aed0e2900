/*
 * Installs a set of assemblies into the global assembly cache and registers their folder in the
 * registry, and can undo both steps. The install button checks and copies the native libraries,
 * adds each assembly through FusionInstall and confirms it with a follow-up query, then writes the
 * registry key. The uninstall button does the reverse, registry first. Paths resolve against the
 * process's current directory. On load, the window closes if a devenv process is running.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Awesomium.Windows;
using Microsoft.Win32;

namespace Setup
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Install order matters: the first entry's folder is the one written to the registry, and
        /// install stops at the first assembly that fails.
        /// </summary>
        string[] assemblies = new string[] { "Awesomium.Core", "Awesomium.Windows.Controls", "Awesomium.Windows.Controls.Design", "Awesomium.Windows.Forms", "Awesomium.Windows.Forms.Design" };
        /// <summary>
        /// Native files that must be in the working directory before any assembly is installed;
        /// missing ones are copied from the build output.
        /// </summary>
        string[] libraries = new string[] { "awesomium.dll",
        "avutil-51.dll",
        "avformat-53.dll",
        "avcodec-53.dll",
        "icudt.dll",
        "libEGL.dll",
        "libGLESv2.dll",
        "inspector.pak",
        "xinput9_1_0.dll"
        };

        public MainWindow()
        {
            this.InitializeComponent();
        }

        bool InstallAssembly(string assemblyName)
        {
            // The build folder where the most up-to-date assemblies can be found
            var buildFolder = Path.GetFullPath(@"..\..\..\build\bin\");
            // Setup folder
            var setupFolder = Path.GetFullPath(@".\");

            // Copy all libraries to the setup folder
            foreach (var library in libraries)
            {
                var fixedPath = Path.GetFullPath(library);
                if (!File.Exists(fixedPath))
                {
                    // Try to copy it from build
                    if (File.Exists(Path.GetFullPath(buildFolder + library)))
                    {
                        // Copy errors are swallowed here; the existence check below reports the
                        // file as missing instead.
                        try
                        {
                            File.Copy(buildFolder + library, setupFolder + library);
                        }
                        catch
                        {
                        }
                    }
                }

                // Runs again for every assembly, but after the first successful pass every file
                // exists and nothing is copied.
                if (!File.Exists(fixedPath))
                {
                    MessageBox.Show(string.Format("A necessary dependency ({0}) could not be found in any of the expected locations!", library), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            // Names ending in "Design" come from a Design subfolder, e.g.
            // "Awesomium.Windows.Forms.Design" resolves to
            // Design\Awesomium.Windows.Forms.Design.dll, while "Awesomium.Core" resolves to
            // Awesomium.Core.dll.
            string assemblyPath = Path.GetFullPath(assemblyName.EndsWith("Design") ? string.Format("{0}{1}{2}.dll", "Design", Path.DirectorySeparatorChar, assemblyName) : assemblyName + ".dll");
            if (!File.Exists(assemblyPath))
            {
                MessageBox.Show(string.Format("The {0} assembly could not be found!", assemblyName), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // Only a zero result counts as success, and it must also be confirmed by the query
            // below. A nonzero result, a missing path or an exception all reach the failure
            // message.
            int result = FusionInstall.AddAssemblyToCache(assemblyPath);
            if (result == 0)
            {
                // All is well..
                try
                {
                    // Alternative check by querying for the assembly info
                    string path = FusionInstall.QueryAssemblyInfo(assemblyName);
                    if (File.Exists(path))
                        return true;
                }
                catch
                {
                }
            }

            MessageBox.Show(string.Format("Failed to add {0} to the system's GAC!", assemblyName), Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return false;
        }

        bool UninstallAssembly(string assemblyName)
        {
            try
            {
                // An exception is taken to mean the assembly is already gone, so the catch reports
                // success.
                string path = FusionInstall.QueryAssemblyInfo(assemblyName);
                if (File.Exists(path))
                {
                    int result = FusionInstall.RemoveAssemblyFromCache(assemblyName);
                    return result == 0;
                }

                // Assembly not found in GAC..
                return false;
            }
            catch
            {
                // No longer in GAC
                return true;
            }
        }

        bool CreateRegistryEntry()
        {
            // Only the first assembly is checked; its directory stands for all of them.
            var firstAssemblyPath = Path.GetFullPath(assemblies[0] + ".dll");
            if (!File.Exists(firstAssemblyPath))
                return false;
            try
            {
                var baseKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx\Awesomium.NET");

                // Trimming and re-adding gives exactly one trailing separator, e.g. "C:\Setup" and
                // "C:\Setup\" both become "C:\Setup\".
                baseKey.SetValue(string.Empty, Path.GetDirectoryName(firstAssemblyPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, RegistryValueKind.String);

                var toolboxKey = baseKey.CreateSubKey("Toolbox");
                toolboxKey.SetValue("TabName", "Awesomium.NET", RegistryValueKind.String);

                return true;
            }
            catch
            {
                // Any failure, such as lacking rights to write under HKEY_LOCAL_MACHINE, returns
                // false rather than throwing.
                return false;
            }
        }

        bool RemoveRegistryEntry()
        {
            try
            {
                // The child key goes first because DeleteSubKey throws on a key that still has
                // subkeys. Passing false means a key that is already absent is not an error.
                Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx\Awesomium.NET\Toolbox", false);
                Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx\Awesomium.NET", false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void installButton_Click(object sender, RoutedEventArgs e)
        {
            // Disabled so a second click cannot start an overlapping install before the window
            // closes.
            installButton.IsEnabled = false;
            bool hasFailed = false;

            for (int i = 0; i < assemblies.Length; ++i)
            {
                if (!InstallAssembly(assemblies[i]))
                {
                    hasFailed = true;
                    break;
                }
            }

            // Install registry entry
            if (!CreateRegistryEntry())
                hasFailed = true;

            if (hasFailed)
                MessageBox.Show("Installation Failed!\nTry to execute Install again, after closing all applications.\nSetup will now exit.", Title, MessageBoxButton.OK, MessageBoxImage.Hand);
            else
                MessageBox.Show("Installation Succeeded! Setup will now exit.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
            Close();
        }

        private void uninstallButton_Click(object sender, RoutedEventArgs e)
        {
            uninstallButton.IsEnabled = false;
            bool hasFailed = false;

            if (!RemoveRegistryEntry())
                hasFailed = true;

            // Unlike install, this loop does not stop on failure; every assembly gets a removal
            // attempt.
            for (int i = 0; i < assemblies.Length; ++i)
            {
                if (!UninstallAssembly(assemblies[i]))
                    hasFailed = true;
            }

            if (hasFailed)
                MessageBox.Show("Failed to remove some assemblies from GAC.\nTry to execute Uninstall again, after closing all applications.\nSetup will now exit.", Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            else
                MessageBox.Show("Unistall Succeeded! Setup will now exit.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var proc in System.Diagnostics.Process.GetProcesses())
            {
                // The comparison ignores case. Close is followed by break so the message appears
                // only once, even with several instances open.
                if (proc.ProcessName.ToLower().Equals("devenv"))
                {
                    MessageBox.Show("Visual Studio appears to be open.\nPlease close all Visual Studio instances currently open and run Setup again.\nSetup will now exit.", Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    Close();
                    break;
                }
            }
        }
    }
}
