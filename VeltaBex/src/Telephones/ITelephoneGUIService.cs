/*
 * WCF contract for the phone configuration GUI that extends the generic entity config service with
 * paging, sorting, counting, phone model lookup, MAC address resolution and MAC manufacturer
 * lookup.
 */
using VeltaBex.Config.Telephones;
using VeltaBex.GUI;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Telephones;
using System.Collections.Generic;
using System.ServiceModel;

namespace VeltaBex.Telephones
{
    [ServiceContract]
    public interface ITelephoneGUIService : IEntityConfigGUIService<PhoneConfig>
    {
        /// <summary>
        /// pageIndex and itemsPerPage select the page; searchCriteria filters, orderby names the
        /// sort key and ascending sets its direction.
        /// </summary>
        [OperationContract]
        List<PhoneConfig> GetPhoneConfigs(int pageIndex, int itemsPerPage, string searchCriteria, string orderby, bool ascending);

        [OperationContract]
        List<PhoneConfig> Sort(string sortBy, bool ascending);

        [OperationContract]
        List<PhoneModelInfo> GetPhoneModels();

        [OperationContract]
        int GetCount();

        [OperationContract]
        string ResolveMacAddress(string ipAddress);

        [OperationContract]
        PhoneModelInfo ResolvePhoneModel(string userAgent, string macAddress);

        [OperationContract]
        PhoneModelInfo GetPhoneModel(string model);

        [OperationContract]
        MacManufacturer GetMacManufacturerFromMacAddress(string macAddress);

        /// <summary>
        /// Looks up by only the manufacturer part of a MAC address, while the method above takes a
        /// full address.
        /// </summary>
        [OperationContract]
        MacManufacturer GetMacManufacturerFromManufacturerMacAddressPart(string manufacturerMacAddressPart);

        [OperationContract]
        string GetMacManufacturerInformationHtml(string macAddress);
    }
}
