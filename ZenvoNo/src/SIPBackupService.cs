/*
 * Copies SIP extension data between a backup service supplied at run time and a persistent config
 * store. Start loads stored configs into the service through Restore, and Stop saves the service's
 * current extensions back through Backup. A started flag lets each happen once per start/stop
 * cycle. Every member shares one lock, and Backup and Restore do nothing until SetBackupService
 * has supplied a service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ZenvoNo.Config.SIPBackup;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.SIPBackup;

namespace ZenvoNo
{
    internal class SIPBackupService
    {
        /// <summary>
        /// Null until SetBackupService is called. Backup and Restore return early while it is null.
        /// </summary>
        private ISIPBackupService _backupService;

        private ISIPBackupConfigStore _configStore;

        private ILog _logger;

        private object _sync;

        private bool _started;

        public SIPBackupService()
        {
            _sync = new object();

            _logger = LogManager.GetLogger("ZenvoNo.SIPBackup");
            _configStore = ServiceLocator.GetService<ISIPBackupConfigStore>();
        }

        public bool Backup()
        {
            // Held for the whole call, so a concurrent SetBackupService, Restore or Stop cannot
            // swap the service or interleave with the store write.
            lock (_sync)
            {
                if (_backupService == null)
                    return false;

                var result = _backupService.Backup();

                if (result == null)
                    return false;

                var configs = result.Extensions.Select(ext => ext.ToSIPExtensionBackupConfig()).ToList();

                // Only the logging and the save are guarded. An exception from the Backup call or
                // from the conversion above reaches the caller.
                try
                {
                    // This is logged before Save runs, so it also appears when the save then
                    // throws.
                    ILogEx.LogWithCode(_logger, PBXLogCodes.SIP_Backup_ServiceSIP_Policy_Contents_Saved);

                    _configStore.Save(configs);

                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message, ex);
                }

                return false;
            }
        }

        public void Restore()
        {
            lock (_sync)
            {
                if (_backupService == null)
                    return;
                try
                {
                    List<SIPBackupConfig> configs = _configStore.GetAll();

                    var backup = new SIPBackupInfo();

                    var extensions = configs.Select(extConfig => extConfig.ToSIPExtensionBackupInfo()).ToList();

                    backup.Extensions = extensions;

                    _backupService.Restore(backup);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message, ex);
                }
            }
        }

        public void SetBackupService(ISIPBackupService service)
        {
            lock (_sync)
            {
                _backupService = service;
            }
        }

        internal void Start()
        {
            lock (_sync)
            {
                if (_started) return;

                // Restore takes the same lock again, and C# locks are reentrant for the thread
                // that owns them, so this nested call does not block.
                Restore();

                // Set even when Restore returned early because no service was set, so a later
                // Start will not retry the restore.
                _started = true;
            }
        }

        internal void Stop()
        {
            lock (_sync)
            {
                if (!_started) return;

                // The result of Backup is ignored, and the service counts as stopped either way.
                Backup();

                _started = false;
            }
        }
    }
}
