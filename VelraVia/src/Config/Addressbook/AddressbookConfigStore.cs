/*
 * Config store for AddressbookConfig, exported through MEF as IAddressbookConfigStore; the base
 * class does the loading and saving, and this class supplies only the logger and config names
 * below.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config.Addressbook;
using GarmeNia.Settings;

namespace VelraVia.Config.Addressbook
{
    [Export(typeof(IAddressbookConfigStore))]
    internal class AddressbookConfigStore : AbstractConfigStore<AddressbookConfig>, IAddressbookConfigStore
    {
        protected override string LoggerName
        {
            get { return "Addressbook.AddressbookConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "AddressbookConfig"; }
        }
    }
}
