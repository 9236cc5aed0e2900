/*
 * Exposes license state, remaining days, user, key, hardware ID and legitimacy, and lets a
 * username and key be set.
 */
using System.ComponentModel;

namespace GarmeNia.License
{
    public interface ILicenseManager
    {

        LicenseState LicenseState { get; }

        void SetLicense(string username, string key);

        int RemainingDays { get; }

        string UserId { get; }

        string LicenseKey { get; }

        string HardwareID { get; }

        Legitimacy Legitimacy { get; }

    }
}
