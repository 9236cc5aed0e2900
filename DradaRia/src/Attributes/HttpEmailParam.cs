/*
 * Supplies an HTTP parameter attribute whose example value is an installation email address. The
 * static constructor asks the GUI service over a WCF channel for the installation details once per
 * process. It uses the company email when both the details and the email are non-null, and a fixed
 * sample address otherwise.
 */
using VeltaBex.Config.User;
using VeltaBex.GUI;
using GarmeNia.WCF;

namespace DradaRia.Attributes
{
    public class HttpEmailParam : HttpParam
    {
        /// <summary>
        /// The static constructor has already run by the time this base call is evaluated, so the
        /// fetched address is passed as the example value.
        /// </summary>
        public HttpEmailParam(string description, bool mandatory = false, bool xmlValueParam = false) : base(description, _exampleValue, mandatory, xmlValueParam)
        {

        }

        static HttpEmailParam()
        {
            using (var client = WCFChannelFactory.CreateChannel<IPBXGUIService>())
            {
                UserDetailsConfig userInfo = client.Service.GetInstallationDetails();

                if (userInfo != null && userInfo.CompanyEmail != null)
                {
                    _exampleValue = userInfo.CompanyEmail;
                }
                else
                {
                    _exampleValue = "test@domain.com";
                }
            }
        }

        /// <summary>
        /// Overridden to read the static field because the base setter is private.
        /// </summary>
        public override string ExampleValue
        {
            get
            {
                return _exampleValue;
            }
        }

        private static string _exampleValue;
    }
}
