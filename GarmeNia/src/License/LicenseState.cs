/*
 * Lists the license states: activated, trial or expired.
 */
namespace GarmeNia.License
{
    public enum LicenseState
    {
        Activated,
        Trial,
        Expired
    }
}
