/*
 * Form model for one TLS certificate entry, rendered by the config generator from its attributes.
 * Addresss holds the combo box choices filled in by TLSCertificateConfigGenerator, and Address
 * holds the chosen value. The two upload fields carry the certificate and private key file paths.
 */
using EltaTor.ConfigGenerator.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Util;

namespace ZenvoNo.GUI.TLSCertificates
{
    class TLSCertificateModel: IConfigModel
    {
        public TLSCertificateModel()
        {
            // Each new model gets a fresh ID, and the list starts empty so the generator can add
            // choices without a null check.
            this.ID = UniqueIdGenerator.GenerateId();
            this.Addresss = new List<string>();
        }

        [Group(GroupName = "Settings", Description = "PBX can establish secure SIP connections if desired. To enable this you need to create a key and certificate for each interface according to the FAQ. <a href='http://docs.example/voip-how-to-configure-secure-sip-tls-1374.html' target='_blank'>Please read the relevant section of the product guide.</a>")]
        [Display(Name="Address", Description="If the 'ANY ADDRESS' option is selected, this certificate will be used on every network interface where no other certificates are in use.")]
        [DataType("ComboBox")]
        public List<string> Addresss
        {
            get;
            set;
        }

        [ScaffoldColumn(true)]
        public string Address
        {
            get;
            set;
        }

        [Display(Name = "Certificate", Description = "Please select *.crt file")]
        [DataType("Upload")]
        public string CertificatePath
        {
            get;
            set;
        }

        [Display(Name = "Private key", Description = "Plase select *.key file")]
        [DataType("Upload")]
        public string PrivateKeyPath
        {
            get;
            set;
        }

        [ScaffoldColumn(true)]
        public ConfigHeader Header
        {
            get;
            set;
        }

        /// <summary>
        /// The ID is carried in a hidden field; within this class only the constructor assigns it.
        /// </summary>
        [DataType("Hidden")]
        public string ID
        {
            get;
            private set;
        }
    }
}
