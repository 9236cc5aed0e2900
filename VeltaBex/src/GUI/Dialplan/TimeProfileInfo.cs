using System.Linq;
using System.Runtime.Serialization;
using VeltaBex.Config.TimeProfiles;

namespace VeltaBex.GUI.Dialplan
{
    /// <summary>
    /// Defines basic Time Profile properties used in the Dial Plans configurators.
    /// </summary>
    [DataContract]
    public class TimeProfileInfo
    {
        /// <summary>
        /// Gets the ID of the Time Profile.
        /// </summary>
        [DataMember]
        public string Id { get; private set; }
        /// <summary>
        /// Gets the name of the Time Profile.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }
        /// <summary>
        /// Gets the description of the Time Profile.
        /// </summary>
        [DataMember]
        public string Description { get; private set; }

        /// <summary>
        /// Initializes a new istance.
        /// </summary>
        /// <param name="id">The ID of the Time Profile.</param>
        /// <param name="name">The name of the Time Profile.</param>
        /// <param name="desc">The description of the Time Profile.</param>
        public TimeProfileInfo(string id, string name, string desc)
        {
            // Immutable after construction, apart from data contract deserialization.
            this.Id = id;
            this.Name = name;
            this.Description = desc;
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="profile">The time profile to copy the properties from.</param>
        /// <returns>The new instance.</returns>
        public static TimeProfileInfo FromTimeProfile(TimeProfile profile)
        {
            // Throws if profile is null.
            return new TimeProfileInfo(profile.ID, profile.ProfileName, profile.Description);
        }
    }
}
