/*
 * Serves the PBX web administration screens, forwarding most requests to services that the
 * constructor resolves once from ServiceLocator. Extension and outside-line listings are filtered
 * by type, sorted by a chosen column or a default comparator, narrowed by a free-text or template
 * search, and then paged. GetNotifications builds system warnings from the current PBX, log and
 * TLS settings, then removes the ones an owner has hidden in the notification config store.
 * Separate methods clear the condition behind a warning (network capturing, learning mode, debug
 * logging, no TLS port) by reading the settings object, changing it and assigning it back to its
 * store. The class also compares call history entries by master session id.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Web;
using log4net;
using Ozeki.Network;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP.Client;
using Ozeki.VoIP.SIP.Cluster;
using ZenvoNo.TLS;
using VeltaBex;
using VeltaBex.CallHistory;
using VeltaBex.Config.Notifications;
using VeltaBex.Config.PBX;
using VeltaBex.Config.TimeProfiles;
using VeltaBex.Config.User;
using VeltaBex.GUI;
using VeltaBex.GUI.Extension;
using VeltaBex.Helpers;
using VeltaBex.History;
using VeltaBex.NotificationManager;
using VeltaBex.Util;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;
using GarmeNia.Util.Log;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.Config;
using EltaTor.Templates.Notifications;
using PBXUtil;
using TransportType = Ozeki.Network.TransportType;

namespace ZenvoNo.GUI
{
    /// <summary>
    /// Besides the GUI contract, the class serves as an equality comparer that treats call history
    /// entries with the same master session id as equal.
    /// </summary>
    [WCFService(typeof(PBXGUIService), typeof(IPBXGUIService))]
    public class PBXGUIService : IPBXGUIService, IEqualityComparer<CallHistoryEntry>
    {
        readonly IHistoryService historyService;
        readonly IExtensionProviderManager extensionProviderManager;
        readonly IExtensionContainer extensionContainer;
        readonly ICallManager callManager;
        readonly INumberingService numberingService;
        readonly IWebServerConfigStore webServerConfigStore;
        readonly IWebServer webServer;
        readonly IPortValidator portValidator;
        /// <summary>
        /// Unlike the other dependencies, this one is created directly rather than resolved, and
        /// only GetLastCallDateTime uses it.
        /// </summary>
        readonly CallHistoryDao callHistory;
        readonly IPBXConfigStore pbxConfigStore;
        readonly ILogConfigStore logConfigStore;
        readonly IGuiNotificationConfigStore guiNotificationConfigStore;
        readonly INotificationManager notificationManager;
        readonly IReservationContainer reservationContainer;
        readonly IUserDetailsConfigStore userDetailsConfigStore;
        readonly ICallHistoryInfoService callHistoryInfoService;
        readonly ITLSCertificateContainer tlsCertificateContainer;
        readonly ITimeProfileConfigStore timeProfileConfigStore;

        /// <summary>
        /// Every dependency is resolved here, once per instance, so the services must already be
        /// registered with ServiceLocator when an instance is built; ILocationHelper is resolved
        /// per call instead, in the file-log and install-directory methods.
        /// </summary>
        public PBXGUIService()
        {
            extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            callManager = ServiceLocator.GetService<ICallManager>();
            extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            historyService = ServiceLocator.GetService<IHistoryService>();
            numberingService = ServiceLocator.GetService<INumberingService>();
            webServerConfigStore = ServiceLocator.GetService<IWebServerConfigStore>();
            webServer = ServiceLocator.GetService<IWebServer>();
            portValidator = ServiceLocator.GetService<IPortValidator>();
            pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
            logConfigStore = ServiceLocator.GetService<ILogConfigStore>();
            guiNotificationConfigStore = ServiceLocator.GetService<IGuiNotificationConfigStore>();
            notificationManager = ServiceLocator.GetService<INotificationManager>();
            reservationContainer = ServiceLocator.GetService<IReservationContainer>();
            userDetailsConfigStore = ServiceLocator.GetService<IUserDetailsConfigStore>();
            callHistoryInfoService = ServiceLocator.GetService<ICallHistoryInfoService>();
            tlsCertificateContainer = ServiceLocator.GetService<ITLSCertificateContainer>();
            timeProfileConfigStore = ServiceLocator.GetService<ITimeProfileConfigStore>();
            callHistory = new CallHistoryDao();
        }

        /// <summary>
        /// Extensions and outside lines share the same listing, sorting, search and paging path in
        /// GetResult and differ only in the type filter.
        /// </summary>
        public ExtensionInfoResult GetExtensionInfos(int pageIndex, int itemsPerPage, string orderBy, string direction, SearchCriteria<ExtensionInfo> searchCriteria = null)
        {
            return GetResult(ExtensionType.Extension, pageIndex, itemsPerPage, orderBy, direction, searchCriteria);
        }

        public ExtensionInfoResult GetOutsideLines(int pageIndex, int itemsPerPage, string orderBy, string direction, SearchCriteria<ExtensionInfo> searchCriteria = null)
        {
            return GetResult(ExtensionType.OutsideLine, pageIndex, itemsPerPage, orderBy, direction, searchCriteria);
        }

        /// <summary>
        /// The rule-removal flag is forwarded unchanged; what it removes is decided by the provider
        /// manager.
        /// </summary>
        public void DeleteExtensions(string[] ids, bool isRemoveRules)
        {
            extensionProviderManager.DeleteExtensions(ids, isRemoveRules);
        }

        /// <summary>
        /// Returns null both for an unknown username and for an extension that is not a SIP
        /// extension; otherwise it reports the remote endpoint and user agent of the registered
        /// instance.
        /// </summary>
        public SIPClientInfo GetSIPClientInfo(string username)
        {
            var extension = extensionContainer.GetExtension(username) as ISIPExtension;
            if (extension == null)
            {
                return null;
            }

            return new SIPClientInfo()
            {
                RemoteEndPoint = extension.InstanceInfo.Transport.RemoteEndPoint.ToString(),
                UserAgent = extension.InstanceInfo.UserAgent
            };
        }

        public LogLevel GetSystemLogLevel()
        {
            return logConfigStore.Settings.LogLevel;
        }

        /// <summary>
        /// The changed settings object is assigned back to the store after the flag is cleared, the
        /// same read-change-assign pattern used by the other setting methods here.
        /// </summary>
        public void DisableNetworkCapturing()
        {
            var pbxConfig = pbxConfigStore.Settings;

            pbxConfig.NetworkCapturing = false;
            pbxConfigStore.Settings = pbxConfig;
        }

        public void DisableLearningMode()
        {
            var pbxConfig = pbxConfigStore.Settings;

            pbxConfig.LearningMode = false;
            pbxConfigStore.Settings = pbxConfig;
        }

        /// <summary>
        /// Setting Info clears the condition under which GetNotifications adds its debug-logging
        /// warning.
        /// </summary>
        public void SetDefaultSystemLogLevel()
        {
            var config = logConfigStore.Settings;
            config.LogLevel = LogLevel.Info;
            logConfigStore.Settings = config;
        }

        /// <summary>
        /// Adds one enabled TLS entry on port 5061 for each distinct local address of an enabled
        /// listened port. For example, enabled UDP and TCP entries on one address plus a TCP entry
        /// on a second address yield two new TLS entries.
        /// </summary>
        public void EnableTLS()
        {
            var pbxConfig = pbxConfigStore.Settings;
            // Distinct keeps an address that listens on several transports from getting more than
            // one TLS entry.
            var distinctListenAdresses = pbxConfig.ListenedPorts.Where(item => item.Enabled).Select(item => item.LocalAddress).Distinct();
            // Entries are added to a copy, and the settings only see the combined list when it is
            // assigned below.
            var configEntries = new List<TransportInfoConfig>(pbxConfig.ListenedPorts);

            foreach (var listenAdress in distinctListenAdresses)
            {
                configEntries.Add(new TransportInfoConfig(listenAdress, TransportType.Tls, 5061, true));
            }

            // The new list keeps every existing listened port and adds TLS on 5061; with no
            // enabled ports nothing is added.
            pbxConfig.ListenedPorts = configEntries;
            pbxConfigStore.Settings = pbxConfig;
        }

        /// <summary>
        /// Nothing is sent for an unknown id. For a known one, the title is the type and id, and
        /// the body reads, for example, "Actual state is Disabled. Modified by admin".
        /// </summary>
        public void SendEnableDisableNotification(string id, bool state, string userName)
        {
            var displayName = id;
            var extensionInfo = GetExtensionInfo(id);

            if (extensionInfo != null)
            {
                displayName = $"{extensionInfo.ExtensionType} : {id}";

                // Voicemail extensions are never reported; every other non-Extension type is
                // reported as a trunk state change.
                if (extensionInfo.ExtensionType != ExtensionType.InternalVoiceMail)
                {
                    notificationManager.SendNotification(extensionInfo.ExtensionType == ExtensionType.Extension ? NotificationMessageType.ExtensionStateChanged : NotificationMessageType.OutsideLineStateChanged, displayName, $"Actual state is {(state ? "Enabled" : "Disabled")}. Modified by {userName}");
                }
            }
        }

        /// <summary>
        /// ToList returns a new list on each call, which GetResult relies on because it sorts the
        /// result in place.
        /// </summary>
        public List<ExtensionInfo> GetExtensionsByType(ExtensionType extensionType)
        {
            return extensionProviderManager.GetExtensionInfos().Where(item => item.ExtensionType == extensionType).ToList();
        }

        public bool IsOutsideLine(string displayName)
        {
            return extensionProviderManager.IsOutsideLine(displayName);
        }

        public ExtensionInfo GetExtensionInfo(string id)
        {
            return extensionProviderManager.GetExtensionInfo(id);
        }

        public List<TimeProfile> GetTimeProfiles()
        {
            return timeProfileConfigStore.GetAll();
        }

        /// <summary>
        /// Supports only the "Status", "Type" and "User" sort keys; any other orderBy, null
        /// included, uses the default comparator and ignores direction. Paging is zero-based:
        /// pageIndex 2 with 10 items per page returns items 20 to 29. The total is the unfiltered
        /// count when no search is given and the filtered count otherwise.
        /// </summary>
        private ExtensionInfoResult GetResult(ExtensionType extensionType, int pageIndex, int itemsPerPage, string orderBy, string direction, SearchCriteria<ExtensionInfo> searchCriteria)
        {
            var extensions = GetExtensionsByType(extensionType);
            IEnumerable<ExtensionInfo> ordered;
            Func<ExtensionInfo, string> orderSelector;
            switch (orderBy)
            {
                case "Status":
                    orderSelector = item => item.Status;
                    break;
                case "Type":
                    orderSelector = item => item.DisplayType;
                    break;
                case "User":
                    orderSelector = item => item.UserFullName;
                    break;
                default:
                    extensions.Sort(Comparator.ExtensionInfoComparator);
                    // A criteria object whose General and SearchTemplate are both null is treated
                    // the same as no criteria.
                    if (searchCriteria == null || (searchCriteria.General == null && searchCriteria.SearchTemplate == null))
                    {
                        var retList = extensions.Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList();
                        return new ExtensionInfoResult(extensions.Count, retList.ToList());
                    }
                    ordered = GetExtensionSearchResult(searchCriteria, extensions);
                    // Count() runs the whole filter chain once and Skip/Take runs it again, so
                    // every search predicate is evaluated twice per extension.
                    return new ExtensionInfoResult(ordered.Count(), ordered.Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList());
            }

            // Only the exact, case-sensitive string "ASC" sorts ascending; any other value, null
            // included, sorts descending.
            ordered = direction == "ASC" ? extensions.OrderBy(orderSelector) : extensions.OrderByDescending(orderSelector);
            if (searchCriteria == null || (searchCriteria.General == null && searchCriteria.SearchTemplate == null))
            {
                var retList = ordered.Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList();
                return new ExtensionInfoResult(extensions.Count, retList.ToList());
            }
            ordered = GetExtensionSearchResult(searchCriteria, ordered);
            return new ExtensionInfoResult(ordered.Count(), ordered.Skip(pageIndex * itemsPerPage).Take(itemsPerPage).ToList());
        }
        
        /// <summary>
        /// The total row count the service reports through its out parameter is discarded here, and
        /// the final false is passed through unchanged.
        /// </summary>
        public PageResult<CallHistoryEntry> GetCallHistoryInfos(int pageNum, int rowPerPage, string orderBy, string direction, SearchCriteria<CallHistoryEntry> searchCriteria)
        {
            int totalRowCount;
            return callHistoryInfoService.GetCallHistoryInfos(pageNum, rowPerPage, orderBy, direction, searchCriteria, out totalRowCount, false);
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public List<CallHistoryEntry> GetMainActiveCalls()
        {
            return new List<CallHistoryEntry>();
        }

        public string GetCallHistoryInfo(string id, SearchCriteria<CallHistoryEntry> criteria)
        {
            return callHistoryInfoService.GetCallHistoryInfo(id, criteria);
        }

        /// <summary>
        /// Each filter is chained as another Where, so every supplied condition must hold.
        /// SearchExpression on the caller's criteria is overwritten at each step and is left
        /// holding the StatusType filter; earlier filters still apply because each compiled
        /// delegate is captured by its Where before the next assignment. The lambdas read
        /// searchCriteria when the sequence is enumerated, not when they are built.
        /// </summary>
        private IEnumerable<ExtensionInfo> GetExtensionSearchResult(SearchCriteria<ExtensionInfo> searchCriteria, IEnumerable<ExtensionInfo> ordered)
        {
            if (searchCriteria.General != null)
            {
                // The general search is a case-insensitive substring match that passes if any of
                // the eight text fields contains the term; null fields are skipped, not treated as
                // matches.
                searchCriteria.SearchExpression = x => (x.Id != null && x.Id.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.Type != null && x.Type.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.Status != null && x.Status.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.ClientInfo != null && x.ClientInfo.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.Name != null && x.Name.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.DisplayType != null && x.DisplayType.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.UserID != null && x.UserID.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1)
                    || (x.DisplayName != null && x.DisplayName.IndexOf(searchCriteria.General, StringComparison.CurrentCultureIgnoreCase) > -1);
                ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
            }
            if (searchCriteria.SearchTemplate != null)
            {
                if (searchCriteria.SearchTemplate.Id != null)
                {
                    // Template filters, unlike the general search, do not guard against a null
                    // field on the extension, so an extension with a null Id or Type throws here
                    // when that template field is set.
                    searchCriteria.SearchExpression = x => x.Id.IndexOf(searchCriteria.SearchTemplate.Id, StringComparison.CurrentCultureIgnoreCase) > -1;
                    ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
                }
                if (searchCriteria.SearchTemplate.Type != null)
                {
                    // A template Type of "All" lets every extension through this filter.
                    searchCriteria.SearchExpression = x => x.Type.IndexOf(searchCriteria.SearchTemplate.Type, StringComparison.CurrentCultureIgnoreCase) > -1|| searchCriteria.SearchTemplate.Type.Equals("All");
                    ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
                }
                if (searchCriteria.SearchTemplate.Status != null)
                {
                    searchCriteria.SearchExpression = x => x.Status != null && x.Status.IndexOf(searchCriteria.SearchTemplate.Status, StringComparison.CurrentCultureIgnoreCase) > -1;
                    ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
                }
                if (searchCriteria.SearchTemplate.ClientInfo != null)
                {
                    searchCriteria.SearchExpression = x => x.ClientInfo != null && x.ClientInfo.IndexOf(searchCriteria.SearchTemplate.ClientInfo, StringComparison.CurrentCultureIgnoreCase) > -1;
                    ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
                }
 
                // Whenever a template is given, this status filter is applied even if no other
                // template field is set; a template StatusType equal to
                // ExtensionGUIStatusType.All, compared by its integer value, lets everything
                // through.
                searchCriteria.SearchExpression = x => x.StatusType.Equals(searchCriteria.SearchTemplate.StatusType) || (int)searchCriteria.SearchTemplate.StatusType == (int)ExtensionGUIStatusType.All;               
                ordered = ordered.Where(searchCriteria.SearchExpression.Compile());
            }
            return ordered;
        }

        /// <summary>
        /// Takes the last matching entry in the order GetAll returns them. With no matching call it
        /// returns the current time, so a caller cannot tell "never called" from "called just now".
        /// </summary>
        public DateTime GetLastCallDateTime(string id)
        {
            var callHistoryEntry = callHistory.GetAll(item => item.Source.Equals(id) || item.Destination.Equals(id)).LastOrDefault();

            if (callHistoryEntry != null)
            {
                return callHistoryEntry.DateTime;
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Hangs up every active session that belongs to the given master session; an id with no
        /// match does nothing.
        /// </summary>
        public void CloseSession(string id)
        {
            var activeSessions = callManager.ActiveSessions.Where<ISession>(session => session.MasterSessionID == id);
            foreach (var session in activeSessions)
            {
                session.CloseWithHangUp();
            }

        }

        /// <summary>
        /// Each check adds at most one warning, and the two TLS checks cannot both fire. Both TLS
        /// warnings share the TLSConfiguration id, so hiding one hides the other. The list is then
        /// filtered for the "system" owner.
        /// </summary>
        public List<NotificationEntry> GetNotifications()
        {
            var notifications = new List<NotificationEntry>();
            var pbxConfig = pbxConfigStore.Settings;

            if (pbxConfig.NetworkCapturing == true)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.NetworkCapturingOn, NotificationLevel.Warning,
                        "Network capturing is turned on. This setting has a major effect on system’s performance. Please turn off on the <a href=\"/PreferencesBar\">preferences menu</a> when not needed. Click here to <a href=\"#\" onclick=\"javascript:{ $.get('/DefaultSettings/DisableNetworkCapturing').done(function() { if ($('#NetworkCapture').length > 0) $('#NetworkCapture').attr('checked', false); Notifications.refresh('/Home/GetNotifications/', true); }); }\">apply the neccessary changes</a> automatically."));
            }
            if (logConfigStore.Settings.LogLevel == LogLevel.Debug)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.LoggingDebug, NotificationLevel.Warning,
                        "Logging level is currently set to DEBUG which could negatively impact system's performance. Please set your logging level to INFO or a less verbose level on the <a href=\"/PreferencesBar\">preferences menu</a> if not needed. Click here to <a href=\"#\" onclick=\"javascript:{ $.get('/DefaultSettings/DisableDebugLogging').done(function() { if ($('#LogLevel').length > 0) $('#LogLevel').val('Info'); Notifications.refresh('/Home/GetNotifications/', true); }); }\">apply the neccessary changes</a> automatically."));
            }
            if (pbxConfig.LearningMode)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.LearningModeEnabled, NotificationLevel.Warning,
                        "Learning mode is currently enabled which allows any VoIP device to register to Ozeki Phone System XE without authentication. Please disable learning mode on the <a href=\"/PreferencesBar\">preferences menu</a> if not needed. Click here to <a href=\"#\" onclick=\"javascript:{ $.get('/DefaultSettings/DisableLearningMode').done(function() { if ($('#id_LearningMode').length > 0) $('#id_LearningMode').attr('checked', false); Notifications.refresh('/Home/GetNotifications/', true); }); }\">apply the neccessary changes</a> automatically."));
            }
            // Warns when OSVersionInfo reports an X86 architecture.
            if(OSVersionInfo.OSBits == OSVersionInfo.SoftwareArchitecture.X86)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.OsIs32Bit, NotificationLevel.Warning,
                        "It is highly advised to install Ozeki Phone System XE on a 64Bit operating system. Since this release of Windows is a 32Bit version, some features are disabled or have their performance decreased."));
            }

            // TLS mode counts as on only when at least one listened port is both TLS and enabled;
            // a disabled TLS entry does not count.
            var isTLSConnectionModeEnabled = pbxConfig.ListenedPorts.FirstOrDefault(item => item.TransportType == TransportType.Tls && item.Enabled) != null;
            var tlsCertificatesFound = tlsCertificateContainer.GetCertificates().Count != 0;

            if (isTLSConnectionModeEnabled && !tlsCertificatesFound)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.TLSConfiguration, NotificationLevel.Warning,
                    "TLS connection mode has been enabled but no certificates found. Click <a href=\"/PreferencesBar/Index?subMenu=TLSCertificates&isAjaxRequest=true\">here</a> to add TLS certificates."));
            }

            if (!isTLSConnectionModeEnabled && tlsCertificatesFound)
            {
                notifications.Add(new NotificationEntry("system", NotificationIds.TLSConfiguration, NotificationLevel.Warning,
                    "TLS certificates found but the TLS connection mode is disabled. Enable TLS connection mode on the <a href=\"/PreferencesBar\">preferences menu</a> or click here to  <a href=\"#\" onclick=\"javascript:{ $.get('/DefaultSettings/EnableTLS').done(function() { if ($('#id_TransportTypeTLS').length > 0) $('#id_TransportTypeTLS').attr('checked', true); Notifications.refresh('/Home/GetNotifications/', true); }); }\">apply the neccessary changes</a> automatically."));
            }

            return FilterHiddenNotifications("system", notifications);
        }

        /// <summary>
        /// Hidden ids are stored per owner, and FilterHiddenNotifications reads them back by the
        /// same owner id.
        /// </summary>
        public void PermanentlyHideGuiNotificatin(string ownerId, NotificationIds notificationId)
        {
            guiNotificationConfigStore.AddNotificationtoHidden(ownerId, notificationId);
        }

        /// <summary>
        /// With no stored config for the owner, the same list instance comes back unchanged;
        /// otherwise a new list is built without the hidden ids, keeping the original order.
        /// </summary>
        public List<NotificationEntry> FilterHiddenNotifications(string ownerId, List<NotificationEntry> currentList)
        {
            var notificationConfig = guiNotificationConfigStore.Get(ownerId);
            if (notificationConfig == null)
            {
                return currentList;
            }

            var filtered = new List<NotificationEntry>();
            foreach (var entry in currentList)
            {
                if (!notificationConfig.HiddenNotifications.Contains(entry.NotificationID))
                {
                    filtered.Add(entry);
                }
            }
            return filtered;
        }

        /// <summary>
        /// Dropping the owner's config makes every notification it had hidden show again on the
        /// next GetNotifications.
        /// </summary>
        public void RemoveNotificationFilters(string ownerId)
        {
            guiNotificationConfigStore.Remove(ownerId);
        }

        public string GetFirstAvailableID(NumberAllocateDirection allocateDirection = NumberAllocateDirection.Bottom)
        {
            return numberingService.GetFirstAvailableID(allocateDirection);
        }

        /// <summary>
        /// Returns one entry per binding across all web server configs; a port bound in more than
        /// one config appears more than once.
        /// </summary>
        public List<PortInfo> GetAllUsedPorts()
        {
            var ports = new List<PortInfo>();
            IEnumerable<WebServerConfig> configs = webServerConfigStore.GetAll();
            foreach (WebServerConfig config in configs)
            {
                foreach (var binding in config.BindingInfos)
                {
                    ports.Add(new PortInfo(binding.ListenedPort, binding.IsSecured));
                }
            }
            return ports;
        }

        /// <summary>
        /// An unknown config section yields an empty list rather than null.
        /// </summary>
        public List<PortInfo> GetUsedPorts(string configSection)
        {
            var ret = new List<PortInfo>();
            var config = webServerConfigStore.Get(configSection);
            if (config != null)
            {
                foreach (var binding in config.BindingInfos)
                {
                    ret.Add(new PortInfo(binding.ListenedPort, binding.IsSecured));
                }
            }
            return ret.ToList();
        }

        public void RestartWebServer()
        {
            webServer.Restart();
        }

        /// <summary>
        /// A port counts as available only if it is free on every address NetworkHelper returns;
        /// with no addresses at all, the loop never runs and the result is true.
        /// </summary>
        public bool PortIsAvailable(int port)
        {
            List<string> adresses = NetworkHelper.GetAddresses();
            foreach (var ipAdress in adresses)
            {
                if (!portValidator.TCPPortIsAvailable(ipAdress, port))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The filter and paging values go to the history service unchanged.
        /// </summary>
        public LogEntry[] GetLogEntries(string loggerName, string logLevel, string searchMessage, DateTime? fromDate, int limit, int currentPage, bool showLoggerName, string orientation, bool aggregateLog)
        {
            LogEntry[] retLogEntries = null;
            if (orientation == "up")
            {
                retLogEntries = historyService.GetLogEntries(loggerName, logLevel, searchMessage, fromDate , limit, currentPage, aggregateLog);
            }
            else
            {
                retLogEntries = historyService.GetLogEntries(loggerName, logLevel, searchMessage, fromDate, limit, currentPage, aggregateLog);
            }
            return retLogEntries;
        }

        /// <summary>
        /// Returns the last rowCount lines of the logger's file. A missing path, a missing file and
        /// a read failure each return a single message line instead of throwing.
        /// </summary>
        public IEnumerable<string> GetFileLogEntries(string loggerName, int rowCount)
        {
            string noEntriesFound = "No log entries found";
            var locationHelper = ServiceLocator.GetService<ILocationHelper>();
            var path = locationHelper.GetFileLogPath(loggerName);
            if (path == null)
            {
                return new string[] { noEntriesFound };
            }

            if (!System.IO.File.Exists(path))
            {
                return new string[] { "No log file found. The file logging is turned off or invalid logger name given." };
            }

            // The clamp bounds rowCount to 0 through 5000, so a request for 9000 lines returns at
            // most 5000 and a negative count returns none.
            rowCount = MathHelper.Clamp(rowCount, 0, 5000);

            try
            {
                List<string> retList = new List<string>();

                // The whole file is read into memory before the tail is taken, so the clamp limits
                // the reply size but not the read.
                var fileLines = System.IO.File.ReadAllLines(path);

                var startCount = MathHelper.Clamp(fileLines.Length - rowCount, 0, fileLines.Length);
                for (int i = startCount; i < fileLines.Length; i++)
                {
                    retList.Add(fileLines[i]);
                }

                return retList;
            }
            catch
            {
            }
            // Any exception while reading ends up here and returns the same single message as a
            // missing log path.
            return new string[] { noEntriesFound };
        }

        /// <summary>
        /// ILocationHelper is resolved again on each call instead of being kept in a field.
        /// </summary>
        public string GetInstallDirecoryLocation()
        {
            var locationHelper = ServiceLocator.GetService<ILocationHelper>();
            return locationHelper.GetInstallDirecoryLocation();
        }

        public ExtensionGUIStatus GetStatus(string id)
        {
            return extensionProviderManager.GetExtensionStatus(id);
        }

        /// <summary>
        /// Two entries are equal when their master session ids match, so Distinct with this
        /// comparer keeps one entry per session; a null entry or a null id throws.
        /// </summary>
        public bool Equals(CallHistoryEntry x, CallHistoryEntry y)
        {
            return x.MasterSessionId == y.MasterSessionId;
        }

        /// <summary>
        /// Hashes the same master session id that Equals compares, so equal entries always get
        /// equal hash codes.
        /// </summary>
        public int GetHashCode(CallHistoryEntry obj)
        {
            return obj.MasterSessionId.GetHashCode();
        }

        /// <summary>
        /// True only when the reservation container already holds this id.
        /// </summary>
        public bool IsReservedId(string id)
        {
            return reservationContainer.Contains(id);
        }

        /// <summary>
        /// Returns the object held by the user details store, not a copy made here.
        /// </summary>
        public UserDetailsConfig GetInstallationDetails()
        {
            return userDetailsConfigStore.Settings;
        }
    }
}
