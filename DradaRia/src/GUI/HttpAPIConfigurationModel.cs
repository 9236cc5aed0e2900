namespace DradaRia.GUI
{
    using System.ComponentModel.DataAnnotations;
    using VeltaBex.Config;
    using VeltaBex.Config.HTTP;
    using VeltaBex.GUI.ConfigGenerator;
    using EltaTor.ConfigGenerator.Attributes;

    /// <summary>
    /// Settings form model for the HTTP API. Page and Group sit only on the first property of each
    /// section; the following properties carry neither. Allow and Deny hold multi-line text, one
    /// address with mask per line. The Range attribute limits RequestTimeoutInterval to whole
    /// seconds from 1 to 60, so a value of 0 fails validation.
    /// </summary>
    internal class HttpAPIConfigurationModel : IBaseConfig, IConfigModel
    {
        /// <summary>
        /// Notification url for route interception.
        /// </summary>
        [Page("General")]
        [Display(
            Name = "Route interception URL",
            Description = "You can override the default routing behavior by specifying an GartaTor response. A route interception request is sent to this URL. The script located at this URL can respond with an GartaTor response to override the default dialplan rules for this call.")]
        [Group("Global notifications", "The HTTP API will use these specified URLs to issue notification requests about system events. The responses given to these requests can modify the behavior of the system.")]
        public string RoutingInterceptionUrl { get; set; }

        /// <summary>
        /// Notification url for call state changes.
        /// </summary>
        [Display(
            Name = "Call changed URL",
            Description = "The PBX will issue a request every time there is a state change among the calls in the system. You can use these requests to log call events or to modify ongoing calls by specific responses. (e. g. hangup call, play a sound etc.)")]
        public string SessionChangedUrl { get; set; }

        /// <summary>
        /// This notification will be sent out when the response sent to a route interception is invalid.
        /// </summary>
        [Display(
            Name = "Error occured URL",
            Description = "The PBX will issue a request to this URL if the response sent to a route interception is invalid.")]
        public string ErrorOccuredUrl { get; set; }

        /// <summary>
        /// The HTTP API advanced settings. Network and security related settings.
        /// </summary>
        [Page("Advanced")]
        [Group("Network settings", "Please specify the network related settings of the HTTP API.")]
        [Display(
            Name = "Listen address",
            Description = "Address and port where the HTTP API service will listen.")]
        public string ListenAddress { get; set; }

        /// <summary>
        /// A list of IP addresses which can send requests.
        /// </summary>
        [DataType("TextArea")]
        [Display(
            Name = "Allowed Addresses",
            Description = "Addresses with mask allowed to send HTTP requests to API.")]
        public string Allow { get; set; }

        /// <summary>
        /// A list of IP addresses which can not send requests.
        /// </summary>
        [Display(
            Name = "Denied addresses",
            Description = "Addresses with mask implicitly denied to send HTTP requests to API.")]
        [DataType("TextArea")]
        public string Deny { get; set; }

        /// <summary>
        /// HTTP API usage of user authentication.
        /// </summary>
        [Display(
            Name = "Enable office user authentication",
            Description = "Enable office user authentication will forbid any requests sent without username or password, or authenticated users without API use rights. When authentication is enabled, users who intended to use HTTP API must be configured in its security profile to allow to configure the PBX through the API.")]
        public bool UserAuth { get; set; }

        /// <summary>
        /// HTTP API request time limit,
        /// </summary>
        [Range(1, 60)]
        [Display(
            Name = "Request timeout interval",
            Description = "HTTP request absolute send timeout in seconds.")]
        public int RequestTimeoutInterval { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Enabled.
        /// </summary>
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Only Enabled gets a starting value. The strings and Header stay null, UserAuth false and
        /// RequestTimeoutInterval 0 until they are set.
        /// </summary>
        public HttpAPIConfigurationModel()
        {
            // A new configuration starts with the HTTP API switched on.
            this.Enabled = true;
        }

        /// <summary>
        /// Gets or sets Header.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
