/*
 * MVC endpoint that builds an EmailConfig from submitted form fields and runs a test send through
 * the email GUI service over WCF, returning the service's text result as JSON.
 */
using System;
using System.Web.Mvc;
using System.ServiceModel;
using EltaTor;
using VeltaBex.Config.Email;

namespace TalnoTro.GUI
{
    [ControllerExport("EmailTest")]
    class EmailTestController : BaseController
    {
        private IEmailGUIService _guiService;

        /// <summary>
        /// Creates the WCF service proxy once for each controller instance.
        /// </summary>
        public EmailTestController()
        {
            if (_guiService == null)
            {
                _guiService = CreateWCFService<IEmailGUIService>();
            }
        }

        public JsonResult TestEmail(FormCollection formCollection)
        {
            JsonResult jsonResult = new JsonResult();
            // Port stays -1 if the form value cannot be converted; a missing value converts to 0.
            int port = -1;
            string username = formCollection["UserName"] ?? string.Empty;
            // The password arrives encrypted from the form and is decrypted here; a missing field
            // is treated as an empty string.
            string password = GarmeNia.Encryption.SymmetricEncryptor.Decrypt(formCollection["Password"] ?? string.Empty);
            try
            {
                port = Convert.ToInt32(formCollection["Port"]);
            }
            catch (Exception)
            { }
            // Enum.Parse runs outside any try block, so a missing or unknown AuthenticationType or
            // SSLType throws from the action.
            EmailConfig emailConfig = new EmailConfig(formCollection["SMTPServerName"], port, 
                (AuthenticationType)Enum.Parse(typeof(AuthenticationType), formCollection["AuthenticationType"]), (SSLType)Enum.Parse(typeof(SSLType), formCollection["SSLType"]),
                username, password, formCollection["DefaultSenderAddress"], formCollection["ID"]);
            try
            {
                string result = _guiService.EmailTest(emailConfig);
                jsonResult.Data = new Success<string>(result);
            }
            catch (Exception)
            {
                // Any failure of the test call, not only a timeout, is reported as a Success
                // wrapper holding the text "TimeOut".
                jsonResult.Data = new Success<string>("TimeOut");
            }
            return jsonResult;
        }
    }
}
