/*
 * Starts the plugin host once per application: it sets up logging, finds plugin DLLs under the
 * Plugins folder, loads them, and composes them with MEF. Controllers then come from the container
 * and services from the service locator. GetAssemblyPaths filters the DLL list through each
 * pluginGUI.config, LoadDlls registers each assembly by full name in the shared assemblies
 * dictionary, and CreateCatalog turns that dictionary into MEF catalogs. The same dictionary
 * answers AppDomain assembly resolution and is read by the embedded-resource provider. Startup
 * failures are logged rather than thrown.
 */
using log4net;
using VeltaBex.GUI;
using GarmeNia;
using GarmeNia.ServiceLocator;
using CyraLia.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Registration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Xml.Serialization;

namespace CyraLia
{
    public static class Bootstrap
    {
        /// <summary>
        /// Keyed by assembly full name; filled by LoadDll during Start and read by AssemblyResolve,
        /// CreateCatalog and the resource provider.
        /// </summary>
        public static Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();


        private static ILog logger;
        /// <summary>
        /// Name fragments matched by substring; matching assemblies are still loaded and catalogued
        /// but are not added as build references.
        /// </summary>
        private static List<string> excludedAssemblies = new List<string>
        {
            "CSScriptLibrary",
            "WCFAPI",
            "CyraLiaPlugin",
            "EltaTor",
            "VeltaBex",
            "MvcDynamicForms",
            "OzSystem",
            "FormToHtml",
            "WebPages",
            "VoIPSDK",
            "Jint",
            "Newtonsoft.Json"
        };

        /// <summary>
        /// 0 until Start runs; set to 1 atomically by the first call.
        /// </summary>
        private static int initialized;

        public static void Start()
        {
            // Only the first caller proceeds. The flag is set before any work, so a Start that
            // fails is not retried by later calls.
            if (Interlocked.Exchange(ref initialized, 1) != 0)
            {
                return;
            }
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Location, "log4net.config")));
            // Assemblies loaded with LoadFile are resolved through the assemblies dictionary when
            // the runtime asks for them by name.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            logger = LogManager.GetLogger("CyraLia.Bootstrap");
            LogMessageSource.RegisterLogCodes();

            try
            {
                logger.LogWithCode(LogCodes.InfoPreInitStart);

                var catalog = CreateCatalog();
                logger.LogWithCode(LogCodes.CreatingCompositionContainer);
                var container = new CompositionContainer(catalog);

                logger.LogWithCode(LogCodes.CreatingPhoneSystemServiceResolver);
                var resolver = new PhoneSystemServiceResolver(container);

                // From here on, controllers are created by the MEF container instead of the
                // default factory.
                ControllerBuilder.Current.SetControllerFactory(new MefControllerFactory(container));
                ServiceLocator.SetServiceResolver(resolver);
            }
            catch (Exception ex)
            {
                // A type-load failure carries one loader exception per type that could not load,
                // so each is logged with its own message.
                if (ex is ReflectionTypeLoadException)
                {
                    var lex = ex as ReflectionTypeLoadException;
                    foreach (var loadException in lex.LoaderExceptions)
                    {
                        logger.LogWithCode(LogCodes.ErrorLoaderExceptionCaught, loadException.Message, loadException);
                    }
                }
                else
                {
                    logger.LogWithCode(LogCodes.ErrorExceptionCaught, ex.Message); 
                }
            }
          }

        private static AggregateCatalog CreateCatalog()
        {
            logger.LogWithCode(LogCodes.InfoPluginPath, PluginPath);
            var builder = new RegistrationBuilder();
            //  Export all Types derived from System.Web.Mvc.Controller for MEF
            builder.ForTypesDerivedFrom<System.Web.Mvc.Controller>().Export().SetCreationPolicy(CreationPolicy.NonShared);

            // Assemblies must be in the dictionary before the catalogs below are built from it.
            List<string> pathsToLoad = GetAssemblyPaths(PluginPath);
            LoadDlls(pathsToLoad);
            var catalogs = new List<AssemblyCatalog>();
            // Assemblies whose full names contain VoIPSDK are loaded but kept out of composition.
            foreach (var assembly in assemblies.Values.Where(item => !item.FullName.Contains("VoIPSDK")))
            {
                var catalog = new AssemblyCatalog(assembly, builder);
                catalogs.Add(catalog);
            }
            // The host assembly is added when it was not among the plugin DLLs. It gets no
            // RegistrationBuilder, so only its attribute-based exports take part.
            if (!assemblies.ContainsKey(Assembly.GetExecutingAssembly().FullName))
            {
                var catalog = new AssemblyCatalog(Assembly.GetExecutingAssembly());
                catalogs.Add(catalog);
            }
            return new AggregateCatalog(catalogs);

        }

        private static List<string> GetAssemblyPaths(string path)
        {
            var result = new List<string>();
            // Starts from every DLL under the Plugins tree; each config below only removes entries
            // from this list.
            var files = new List<string>(Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories));
            var configs = Directory.GetFiles(path, "pluginGUI.config", SearchOption.AllDirectories);
            var serializer = new XmlSerializer(typeof(PluginLoaderConfig));
            foreach (var configPath in configs)
            {
                try
                {
                    var pluginPath = Directory.GetParent(configPath).FullName;
                    using (var stream = File.OpenRead(configPath))
                    {
                        var configXml = (PluginLoaderConfig)serializer.Deserialize(stream);

                        // A config with any allowed directories uses only the allow rules; its
                        // denied directories are read only when the allow list is empty.
                        if (configXml.AllowedDirectories.Count != 0)
                        {
                            foreach (var allowedDirectoryInfo in configXml.AllowedDirectories)
                            {
                                // CURRENT means the folder holding the config; any other name is a
                                // subfolder of it.
                                var currentPath = allowedDirectoryInfo.DirectoryName == "CURRENT"
                                    ? pluginPath 
                                    : Path.Combine(pluginPath, allowedDirectoryInfo.DirectoryName);
                                // Matching is by substring, so files in deeper subfolders also
                                // count as in this directory, yet the check below only allows an
                                // exact path. Example: for a config in Plugins/A allowing A.dll in
                                // CURRENT, Plugins/A/A.dll stays while Plugins/A/B.dll and
                                // Plugins/A/lib/C.dll are removed.
                                var allowedAssemblies = files.Where(item => item.Contains(currentPath));
                                // Removals are collected first because the query above enumerates
                                // files lazily, and changing the list while enumerating it would
                                // throw.
                                var forRemove = new List<string>();
                                // A * entry allows every file under the directory, so nothing is
                                // removed.
                                if (allowedDirectoryInfo.FileInfos.FirstOrDefault(item => item.FileName == "*") == null)
                                {
                                    foreach (var pathToAssembly in allowedAssemblies)
                                    {
                                        var isAllowed = false;
                                        foreach (var allowedFile in allowedDirectoryInfo.FileInfos)
                                        {
                                            if (Path.Combine(currentPath, allowedFile.FileName) == pathToAssembly)
                                            {
                                                isAllowed = true;
                                            }
                                        }
                                        if (!isAllowed)
                                        {
                                            forRemove.Add(pathToAssembly);
                                        }
                                    }
                                }
                                foreach (var pathToRemove in forRemove)
                                {
                                    files.Remove(pathToRemove);
                                }
                            }
                        }
                        else
                        {
                            foreach (var deniedDirectoryInfo in configXml.DeniedDirectories)
                            {
                                var currentPath = deniedDirectoryInfo.DirectoryName == "CURRENT"
                                    ? pluginPath
                                    : Path.Combine(pluginPath, deniedDirectoryInfo.DirectoryName);
                                var deniedAssemblies = files.Where(item => item.Contains(currentPath));
                                List<string> forRemove = new List<string>();
                                // Without *, only the exactly listed files are denied; with *,
                                // every file under the directory is.
                                if (deniedDirectoryInfo.FileInfos.FirstOrDefault(item => item.FileName == "*") == null)
                                {
                                    foreach (var pathToAssembly in deniedAssemblies)
                                    {
                                        var denied = false;
                                        foreach (var deniedFile in deniedDirectoryInfo.FileInfos)
                                        {
                                            if (Path.Combine(currentPath, deniedFile.FileName) == pathToAssembly)
                                            {
                                                denied = true;
                                            }
                                        }
                                        if (denied)
                                        {
                                            forRemove.Add(pathToAssembly);
                                        }
                                    }
                                }
                                else
                                    forRemove.AddRange(deniedAssemblies);
                                foreach (var pathToRemove in forRemove)
                                {
                                    files.Remove(pathToRemove);
                                }
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // A config that cannot be read or parsed drops every DLL whose path contains
                    // its folder, so that plugin is not loaded.
                    logger.LogWithCode(LogCodes.ErrorExceptionCaught, ex.Message);
                    var skippedPath = Directory.GetParent(configPath).FullName;
                    files.RemoveAll(item => item.Contains(skippedPath));
                }
            }
            result.AddRange(files);
            return result;
        }

        private static void LoadDlls(List<string> dllPaths)
        {
            foreach (var path in dllPaths)
            {
                LoadDll(path);
            }
        }

        private static void LoadDll(string dllPath)
        {
            try
            {
                logger.LogWithCode(LogCodes.DebugAssemblyLoading, dllPath);
                // A second DLL with an already registered full name is logged and left out of the
                // dictionary.
                var assembly = Assembly.LoadFile(dllPath);
                if (assemblies.ContainsKey(assembly.FullName))
                {
                 	logger.LogWithCode(LogCodes.WarnAssemblyAlreadyAdded, assembly.FullName, assembly.Location);
                }
                else
                {
                    assemblies.Add(assembly.FullName, assembly);
                    try
                    {
                        if (!IsExcludedAssembly(assembly.FullName))
                        {
                            // Adds the assembly to ASP.NET's compilation references, so
                            // dynamically compiled code such as views can use its types.
                            BuildManager.AddReferencedAssembly(assembly);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogWithCode(LogCodes.ErrorFailedtoAddReferenceAssembly, assembly, ex.Message);
                    }
                }

                logger.LogWithCode(LogCodes.DebugAssemblyLoaded, dllPath);
            }
            catch (Exception ex)
            {
                // A DLL that fails to load is logged and skipped, and loading continues with the
                // next path.
                logger.LogWithCode(LogCodes.ErrorAssemblyLoadingFailed, ex.Message);
            }
        }

        private static string PluginPath
        {
            // Plugin DLLs and their pluginGUI.config files are searched below this folder.
            get { return Path.Combine(Location, "Plugins"); }
        }
        public static string Location
        {
            get 
            {
                // Two levels above the site folder (the install puts it in Plugins/GUI) is the install root.
                var location = Directory.GetParent(HostingEnvironment.MapPath("~/")).Parent.Parent.FullName;
                // When the site path contains "cyralia" the service build output folder under
                // that root is used instead.
                if (HostingEnvironment.MapPath("~/").ToLower().Contains("cyralia"))
                {
                    return Path.Combine(location, "Core", "RenlaLioService", "bin", "Release");
                }
                else
                    return location + "";
            }
        }

        public static bool IsExcludedAssembly(string assemblyName)
        {
            // Substring test: for example, a full name beginning VeltaBex.GUI contains VeltaBex
            // and is excluded.
            return excludedAssemblies.Any(assemblyName.Contains);
        }

        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly;
            // Lookup uses the exact requested full name, so a partial name or a different version
            // string gets null.
            assemblies.TryGetValue(args.Name, out assembly);
            if (assembly == null)
            {
                logger.LogWithCode(LogCodes.WarndFailedToResolveAssembly, args.Name, args.RequestingAssembly);
            }
            return assembly;
        }
        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // Any failure while logging is swallowed, so the handler itself never throws.
            try
            {
                var exception = unhandledExceptionEventArgs.ExceptionObject as Exception;
                if (exception == null)
                {
                    // The thrown object is not an Exception, so only an empty message is logged.
                    logger.LogWithCode(LogCodes.ErrorUnExpectedErrorOccurred, "");

                    return;
                }
                logger.LogWithCode(LogCodes.ErrorUnExpectedErrorOccurred, exception.Message);
            }
            catch { }
        }
    }
}
