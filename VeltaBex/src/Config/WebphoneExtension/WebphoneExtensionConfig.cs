/*
 * Settings of one web-phone extension: its ID, password and login requirement, the linked user,
 * its type and the last IP address it used. The Password carries the Encrypt attribute.
 */
using System;
using System.Runtime.Serialization;
using GarmeNia.Encryption;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.WebphoneExtension
{
    [ConfigClass()]
    [DataContract()]
    public class WebphoneExtensionConfig:EventArgs, IBaseUserExtensionConfig    
    {
        /// <summary>
        /// Both flags start true, so a new extension needs a login and is active until changed.
        /// </summary>
        public WebphoneExtensionConfig()
        {
            RequireLogin = true;
            Enabled = true;
        }

        [DataMember()]
        public string ID
        {
            get;
            set;
        }

        [DataMember()]
        [Encrypt()]
        public string Password
        {
            get;
            set;
        }

        [DataMember()]
        public bool RequireLogin
        {
            get;
            set;
        }
        
        [DataMember()]
        public string UserID
        {
            get;
            set;
        }
        [DataMember()]
        public bool Enabled
        {
            get;
            set;
        }

        [DataMember()]
        public WebphoneExtensionType WebphoneExtensionType
        {
            get;
            set;
        }

        [DataMember()]
        public string LastIPAddress
        {
            get;
            set;
        }
        
    }


}
