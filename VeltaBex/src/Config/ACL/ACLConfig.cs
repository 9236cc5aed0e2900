using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;

namespace VeltaBex.Config.ACL
{
    /// <summary>
    /// Represents an ACL profile in the system
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class ACLConfig : EventArgs, IBaseEntityConfig
    {
        /// <summary>
        /// The unique identifier of the ACL profile.
        /// </summary>
        [DataMember]
        public string ID { get; set; }
        /// <summary>
        /// Name and description of the profile.
        /// </summary>
        [DataMember]
        public string ProfileName { get; set; }
        /// <summary>
        /// Permission to configure the PBX by API too.
        /// </summary>
        [DataMember]
        public bool ConfigureThroughAPI { get; set; }
        /// <summary>
        /// Permission to access PBX configuration screens.
        /// </summary>
        [DataMember]
        public bool AllowAccessToGUI { get; set; }

        /// <summary>
        /// Permission to control calls
        /// </summary>
        [DataMember]
        public bool AllowCallControl { get; set; }

        /// <summary>
        /// Call control profile
        /// </summary>
        [DataMember]
        public string CallControlProfile { get; set; }

        /// <summary>
        /// the addressbook sources which the user allowed
        /// </summary>
        [DataMember]
        public List<string> AllowedAddressbookProviderIds { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACLConfig"/> class.
        /// </summary>
        public ACLConfig()
        {
            // Every new profile gets a fresh generated ID, so two default-built profiles never
            // share one.
            ID = UniqueIdGenerator.GenerateId();
            // Starts as an empty list, so a new profile allows no address book sources until some
            // are added.
            AllowedAddressbookProviderIds = new List<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACLConfig"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the ACL profile.</param>
        /// <param name="profileName">Name and description of the profile.</param>
        /// <param name="allowAccessToGUI">if set to <c>true</c> [allow access to GUI].</param>
        /// <param name="allowCallControl">if set to <c>true</c> [allow call control].</param>
        /// <param name="configureThroughAPI">if set to <c>true</c> [configure through API].</param>
        /// <param name="callControlProfile">The call control profile.</param>
        public ACLConfig(string id, string profileName, bool allowAccessToGUI, bool allowCallControl, bool configureThroughAPI, string callControlProfile)
        {
            // The caller's id is taken as given, for example one of the ACLConfigDefaultProfileIDs
            // values.
            ID = id;
            ProfileName = profileName;
            AllowAccessToGUI = allowAccessToGUI;
            // Overwritten two lines below by allowCallControl, so the final value of
            // AllowCallControl is always allowCallControl.
            AllowCallControl = allowAccessToGUI;
            CallControlProfile = callControlProfile;
            AllowCallControl = allowCallControl;
            ConfigureThroughAPI = configureThroughAPI;
            AllowedAddressbookProviderIds = new List<string>();
        }
    }

    /// <summary>
    /// Default ids.
    /// </summary>
    public class ACLConfigDefaultProfileIDs
    {
        /// <summary>
        /// Admin profile id
        /// </summary>
        public const string AdminProfile = "007";
        /// <summary>
        /// Standard user profile id
        /// </summary>
        public const string StandardUserProfile = "008";
    }
}
