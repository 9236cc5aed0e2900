/*
 * Marks a configuration object with its version string.
 */
namespace GarmeNia.Settings
{
    public interface IConfig {

        string ConfigVersion { get; set; }

    }

}
