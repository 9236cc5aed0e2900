using System.Collections.Generic;

namespace OzTelephonePlugin
{
    /// <summary>
    /// Contents of phoneinfo.xml: the known phone brands and how to recognise them.
    /// </summary>
    public class PhoneTemplates
    {
        public List<PhoneTemplate> Templates { get; set; }
    }

    /// <summary>
    /// A brand: MAC address parts and User-Agent parts that identify it, and its configuration web port.
    /// </summary>
    public class PhoneTemplate
    {
        public string Brand { get; set; }
        public int DefaultConfigPort { get; set; }
        public List<string> ManufacturerMacAddressPossibilites { get; set; }
        public List<string> ManufacturerUserAgentPossibilities { get; set; }
    }
}
