using System;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using log4net;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace GarmeNia.License
{
    /// <summary>
    /// No licence key is checked here: the program runs unactivated (Trial for TrialDays from its
    /// first start, then Expired) with the unactivated limits. SetLicense asks the activation
    /// server named by the ActivationServerUrl setting (Settings/License/License.xml). No answer can
    /// be verified here (no vendor key is made), so every answer counts as a refusal.
    /// </summary>
    [Export(typeof(ILicenseManager))]
    public class LicenseManager : ILicenseManager
    {
        public const int TrialDays = 30;
        private const string ConfigName = "License";
        private static readonly ILog logger = LogManager.GetLogger("LicenseManager");

        private static readonly Legitimacy unactivated = new Legitimacy { MaxConcurrentCall = 2, MaxExtensionNumber = 5, MaxLineNumber = 1, MaxSMSPerMinute = 10, ProgramTime = TrialDays };

        private readonly LicenseConfig config;

        public LicenseManager()
        {
            var store = ServiceLocator.ServiceLocator.GetService<ISettingsManager>().GetSettingsStore(ConfigName);
            config = store.Exists(ConfigName) ? store.ReadSettings<LicenseConfig>(ConfigName) : new LicenseConfig();
            store.WriteSettings(config, ConfigName);
            UserId = LicenseKey = string.Empty;
        }

        public LicenseState LicenseState
        {
            get { return RemainingDays > 0 ? LicenseState.Trial : LicenseState.Expired; }
        }

        public int RemainingDays
        {
            get
            {
                // A first start later than now counts as expired: no date lengthens the trial.
                var sinceFirstStart = DateTime.UtcNow - new DateTime(config.FirstStartTicks, DateTimeKind.Utc);
                return sinceFirstStart < TimeSpan.Zero ? 0 : Math.Max(0, TrialDays - (int)sinceFirstStart.TotalDays);
            }
        }

        public string UserId { get; private set; }

        public string LicenseKey { get; private set; }

        public string HardwareID
        {
            get
            {
                var macs = NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).Where(m => m.Trim('0').Length > 0).OrderBy(m => m);
                using (var sha = SHA1.Create())
                {
                    var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + string.Join(",", macs)));
                    return BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty);
                }
            }
        }

        public Legitimacy Legitimacy
        {
            get { return unactivated; }
        }

        public void SetLicense(string username, string key)
        {
            try
            {
                using (var client = new WebClient())
                {
                    var answer = Encoding.UTF8.GetString(client.UploadValues(config.ActivationServerUrl,
                        new NameValueCollection { { "serial", username }, { "code", key }, { "systemId", HardwareID } }));
                    logger.WarnFormat("Activation refused by {0}: {1}", config.ActivationServerUrl, answer.Trim());
                }
            }
            catch (WebException ex)
            {
                logger.WarnFormat("Activation server {0} not reached: {1}", config.ActivationServerUrl, ex.Message);
            }
        }
    }

    [ConfigClass(Name = "License")]
    public class LicenseConfig
    {
        public LicenseConfig()
        {
            FirstStartTicks = DateTime.UtcNow.Ticks;
            ActivationServerUrl = "http://localhost:32104/activation/";
        }

        public long FirstStartTicks { get; set; }

        public string ActivationServerUrl { get; set; }
    }
}
