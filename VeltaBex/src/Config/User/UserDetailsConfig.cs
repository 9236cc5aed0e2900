/*
 * Holds the user's contact details and the store that persists them: UserDetailsConfigStore is
 * exported through MEF as IUserDetailsConfigStore and only supplies its logger name and the config
 * name "UserDetailsSettings" to the generic store base.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.Config.User
{
    [ConfigClass(AllField = true)]
    [DataContract]
    public class UserDetailsConfig:EventArgs, IConfig
    {
        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string PhoneNum { get; set; }
        
        [DataMember]
        public string CompanyEmail { get; set; }

        [DataMember]
        public String Country { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }        

        public UserDetailsConfig()
        {
        }

        public UserDetailsConfig(string company, string phoneNum, string companyEmail, String country, string lastName, string firstName)
        {
            this.Company = company;
            this.PhoneNum = phoneNum;
            this.CompanyEmail = companyEmail;
            this.Country = country;
            this.LastName = lastName;
            this.FirstName = firstName;            
        }
        /// <summary>
        /// Marked as a required attribute for the config library and carries no DataMember; neither
        /// constructor sets it.
        /// </summary>
        [ConfigField(IsAttribute = true, IsRequired = true)]
        public string ConfigVersion { get; set; }
    }

    /// <summary>
    /// MEF supplies this internal store wherever IUserDetailsConfigStore is imported.
    /// </summary>
    [Export(typeof(IUserDetailsConfigStore))]    
    internal class UserDetailsConfigStore:AbstractConfigStore<UserDetailsConfig>, IUserDetailsConfigStore
    {
        protected override string LoggerName
        {
            get { return "VeltaBex.UserDetailsConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "UserDetailsSettings";  }
        }
    }
}
