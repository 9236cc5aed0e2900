using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenvoNo.GUI.Composer
{
    /// <summary>
    /// Set of parameters sent to the composer window on its opening.
    /// </summary>
    [DataContract]
    public class ComposerGUIModel
    {
        /// <summary>
        /// Gets the user infos.
        /// </summary>
        /// <value>
        /// The user ids.
        /// </value>
        [DataMember]
        public List<UserInfo> UserInfos { get; private set; }

        /// <summary>
        /// Gets the email providers.
        /// </summary>
        /// <value>
        /// The email providers.
        /// </value>
        [DataMember]
        public Dictionary<string, string> EmailProviderSources { get; private set; }

        /// <summary>
        /// SMS provider sources, keyed like EmailProviderSources.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> SmsProviderSources { get; private set; }

        /// <summary>
        /// Original message source
        /// </summary>
        [DataMember]
        public string Source { get; set; }

        /// <summary>
        /// Original message target
        /// </summary>
        [DataMember]
        public string Destination { get; set; }

        /// <summary>
        /// Original message type
        /// </summary>
        [DataMember]
        public string MessageType { get; set; }

        /// <summary>
        /// Collections start empty so the view never gets null lists. The private setters are still
        /// set by DataContract deserialization.
        /// </summary>
        public ComposerGUIModel()
        {
            UserInfos = new List<UserInfo>();
            EmailProviderSources = new Dictionary<string, string>();
            SmsProviderSources = new Dictionary<string, string>();
        }
    }
}
