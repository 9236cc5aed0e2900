using System.Runtime.Serialization;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// A command's category describes what that command interacts with in the PBX.
    /// </summary>
    [DataContract]
    public enum CommandCategory
    {
        /// <summary>
        /// Commands that interact with the API extension. 
        /// </summary>
        [EnumMember]
        ApiExtension,

        /// <summary>
        /// Commands that can control an established call.
        /// </summary>
        [EnumMember]
        ThirdPartyCallControl,

        /// <summary>
        /// Commands that can set (permanently or temporarily) the system's configurations.
        /// </summary>
        [EnumMember]
        SystemConfiguration,

        /// <summary>
        /// Commands that can set (permanently or temporarily) the system's routing.
        /// </summary>
        [EnumMember]
        Routing,

        /// <summary>
        /// Commands that can pull out reports from the server.
        /// </summary>
        [EnumMember]
        Reporting,

        /// <summary>
        /// Miscellaneous commands
        /// </summary>
        [EnumMember]
        Misc
    }
}
