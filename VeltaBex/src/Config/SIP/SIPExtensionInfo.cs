/*
 * Holds the registration settings of one SIP extension: its ID, owning user ID, authorization
 * name, password, last seen IP address, user agent and enabled flag. Instances are compared and
 * hashed by ID alone.
 */
using GarmeNia.Encryption;
using System;
using GarmeNia.Settings.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.SIP
{
    [ConfigClass]
    [DataContract]
    public class SIPExtensionInfo : EventArgs, IBaseUserExtensionConfig, ISIPExtensionInfo
    {
        /// <summary>
        /// Every constructor chains here, so an extension is enabled unless the four-argument
        /// overload passes false.
        /// </summary>
        public SIPExtensionInfo()
        {
            Enabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SIPExtensionInfo"/> class.
        /// </summary>
        /// <param name='authorizationName'>
        /// The authorization name (user name).
        /// </param>
        /// <param name='password'>
        /// The password.
        /// </param>
        public SIPExtensionInfo(string extensionId, string authorizationName, string password) : this()
        {
            ID = extensionId;
            AuthorizationName = authorizationName;
            Password = password;
        }

        public SIPExtensionInfo(string extensionId, string authorizationName, string password, bool enable) : this(extensionId, authorizationName, password)
        {
            Enabled = enable;
        }

        /// <summary>
        /// The data annotations require a value and limit the authorization name to 100 characters
        /// when the object is validated; the constructors do not check them.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(100)]
        public string AuthorizationName { get; set; }

        [DataMember]
        [Encrypt]
        public string Password { get; set; }

        [DataMember]
        public string LastIPAddress { get; set; }

        [DataMember]
        public string UserAgentName { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Two extensions are equal when both are SIPExtensionInfo and their IDs are equal,
        /// whatever their password or other settings.
        /// </summary>
        public override bool Equals(Object obj)
        {
            SIPExtensionInfo info = obj as SIPExtensionInfo;
            return (info != null && ID == info.ID);
        }

        public override int GetHashCode()
        {
			// Without an ID, the hash falls back to the object's default hash.
			if (ID != null)
			{
				return ID.GetHashCode();
			}
            return base.GetHashCode();
        }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string UserID { get; set; }
    }
}
