/*
 * Fixed identifiers for the built-in address book providers, one constant per provider source,
 * used when comparing provider ids.
 */
using VeltaBex.Config.Addressbook;

namespace VeltaBex.Addressbook
{
    public class AddressbookProviderIds
    {
        public const string MongoProviderId = "075FC5A7-0368-4145-AC1E-B20883B29453";

        public const string UserProviderId = "8FF4C524-1699-4E0B-A5A7-CDF5A2742FCE";
        
        public const string IntegrationProviderId = "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3";
        
        public const string OpsSdkProviderId = "87A82EF1-711D-41E5-837B-5715EBC80C3D";
    }
}
