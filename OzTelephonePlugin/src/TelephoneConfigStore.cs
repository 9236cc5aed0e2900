/*
 * Exposes phone configurations through MEF as ITelephoneConfigStore. It supplies the base store
 * with one string used as both logger and configuration name, and keys each PhoneConfig by its ID.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using VeltaBex.Config.Telephones;
using GarmeNia.Settings;

namespace OzTelephonePlugin
{
    [Export(typeof (ITelephoneConfigStore))]
    internal class TelephoneConfigStore : BaseCollectionConfigStore<PhoneConfig>, ITelephoneConfigStore,
                                          INotifyPropertyChanged
    {
        protected override string LoggerName
        {
            get
            {
                return "OzTelephonePlugin.Telephones";
            }
        }

        protected override string ConfigName
        {
            get { return "OzTelephonePlugin.Telephones"; }
        }

        /// <summary>
        /// The key is read directly from config.ID, with no null check on config.
        /// </summary>
        protected override string GetId(PhoneConfig config)
        {
            return config.ID;
        }
    }
}
