/*
 * Describes the add and edit form for an encryption key. The config generator builds the fields
 * from the attributes, and the included encryptionkeys.js script backs the Generate button. A key
 * comes either from an uploaded public key file or from that button, whose click calls
 * EncryptionConfigHelper.generateNewKeyPair.
 */
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using EltaTor.ConfigGenerator;

namespace ZenvoNo.GUI.EncryptionKeys
{
    [Html(IncludeJavascript = "/DllResources/ZenvoNo/GUI/Scripts/encryptionkeys.js")]
    class EncryptionKeysFormGeneratorModel : IConfigModel
    {
        [Required]
        [Group("Key name", "This name will be used to reference this generated encryption key in Ozeki Phone System XE.")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// ID is rendered as a hidden field, so it travels with the form without being editable.
        /// </summary>
        [DataType("Hidden")]
        public string ID
        {
            get;
            set;
        }

        [Group("Upload existing key", "This option allows you to upload the public key of an existing key pair")]
        [DataType("Upload")]
        public string KeyPath
        {
            get;
            set;
        }

        [Group("Generate new key pair", "This option allows you to generate a new key pair. The public key will be used for encryption. A download prompt will appear with the private key after the generation. Please note that this will be your only chance to download the private key. If you lose the key, this keypair will no longer be of use.")]
        [DataType("Button")]
        [Display(ShortName = "Generate", Name = "Generate new key pair")]
        [Html(OnClick = "EncryptionConfigHelper.generateNewKeyPair();")]
        public string EncryptedKeyUpload
        {
            get;
            set;
        }

        /// <summary>
        /// EncryptedKey has no visible input; only a value placed into its hidden field is posted.
        /// </summary>
        [DataType("Hidden")]
        public string EncryptedKey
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
    }
}
