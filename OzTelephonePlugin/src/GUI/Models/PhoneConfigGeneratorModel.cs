/*
 * Form model for configuring one phone, serialized as a data contract and rendered by the config
 * generator from its attributes. IP address and port are shown read-only, the brand list feeds a
 * combo box whose change runs setPortOfBrand(), and the selected brand is kept in Model.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config.Telephones;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace OzTelephonePlugin.GUI.Models
{
    [HtmlAttribute(Title = "Configure Phone {IpAddress}")]
    [DataContract]
    public class PhoneConfigGeneratorModel : IConfigModel
    {
        public PhoneConfigGeneratorModel()
        {
            Models = new List<string>();
            // Port 5060 is the default until a stored location supplies its own port.
            this.Port = 5060;
        }


        #region Network

        [Group("Network settings",
            "These settings specify the network location of the phone.")]
        [HtmlAttribute(Readonly = "readonly")]
        [Display(Name = "IP address")]
        [Required]
        [DataMember]
        public string IpAddress { get; set; }

        [Required]
        [Range(1, 65535)]
        [HtmlAttribute(Readonly = "readonly")]
        [DataMember]
        public int Port { get; set; }

        #endregion

        #region Phone

        [HtmlAttribute(OnChange = "setPortOfBrand()")]
        [Group("Phone settings",
            "Please select the model of this phone.")]
        [Display(Name = "Phone model")]
        [DataType("ComboBox")]
        [DataMember]
        public List<string> Models { get; set; }

        
        [ScaffoldColumn(true)]
        [DataMember]
        public string Model { get; set; }
        
        [DataMember]
        [Required]
        [Display(Name = "Configuration URL",
            Description =
                "The phone's web interface can be accessed at this URL.")]
        public string ConfigUrl { get; set; }

        #endregion Phone
        #region Unused

        [DataMember]
        [ScaffoldColumn(true)]
        public string UserAgent { get; set; }

        [DataMember]
        [ScaffoldColumn(true)]
        public string ID
        {
            get
            {
                // Each read of ID pings the phone and runs arp through MacResolver, then derives
                // the ID from IP, MAC and port; a null MAC is passed on as it is.
                var phoneConfig = new PhoneLocationInfo(IpAddress, MacResolver.Resolve(IpAddress) ,Port);
                return phoneConfig.ID;
            }
            // Assigned IDs are discarded, so the ID always follows the current IP address and
            // port.
            set {}
        }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        #endregion
    }
}
