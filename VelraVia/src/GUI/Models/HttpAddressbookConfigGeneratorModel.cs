using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Http;
using EltaTor.ConfigGenerator.Attributes;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Form model of an HTTP addressbook provider; the controller moves the values to and from
    /// the provider's parameters.
    /// </summary>
    class HttpAddressbookConfigGeneratorModel : IConfigModel
    {
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [ScaffoldColumn(true)]
        public string ID { get; set; }

        [Required]
        [Display(Name = "Provider name")]
        [Group("HTTP addressbook provider")]
        public string Name { get; set; }

        [Required]
        [Display(Name = "URL")]
        public string Url { get; set; }

        [Display(Name = "HTTP method")]
        public HttpMethodType MethodType { get; set; }

        [Display(Name = "Authentication")]
        public HttpAuthenticationType AuthenticationType { get; set; }

        [Display(Name = "Username")]
        public string Username { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }
    }
}
