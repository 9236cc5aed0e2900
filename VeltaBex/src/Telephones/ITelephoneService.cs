/*
 * Phone configuration contract without WCF attributes, for lookup by id or SIP account, adding and
 * modifying, starting discovery, and the same MAC and model resolution the GUI service offers.
 */
using System.Collections.Generic;
using VeltaBex.Config.Telephones;
using VeltaBex.GUI.Telephones;

namespace VeltaBex.Telephones
{
    /// <summary>
    /// Telephone service interface
    /// </summary>
    public interface ITelephoneService
    {
        PhoneConfig Get(string id);
        List<PhoneConfig> GetAll();
        PhoneConfig GetFromSipAccount(string sipAccount);

        string ResolveMacAddress(string ipAddress);
        PhoneModelInfo ResolvePhoneModel(string userAgent, string macAddress);

        void Add(PhoneConfig config);
        void Modify(PhoneConfig config);

        void StartDiscovery();
    }
}
