/*
 * Counts SIP security incidents and failed logins, and turns repeated ones into timed IP blacklist
 * entries. Failures are counted per extension ID and per login credentials in two concurrent
 * dictionaries. When a statistics object reaches its threshold it raises an event, and the
 * handlers here blacklist the remote IP and drop that statistics object so counting restarts. Two
 * timers run on thread-pool threads: one purges expired blacklist entries every minute, the other
 * drops statistics older than five minutes every three minutes. Settings changes start or stop the
 * timers, while each counting method checks the Enabled flag itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Timers;
using log4net;
using ZenvoNo.GUI.Security;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using ZenvoNo.GUI.Security.SecurityIncidents;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;

namespace ZenvoNo.Security
{
    [Export(typeof(ISIPSecurityService))]
    internal class SIPSecurityService : ISIPSecurityService
    {
        /// <summary>
        /// Fires every minute and removes blacklist entries whose expiration time has passed.
        /// </summary>
        private readonly Timer                                                             timer_delete_expired_entries;
        /// <summary>
        /// Fires every three minutes and drops incident statistics more than five minutes old, so
        /// isolated failures do not build up toward a threshold forever.
        /// </summary>
        private readonly Timer                                                             timer_delete_irrelevant_entries;
        private readonly ILog                                                              logger;
        private readonly ISecurityConfigStore                                              security_config_store;
        private readonly IBlacklistConfigStore                                             blacklist_config_store;
        /// <summary>
        /// Keyed by extension ID. It is changed both by callers and by timer callbacks on other
        /// threads, hence the concurrent dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<string, SIPSecurityStatistics>               statistics;
        /// <summary>
        /// Keyed by the credentials object, so lookups depend on how LoginCredentials defines
        /// equality.
        /// </summary>
        private readonly ConcurrentDictionary<LoginCredentials, LoginStatistics>           login_statistics;

        #region ISIPSecurityService Members
        public SIPSecurityService()
        {
            logger = LogManager.GetLogger("ZenvoNo.SIPSecurityService");
            statistics = new ConcurrentDictionary<string, SIPSecurityStatistics>();
            login_statistics = new ConcurrentDictionary<LoginCredentials, LoginStatistics>();

            blacklist_config_store = ServiceLocator.GetService<IBlacklistConfigStore>();

            security_config_store = ServiceLocator.GetService<ISecurityConfigStore>();

            // Disabling security in the settings stops both timers through this handler, and
            // enabling it starts them again.
            security_config_store.SettingsChanged += SecurityConfigStoreOnSettingsChanged;

            timer_delete_expired_entries = new Timer(TimeSpan.FromMinutes(1).TotalMilliseconds) {AutoReset = true};
            timer_delete_expired_entries.Elapsed += DeleteExpiredBlacklistEntries;

            timer_delete_irrelevant_entries = new Timer(TimeSpan.FromMinutes(3).TotalMilliseconds) {AutoReset = true};
            timer_delete_irrelevant_entries.Elapsed += DeleteIrrelevantBlacklistEntries;

            // The timers start at construction whatever the Enabled setting is. Only a later
            // settings change stops them.
            Start();
        }

        public void Start()
        {
            timer_delete_expired_entries.Start();
            timer_delete_irrelevant_entries.Start();

            ILogEx.LogWithCode(logger, PBXLogCodes.Security_Serice_Starting);
        }

        public void Stop()
        {
            timer_delete_expired_entries.Stop();
            timer_delete_irrelevant_entries.Stop();

            ILogEx.LogWithCode(logger, PBXLogCodes.Security_Serice_Stopping);
        }

        public void AuthenticationFailed(ISIPExtension extension)
        {
            // A null extension or disabled security makes each counting and clearing method do
            // nothing.
            if (extension == null || !security_config_store.Settings.Enabled) return;

            // A threshold of -1 turns this counter off: nothing is counted or logged.
            if (security_config_store.Settings.FailedAuthenticationRequests == -1) return;

            SIPSecurityStatistics stats = GetSecurityStatistics(extension);
            // If this increment reaches the configured threshold, the statistics object raises its
            // event at once. That ends in SecurityStatsOnAuthenticationFailedCreateBlacklistEntry
            // before the count below is logged.
            int                   current_number_of_incidents = stats.IncrementAuthenticationFailed();
            ILogEx.LogWithCode(logger, PBXLogCodes.Authentication_Failed_Number_Of_Incidents_Increased, current_number_of_incidents,
                               GetIPAddressAndAuthName(extension));
        }

        public void ClearAuthenticationFailed(ISIPExtension extension)
        {
            if (extension == null || !security_config_store.Settings.Enabled) return;

            ILogEx.LogWithCode(logger, PBXLogCodes.Clearing_Authentication_Failed, GetIPAddressAndAuthName(extension));

            // Creates statistics if none exist, so clearing an unknown extension adds an empty
            // entry that the three-minute timer later drops.
            SIPSecurityStatistics stats = GetSecurityStatistics(extension);
            stats.ClearAuthenticationFailed();
        }

        public void UnansweredChallengeRequest(ISIPExtension extension)
        {
            if (extension == null || !security_config_store.Settings.Enabled) return;

            // As with failed authentications, -1 disables this counter.
            if (security_config_store.Settings.UnansweredChallengeRequest == -1) return;

            SIPSecurityStatistics stats = GetSecurityStatistics(extension);
            int                   current_number_of_incidents = stats.IncrementUnansweredChallengeRequest();
            ILogEx.LogWithCode(logger, PBXLogCodes.Unanswered_Challenge_Number_Of_Incidents_Increased, current_number_of_incidents,
                               GetIPAddressAndAuthName(extension));
        }

        public void ClearUnansweredChallengeRequest(ISIPExtension extension)
        {
            if (extension == null || !security_config_store.Settings.Enabled) return;

            ILogEx.LogWithCode(logger, PBXLogCodes.Clearing_Unanswered_Challenge, GetIPAddressAndAuthName(extension));

            SIPSecurityStatistics stats = GetSecurityStatistics(extension);
            stats.ClearUnansweredChallengeRequest();
        }

        /// <summary>
        /// Checked without looking at Enabled, so existing blacklist entries keep blocking while
        /// security is disabled.
        /// </summary>
        public bool IsBlocked(ISIPExtension extension)
        {
            bool blocked = (blacklist_config_store.GetEntryWithIPAddress(extension) != null);

            if (blocked) ILogEx.LogWithCode(logger, PBXLogCodes.Blocking_Blacklisted_SIP_Account, GetIPAddressAndAuthName(extension));

            return blocked;
        }

        public bool IsBlocked(string ip_address, out BlacklistEntryConfig blocking_entry)
        {
            // The out value is null when no entry matches the address.
            blocking_entry = blacklist_config_store.GetEntryWithIPAddress(ip_address);

            bool blocked = (blocking_entry != null);

            if (blocked) ILogEx.LogWithCode(logger, PBXLogCodes.Blocking_Blacklisted_SIP_Account, ip_address);

            return blocked;
        }

        public void IncrementFailedLoginAttempt(LoginCredentials credentials)
        {
            if (credentials == null || !security_config_store.Settings.Enabled) return;

            // -1 disables counting of failed logins.
            if (security_config_store.Settings.NumberOfFailedAuthentications == -1) return;

            LoginStatistics login_stats = GetLoginStatistics(credentials);

            // LoginStatistics applies the threshold. When the threshold fires,
            // OnFailedLoginAttemptsCreateBlacklistEntry blacklists the IP and removes these
            // statistics.
            login_stats.IncrementFailedLoginAttempt();

            ILogEx.LogWithCode(logger, PBXLogCodes.Increased_Login_Failed_Incident_Count, GetIPAddress(credentials),
                               login_stats.Credentials.Username);
        }

        public void ClearFailedLoginAttempt(LoginCredentials credentials)
        {
            if (credentials == null || !security_config_store.Settings.Enabled) return;

            ILogEx.LogWithCode(logger, PBXLogCodes.Clearing_Authentication_Failed, GetIPAddress(credentials));

            LoginStatistics stats = GetLoginStatistics(credentials);
            stats.ClearFailedLoginAttempts();
        }
        #endregion

        private void OnFailedLoginAttemptsCreateBlacklistEntry(object sender, EventArgs event_args)
        {
            LoginStatistics login_statistics = sender as LoginStatistics;

            if (login_statistics == null) return;

            CreateBlackListEntryIfNotAlreadyBlocked("Login failed", login_statistics.Credentials.IpAddress);

            // Dropping the statistics means the next failure from the same credentials starts a
            // new count instead of firing again at once.
            Remove(login_statistics.Credentials);
        }

        private void CreateBlackListEntryIfNotAlreadyBlocked(string profile_name, string ip_address)
        {
            // Returns without adding if the IP is already listed, so repeated threshold events
            // create no duplicate entries. An interval of -1 turns automatic blacklisting off.
            if (blacklist_config_store.GetEntryWithIPAddress(ip_address) != null ||
                security_config_store.Settings.BackListIntervalInMinutes == -1)
                return;

            List<string> hosts_or_ips = new List<string> {ip_address};

            DateTime expiration_date = GetExpirationDate(security_config_store.Settings.BackListIntervalInMinutes);
            // Each automatic entry holds exactly one address, named after the incident type that
            // caused it.
            blacklist_config_store.Add(new BlacklistEntryConfig(profile_name, hosts_or_ips, expiration_date, "Automatically created rule"));

            ILogEx.LogWithCode(logger, PBXLogCodes.Created_Blacklist_Entry_For_IP, ip_address);
        }

        /// <summary>
        /// This returns only the IP address.
        /// </summary>
        private static string GetIPAddress(LoginCredentials credentials)
        {
            if (credentials != null && credentials.IpAddress != null)
                return string.Format("{0}", credentials.IpAddress);

            return string.Empty;
        }

        private static string GetIPAddressAndAuthName(ISIPExtension extension)
        {
            if (extension != null && extension.InstanceInfo.Transport.RemoteEndPoint != null)
                return string.Format("{0} ({1})", extension.InstanceInfo.Transport.RemoteEndPoint, extension.AuthName);

            return string.Empty;
        }

        private static string GetIPAddress(string extension_id)
        {
            return extension_id.Split(';')[1];
        }

        private void SecurityConfigStoreOnSettingsChanged(object sender, ConfigurationChangedEventArgs<SecurityConfig> configuration_changed_event_args)
        {
            if (configuration_changed_event_args.NewConfig.Enabled)
                Start();
            else
                Stop();
        }

        private void Remove(LoginCredentials credentials)
        {
            // Does nothing while security is disabled, so the statistics stay in the dictionary
            // until it is enabled again.
            if (credentials == null || !security_config_store.Settings.Enabled) return;

            LoginStatistics login_stats;

            if (login_statistics.TryRemove(credentials, out login_stats))
                ILogEx.LogWithCode(logger, PBXLogCodes.Removing_Login_Statistics, GetIPAddress(credentials));
        }

        private void Remove(string extension_id)
        {
            if (string.IsNullOrEmpty(extension_id) || !security_config_store.Settings.Enabled) return;

            SIPSecurityStatistics stats;

            if (statistics.TryRemove(extension_id, out stats))
                ILogEx.LogWithCode(logger, PBXLogCodes.Removing_Login_Statistics, GetIPAddressAndAuthName(stats.Extension));
        }

        private SIPSecurityStatistics GetSecurityStatistics(ISIPExtension extension)
        {
            // GetOrAdd may run the factory more than once under contention but stores only one
            // result, so this log line can repeat and an extra statistics object can be built and
            // discarded.
            return statistics.GetOrAdd(extension.ExtensionID, (ext) =>
                                 {
                                     ILogEx.LogWithCode(logger, PBXLogCodes.Return_Login_Statistics, GetIPAddressAndAuthName(extension));
                                     return CreateNewSecurityStatistics(extension);
                                 });
        }

        private LoginStatistics GetLoginStatistics(LoginCredentials credentials)
        {
            return login_statistics.GetOrAdd(credentials, (cred) =>
                                       {
                                           ILogEx.LogWithCode(logger, PBXLogCodes.Return_Login_Statistics, GetIPAddress(credentials));
                                           return CreateNewLoginStatistics(credentials);
                                       });
        }

        private SIPSecurityStatistics CreateNewSecurityStatistics(ISIPExtension extension)
        {
            var result = new SIPSecurityStatistics(extension, security_config_store.Settings);
            
            // The handlers are attached once, at creation. Each threshold event passes the
            // statistics object itself as sender, which the handlers cast back.
            result.AuthenticationFailedCreateBlacklistEntry += SecurityStatsOnAuthenticationFailedCreateBlacklistEntry;
            result.UnansweredChallengeRequestCreateBlacklistEntry += SecurityStatsOnUnansweredChallengeRequestCreateBlacklistEntry;

            return result;
        }

        private LoginStatistics CreateNewLoginStatistics(LoginCredentials extension)
        {
            var result = new LoginStatistics(extension, security_config_store.Settings);

            result.FailedLoginAttemptsCreateBlacklistEntry += OnFailedLoginAttemptsCreateBlacklistEntry;

            return result;
        }

        private void SecurityStatsOnAuthenticationFailedCreateBlacklistEntry(object sender, EventArgs event_args)
        {
            SIPSecurityStatistics sender_seccurity_stats = sender as SIPSecurityStatistics;
            CreateBlackListEntryIfNotAlreadyBlocked("Authentication failed", sender_seccurity_stats);
        }

        private void SecurityStatsOnUnansweredChallengeRequestCreateBlacklistEntry(object sender, EventArgs event_args)
        {
            SIPSecurityStatistics sender_seccurity_stats = sender as SIPSecurityStatistics;
            CreateBlackListEntryIfNotAlreadyBlocked("Unanswered challenge request", sender_seccurity_stats);
        }

        /// <summary>
        /// Example: at 10:42:37 local time with 30 minutes, the seconds are cut to give 10:42:00,
        /// and the result is 11:12:00. Any negative value gets a fixed far-future date, though the
        /// caller has already filtered out -1.
        /// </summary>
        private static DateTime GetExpirationDate(int minutes)
        {
            if (minutes < 0) return new DateTime(2100, 1, 1);

            DateTime now = DateTime.Now;
            DateTime date_time = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            return date_time.AddMinutes(minutes);
        }

        private void DeleteIrrelevantBlacklistEntries(object sender, ElapsedEventArgs e)
        {
            // Removing from a ConcurrentDictionary while enumerating it does not throw, so entries
            // can be removed inside the loop.
            foreach (var stats in statistics)
            {
                SIPSecurityStatistics value = stats.Value;
                // Age counts from creation, not from the last incident, so statistics are dropped
                // after five minutes even while failures continue. With a three-minute timer, an
                // entry lives between five and about eight minutes.
                if (value.CreationDate.AddMinutes(5).CompareTo(DateTime.UtcNow) < 0)
                    Remove(stats.Key);
            }

            foreach (var stats in login_statistics)
            {
                LoginStatistics value = stats.Value;
                if (value.CreationDate.AddMinutes(5).CompareTo(DateTime.UtcNow) < 0)
                    Remove(stats.Key);
            }
        }

        private void DeleteExpiredBlacklistEntries(object sender, ElapsedEventArgs e)
        {
            var all = blacklist_config_store.GetAll();

            foreach (BlacklistEntryConfig blacklist_entry in all)
            {
                // Converted to UTC before the comparison with UtcNow, since GetExpirationDate
                // builds the expiration from local time.
                DateTime expiration_date_time = blacklist_entry.ExpirationDate.ToUniversalTime();
                if (expiration_date_time.CompareTo(DateTime.UtcNow) < 0)
                    DeleteBlacklistEntry(blacklist_entry);
            }
        }

        private void CreateBlackListEntryIfNotAlreadyBlocked(string profile_name, SIPSecurityStatistics stats)
        {
            if (stats == null || stats.Settings == null) return;

            // Only the address part of the endpoint is used, so the entry covers that IP on every
            // port.
            string ip_address_string = stats.Extension.InstanceInfo.Transport.RemoteEndPoint == null
                                               ? string.Empty
                                               : stats.Extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString();

            CreateBlackListEntryIfNotAlreadyBlocked(profile_name, ip_address_string);

            // Drops the statistics for this extension so that counting restarts.
            Remove(stats.Extension.ExtensionID);

        }

        private void DeleteBlacklistEntry(BlacklistEntryConfig blacklist_config)
        {
            blacklist_config_store.Remove(blacklist_config);
            ILogEx.LogWithCode(logger, PBXLogCodes.Expired_Blacklist_Entry_Was_Removed, blacklist_config.GetHostOrIPs());
        }
    }
}
