using System;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This attribute can is used to describe an GartaTor command parameter or a notification parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HttpParam : Attribute
    {
        /// <summary>
        /// Gets the description of the parameter
        /// </summary>
        public String Description { get; private set; }
        /// <summary>
        /// Gets true if value of this parameter has to be set in GartaTor command or notification.
        /// </summary>
        public Boolean Mandatory { get; private set; }
        /// <summary>
        /// Gets an example value for the parameter.
        /// </summary>
        public virtual String ExampleValue { get; private set; }
        /// <summary>
        /// Gets true if this parameter will be used as xml value parameter when serializing the command or notification class to GartaTor.
        /// </summary>
        public Boolean XmlValueParam { get; private set; }

        /// <summary>
        /// Creates a default instance of the HttpParam class.
        /// </summary>
        public HttpParam() { }

        /// <summary>
        /// Creates an instance of the HttpParam class.
        /// </summary>
        /// <param name="description">Description of the parameter</param>
        /// <param name="exampleValue">An exmaple value for the parameter.</param>
        /// <param name="mandatory">Set to true if parameter has to be specified in an GartaTor command, set it to false otherwise.</param>
        /// <param name="xmlValueParam">Set to true if this parameter have to be used as XML parameter when serializing a command or notification class to GartaTor.</param>
        public HttpParam(string description, string exampleValue, bool mandatory = false, bool xmlValueParam = false)
        {
            // The base ExampleValue setter is private, so a derived class that overrides the
            // getter must supply its own value; HttpEmailParam does both.
            ExampleValue = exampleValue;
            Mandatory = mandatory;
            XmlValueParam = xmlValueParam;
            Description = description;
        }

        /// <summary>
        /// This class is used to specify properties with email parameter type.
        /// </summary>
        public class HttpEmailParam : HttpParam
        {
            private static string _exampleValue;
            static HttpEmailParam()
            {
                // Any failure inside a static constructor surfaces as a
                // TypeInitializationException, and that type stays unusable for the rest of the
                // AppDomain.
                try
                {
                using (var client = GarmeNia.WCF.WCFChannelFactory.CreateChannel<GUI.IPBXGUIService>())
                {
                    var details = client.Service.GetInstallationDetails();
                    if (details != null && details.CompanyEmail != null)
                        _exampleValue = details.CompanyEmail;
                    else
                        _exampleValue = "test@domain.com";
                }
                }
                catch (Exception)
                {
                    _exampleValue = "test@domain.com";
                }
            }

            /// <summary>
            /// Creates an instance of the HttpEmailParam class.
            /// </summary>
            /// <param name="description">Description of the parameter</param>
            /// <param name="mandatory">Set to true if parameter has to be specified in an GartaTor command, set it to false otherwise.</param>
            /// <param name="xmlValueParam">Set to true if this parameter have to be used as XML parameter when serializing a command or notification class to GartaTor.</param>
            public HttpEmailParam(string description, bool mandatory = false, bool xmlValueParam = false)
                : base(description, _exampleValue, mandatory, xmlValueParam)
            { }

            /// <summary>
            /// Gets the company email address of the PBX or the test@domain.com if it cannot be read.
            /// </summary>
            public override string ExampleValue
            {
                // This overrides the getter so the example is the value read in the static
                // constructor, not whatever reached the base constructor.
                get
                {
                    return _exampleValue;
                }
            }
        }
    }
}
