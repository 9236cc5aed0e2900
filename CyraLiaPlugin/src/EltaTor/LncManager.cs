//This file contains Ozeki Phone System XE WCF service for licence managing.

using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor.Internal;

namespace EltaTor
{
    /// <summary>
    /// WCF service for license related jobs.
    /// </summary>
    [WCFService(typeof(LncManager), typeof(Internal.ILncManager))]
    class LncManager : Internal.ILncManager
    {
        #region Private variables.
        private readonly ILicenseManager licenseManager;
        #endregion

        #region Constructor.
        /// <summary>
        /// Initializes new services by the given service locator.
        /// </summary>
        public LncManager()
        {
            licenseManager = ServiceLocator.GetService<ILicenseManager>();
        }
        #endregion

        #region License.

        /// <summary>
        /// Returns service information.
        /// </summary>
        /// <returns>Service information.</returns>
        public LicenseInfo GetLicenseInfo()
        {
            // Permissions stays null when the license manager has no Legitimacy, so callers must
            // expect LicenseInfo.Permissions to be null.
            Permissions permissions = null;
            if (licenseManager.Legitimacy != null)
                permissions = new Permissions()
                {
                    MaxConcurrentCall = licenseManager.Legitimacy.MaxConcurrentCall,
                    MaxExtensionNumber = licenseManager.Legitimacy.MaxExtensionNumber,
                    MaxLineNumber = licenseManager.Legitimacy.MaxLineNumber,
                    ProgramTime = licenseManager.Legitimacy.ProgramTime
                };
            // Names differ between the two sides: SerialNumber is filled from UserId,
            // ActivationCode from LicenseKey and SystemID from HardwareID.
            return new LicenseInfo()
            {
                LicenseState = licenseManager.LicenseState,
                RemainingDays = licenseManager.RemainingDays,
                SerialNumber = licenseManager.UserId,
                ActivationCode = licenseManager.LicenseKey,
                SystemID = licenseManager.HardwareID,
                Permissions = permissions
            };
        }

        /// <summary>
        /// Sets current key by given user ID and license key.
        /// </summary>
        /// <param name="userId">User's ID that had given by seller.</param>
        /// <param name="lisenceKey">Particular license key to Ozeki Phone System XE.</param>
        public void SetLicense(string userId, string lisenceKey)
        {
            // Both values go straight to the license manager without checks here, so any
            // validation or error comes from it.
            licenseManager.SetLicense(userId, lisenceKey);
        }
        #endregion
    }
}
