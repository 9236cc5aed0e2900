namespace VeltaBex.Config.SIP
{
    /// <summary>
    /// Represents the SIP extension security properties
    /// </summary>
    public interface ISIPExtensionInfo : IBaseConfig
    {
        /// <summary>
        /// Values used to authenticate the extension and the details of its last registration.
        /// </summary>
        string AuthorizationName { get; set; }
        string Password { get; set; }
        string LastIPAddress { get; set; }
        string UserAgentName { get; set; }
    }
}
