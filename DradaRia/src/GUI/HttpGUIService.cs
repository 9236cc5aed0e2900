/*
 * Implements the HTTP API GUI service behind a WCF endpoint. Settings are read from and written to
 * the shared IHttpConfigStore. Command and notification descriptions are built from reflection on
 * first request and kept in per-instance caches. Test requests run on a fresh GartaTor engine that
 * is held in runningEngines until it reports completion, with the caller's XML supplied as the
 * answer to call-connected notifications.
 */
namespace DradaRia.GUI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using log4net;
    using DradaRia.Config;
    using DradaRia.Services;
    using DradaRia.Util;
    using VeltaBex;
    using VeltaBex.Config.HTTP;
    using VeltaBex.GUI.Abstract;
    using VeltaBex.GartaTor;
    using VeltaBex.GartaTor.Commands.ApiExtension;
    using VeltaBex.GartaTor.Factories;
    using VeltaBex.GartaTor.Notifications;
    using GarmeNia;
    using GarmeNia.Concurrent;
    using GarmeNia.ServiceLocator;
    using GarmeNia.WCF;
    using Ozeki.VoIP;
    using Ozeki.VoIP.PBX;
    using Ozeki.VoIP.PBX.Services;

    [WCFService(typeof(HttpGUIService), typeof(IHttpGUIService))]
    internal class HttpGUIService : IHttpGUIService, IGUIService<HttpSettings>
    {
        /// <summary>
        /// Holds test engines from start until their Completed event removes them.
        /// </summary>
        private readonly ConcurrentList<GartaTorEngine> runningEngines = new ConcurrentList<GartaTorEngine>();

        private IHttpConfigStore _configStore;

        private IExtensionContainer _extensionContainer;

        private List<CommandInfo> _commandInfoCache;

        private List<NotificationInfo> _notificationInfoCache;

        private IApiAddressHelper _addressHelper;

        private ILog _logger;

        public HttpGUIService()
        {
            this._configStore = ServiceLocator.GetService<IHttpConfigStore>();
            this._extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            this._addressHelper = ServiceLocator.GetService<IApiAddressHelper>();
            this._logger = LogManager.GetLogger("DradaRia");
        }

        public HttpSettings GetSettings()
        {
            return this._configStore.Settings;
        }

        /// <summary>
        /// The stored ConfigVersion overwrites the incoming one, so callers cannot change the
        /// version number through this method.
        /// </summary>
        public void SaveSettings(HttpSettings settings)
        {
            settings.ConfigVersion = this._configStore.Settings.ConfigVersion;
            this._configStore.Settings = settings;
        }

        /// <summary>
        /// Built once per service instance and sorted by Name. Later calls return the same list
        /// object.
        /// </summary>
        public List<CommandInfo> GetCommandInfos()
        {
            if (_commandInfoCache == null)
            {
                var commandFactory = new CommandFactory();
                _commandInfoCache = commandFactory.GetCommandInfos().OrderBy(n => n.Name).ToList();
            }

            return _commandInfoCache;
        }

        /// <summary>
        /// Both name and category must match; returns null when none does.
        /// </summary>
        public CommandInfo GetCommandInfo(string name, CommandCategory category)
        {
            return GetCommandInfos().FirstOrDefault(c => c.Name == name && c.Category == category);
        }

        /// <summary>
        /// Each notification type contributes one entry per attribute whose exact type is
        /// NotificationDescription. Subclasses of that attribute produce no entry here, even though
        /// GetNotificationTypes accepts them.
        /// </summary>
        public List<NotificationInfo> GetNotificationInfos()
        {
            if (_notificationInfoCache == null)
            {
                IEnumerable<Type> types = GetNotificationTypes();
                _notificationInfoCache = new List<NotificationInfo>();
                foreach (var type in types)
                {
                    var attrs = type.GetCustomAttributes(inherit: true);
                    foreach (var attr in attrs)
                    {
                        if (attr.GetType() == typeof(NotificationDescription))
                        {
                            var notificationDescription = (NotificationDescription)attr;
                            _notificationInfoCache.Add(new NotificationInfo(notificationDescription.Name, notificationDescription.Description, notificationDescription.Category, GetHttpParameterInfos(type)));
                        }
                    }
                }
            }

            return _notificationInfoCache;
        }

        public NotificationInfo GetNotificationInfo(string name, CommandCategory category)
        {
            return GetNotificationInfos().FirstOrDefault(c => c.Name == name && c.Category == category);
        }

        /// <summary>
        /// Lists public properties carrying an HttpParam attribute, including subclasses because of
        /// the "as" cast. It uses the property name, not an attribute value. A property with two
        /// such attributes yields two entries.
        /// </summary>
        public static List<HttpParamDescription> GetHttpParameterInfos(Type objType)
        {
            var paramInfos = new List<HttpParamDescription>();
            var properties = objType.GetProperties();
            foreach (var prop in properties)
            {
                var attrs = prop.GetCustomAttributes(inherit: true);
                foreach (var attr in attrs)
                {
                    var httpAttr = attr as HttpParam;
                    if (httpAttr != null)
                    {
                        var propName = prop.Name;
                        var info = new HttpParamDescription
                        {
                            Description = httpAttr.Description,
                            Name = propName,
                            ExampleValue = httpAttr.ExampleValue,
                        };
                        paramInfos.Add(info);
                    }
                }
            }

            return paramInfos;
        }

        /// <summary>
        /// Lazily scans the assembly that defines NotificationDescription and yields types marked
        /// with that attribute or a subclass of it.
        /// </summary>
        private static IEnumerable<Type> GetNotificationTypes()
        {
            // The notifications are declared beside their attribute, in VeltaBex.
            Type[] assemblyTypes = typeof(NotificationDescription).Assembly.GetTypes();
            foreach (var type in assemblyTypes)
            {
                if (type.GetCustomAttributes(typeof(NotificationDescription), true).Length > 0)
                {
                    yield return type;
                }
            }
        }

        public List<string> GetApiExtensions()
        {
            var apiExtensions = new List<string>();

            // Only extensions whose Type equals "APIExtension" are listed, by their ExtensionID.
            var extensions = _extensionContainer.GetExtensions().Where(e => e.Type == "APIExtension");
            foreach (IExtensionBase extension in extensions)
            {
                apiExtensions.Add(extension.ExtensionID);
            }

            return apiExtensions;
        }

        public string GetApiAddress()
        {
            return _addressHelper.GetApiAddress();
        }

        /// <summary>
        /// The user name is set as the "auth_username" engine variable before the run.
        /// </summary>
        public string SendTestRequest(string query, string xmlResponse, string user)
        {
            var testEngine = new GartaTorEngine(new CommandContext(null, null));
            testEngine.SetVar("auth_username", user);
            // Added before the handlers are attached and removed only by the Completed handler.
            runningEngines.Add(testEngine);
            testEngine.Completed += (s, e) =>
                {
                    runningEngines.TryRemove((GartaTorEngine)s);
                };
            testEngine.NotificationSent += (s, e) =>
                {
                    // Only call-connected notifications get the caller's XML as their response;
                    // every other notification is left as the engine produces it.
                    var notification = e.Notification as CallConnectedNotification;
                    if (notification != null)
                    {
                        e.ResponseGartaTor = xmlResponse;
                    }
                };
            testEngine.ErrorOccured += (s, e) =>
                {
                    this._logger.WarnFormat("Test request run failed: {0}, {1}", e.CommandResult.Code, e.CommandResult.Message);
                };
            CommandResult result = testEngine.RunFromRequest(query);

            // A null command result is reported as the text "Unexpected error" instead of XML.
            return result != null ?
                result.ToXml() :
                "Unexpected error";
        }

        public HttpSettings GetSkeleton()
        {
            return new HttpSettings();
        }

        /// <summary>
        /// Maps the generic GUI interface onto one stored settings object, so the name argument is
        /// ignored and Add and Modify both save.
        /// </summary>
        public HttpSettings Get(string name)
        {
            return GetSettings();
        }

        public bool Add(HttpSettings config)
        {
            SaveSettings(config);
            return true;
        }

        public bool Remove(string name, bool isRemoveRules)
        {
            return true;
        }

        public bool Modify(HttpSettings config)
        {
            SaveSettings(config);
            return true;
        }

        /// <summary>
        /// Path.GetFileName keeps only the last segment of id, so "a/b/c.wav" looks for c.wav
        /// directly inside the records folder under the install directory. Returns null when that
        /// file does not exist.
        /// </summary>
        public string GetRecordFilePath(string id)
        {
            string installDirectory = ServiceLocator.GetService<ILocationHelper>().GetInstallDirecoryLocation();
            string recordsDirectory = Path.Combine(installDirectory, RecordCommand.RecordsDir);
            string recordPath = Path.Combine(recordsDirectory, string.Format("{0}", Path.GetFileName(id)));
            if (File.Exists(recordPath))
            {
                return recordPath;
            }

            return null;
        }
    }
}
