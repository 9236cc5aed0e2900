//This file contains Ozeki Phone System XE WCF service for upgrade manager.

using GarmeNia.ServiceLocator;
using EltaTor;
using GarmeNia.WCF;
using System;

namespace CyraLiaPlugin
{
    /// <summary>
    /// WCF service for upgrade related jobs.
    /// </summary>
    [WCFService(typeof(UpgradeGUIService), typeof(IUpgradeGUIService))]
    public class UpgradeGUIService : IUpgradeGUIService, IUpgradeService
    {
        #region Private variables.
        /// <summary>
        /// The inner upgrade service that every method below forwards to unchanged, so results, out
        /// values and exceptions all come from it; this class adds no state or checks of its own.
        /// </summary>
        private IUpgradeService _upgradeService;
        #endregion

        #region Constructor.
        /// <summary>
        /// Initializes new services by the given service locator.
        /// </summary>
        public UpgradeGUIService()
        {
            // Resolved once, when the instance is built, so every call on one instance goes to the
            // same inner service.
            _upgradeService = ServiceLocator.GetService<IUpgradeService>();
        }
        #endregion

        #region Upgrade.

        /// <summary>
        /// versionInfo is passed on without inspection, so any checks on it happen in the inner
        /// service.
        /// </summary>
        public void StartUpgrade(VersionInfo versionInfo)
        {
          _upgradeService.StartUpgrade(versionInfo);
        }

        public String GetUpgradeState()
        {
            return _upgradeService.GetUpgradeState();
        }

        public void ResetUpgrade()
        {
            _upgradeService.ResetUpgrade();
        }

        public void FinishUpgrade()
        {
            _upgradeService.FinishUpgrade();
        }

        public void ExecuteCleanup()
        {
            _upgradeService.ExecuteCleanup();
        }

        public VersionInfo GetVersionInfo()
        {
            return _upgradeService.GetVersionInfo();
        }

        public Version GetCurrentOpsVersion()
        {
            return _upgradeService.GetCurrentOpsVersion();
        }

        /// <summary>
        /// The out parameter goes straight through: versionInfo is whatever the inner service
        /// assigns, next to the bool it returns.
        /// </summary>
        public bool GetNewUpgradeNotification(out VersionInfo versionInfo)
        {
            return _upgradeService.GetNewUpgradeNotification(out versionInfo);
        }
        #endregion
    }
}
