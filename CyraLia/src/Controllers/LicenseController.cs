/*
 * Handles license activation and is open to anonymous users. GET Index reads the current license
 * through the license manager WCF service and shows either the activated state or the activation
 * form. POST Index activates by posting the serial and system id to an activation server or, for
 * email activation, shows the codes to send. ManualActivation applies a code entered by hand.
 * Every path stores the result with SetLicense and then rereads the license state. It never trusts
 * the server reply alone, and the private Show helpers only set the icon and text template before
 * picking a view.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using EltaTor;

using CyraLia.Models;

namespace CyraLia.Controllers
{
    [AllowAnonymous]
    public class LicenseController : BaseController
    {
        private EltaTor.Internal.ILncManager lncManager;

        public LicenseController()
            : base()
        {
            lncManager = this.CreateWCFService<EltaTor.Internal.ILncManager>();
        }
        
        public ActionResult Index()
        {
            EltaTor.Internal.LicenseInfo license = lncManager.GetLicenseInfo();

            LicenseModel model = new LicenseModel()
            {
                SerialNumber = license.SerialNumber,
                SystemId = license.SystemID
            };

            // Any state other than Activated sends the user to the activation form.
            if (license.LicenseState == GarmeNia.License.LicenseState.Activated)
            {
                return ShowActivated(model, false);
            }
            else
            {
                return Upgrade(model);
            }
        }

        /// <summary>
        /// When called from Index the model is already filled in; a null model is rebuilt from the
        /// current license so the form still shows serial and system id.
        /// </summary>
        public ActionResult Upgrade(LicenseModel model)
        {
            if (model == null)
            {
                EltaTor.Internal.LicenseInfo license = lncManager.GetLicenseInfo();
                //if no parameter is provided it will show the licensedisplay
                model = new LicenseModel()
                {
                    SerialNumber = license.SerialNumber,
                    SystemId = license.SystemID,
                    TextTemplate = "Activation"
                };

                

            }

            //Activation ot the OzBox
            model.TextTemplate = "Activation";
            return ShowIndex(model);
        }

        private ActionResult ShowIndex(LicenseModel model)
        {
            // Authenticated and anonymous users get different registration views for the same
            // model.
            string view = this.User.Identity.IsAuthenticated ? "Registration" : "RegistrationAnonim";

            return View(view, model);
        }

        [HttpPost]
        public ActionResult Index(LicenseModel licenseModel)
        {
            licenseModel.Posted = true;

            // A blank serial redisplays the activation form with Posted set, instead of contacting
            // the server.
            if (string.IsNullOrWhiteSpace(licenseModel.SerialNumber))
            {
                return ShowActivation(licenseModel);
            }

            EltaTor.Internal.LicenseInfo license = lncManager.GetLicenseInfo();
            string serialNumber = licenseModel.SerialNumber.Trim();

            if (licenseModel.ActivationType == ActivationType.Internet)
            {
                try
                {
                    string activationCode = HTTPActivation(serialNumber, license.SystemID);

                    if (!ValidActivationResponse(activationCode))
                    {
                        licenseModel.Response = activationCode;
                        return this.ShowConnectionError(licenseModel);
                    }

                    // A reply containing '[' is treated as an error message from the server rather
                    // than an activation code.
                    if (activationCode.IndexOf('[') != -1)
                    {
                        licenseModel.Response = activationCode;
                        return this.ShowInvalidActivationCode(licenseModel);
                    }

                    licenseModel.ActivationCode = activationCode;

                    // Stores the code and then rereads the license, so success is decided by the
                    // license manager's resulting state.
                    lncManager.SetLicense(serialNumber, activationCode);
                    license = lncManager.GetLicenseInfo();

                    if (license.LicenseState == GarmeNia.License.LicenseState.Activated)
                    {
                        return ShowActivated(licenseModel, true);
                    }
                    else
                    {
                        return this.ShowInvalidActivationCode(licenseModel);
                    }
                }
                catch (Exception)
                {
                    return this.ShowConnectionError(licenseModel);
                }
            }
            else
            {
                // Email activation needs no server call; it shows the stored activation code and
                // system id, trimmed, for the user to send.
                licenseModel.ActivationCode = license.ActivationCode.Trim();
                licenseModel.SystemId = license.SystemID.Trim();
                return ShowEmailActivation(licenseModel);
            }
        }

        /// <summary>
        /// Rejects replies that look like a web or XML page, such as a proxy or error page, because
        /// a real activation code is plain text. For example, "&lt;!DOCTYPE html&gt;..." fails the
        /// second check. The checks use ordinal, case-sensitive matching.
        /// </summary>
        private bool ValidActivationResponse(string response)
        {
            if (response.Contains("<head>"))
            {
                return false;
            }

            if (response.Contains("DOCTYPE"))
            {
                return false;
            }

            if (response.Contains("<?xml"))
            {
                return false;
            }
            
            if (response.IndexOf("<html", StringComparison.Ordinal) != -1)
            {
                return false;
            }
            
            return true;
        }

        [HttpPost]
        public ActionResult ManualActivation(LicenseModel licenseModel)
        {
            licenseModel.Posted = true;

            // Invalid input goes back to the screen the user came from: the email form for email
            // activation, otherwise the connection-error screen that hosts manual entry.
            if (!ModelState.IsValid)
            {
                if (licenseModel.ActivationType == ActivationType.Email)
                {
                    return ShowEmailActivation(licenseModel);
                }
                else
                {
                    return this.ShowConnectionError(licenseModel);
                }
            }

            // Only the serial is trimmed here; the activation code is passed as entered.
            this.lncManager.SetLicense(licenseModel.SerialNumber.Trim(), licenseModel.ActivationCode);
            EltaTor.Internal.LicenseInfo license = this.lncManager.GetLicenseInfo();

            if (license.LicenseState != GarmeNia.License.LicenseState.Activated)
            {
                this.ModelState.AddModelError(string.Empty, "The activation code is invalid.");
                return this.ShowInvalidActivationCode(licenseModel);
            }

            return ShowActivated(licenseModel, true);
        }

        private ActionResult ShowActivation(LicenseModel model)
        {
            model.TextTemplate = "Activation";
            return ShowResult(model);
        }

        private ActionResult ShowConnectionError(LicenseModel model)
        {
            model.Image = "warning_icon.png";
            model.TextTemplate = "ConnectionError";
            return ShowResult(model);
        }

        private ActionResult ShowInvalidActivationCode(LicenseModel model)
        {
            model.Image = "error_icon.png";
            model.TextTemplate = "InvalidActivationCode";
            return ShowResult(model);
        }

        /// <summary>
        /// posted selects the layout. After a submit the ActivationLayout result view is used,
        /// while the GET path reuses the registration view with the success template.
        /// </summary>
        private ActionResult ShowActivated(LicenseModel model, bool posted)
        {
            model.Image = "successful_icon.png";
            model.TextTemplate = "Activated";

            if (posted)
            {
                return ShowResult(model);
            }
            else
            {
                return this.ShowIndex(model);
            }
        }

        private ActionResult ShowEmailActivation(LicenseModel model)
        {
            model.TextTemplate = "Email";

            return ShowResult(model);
        }

        private ActionResult ShowResult(LicenseModel model)
        {
            return View("ActivationLayout", model);
        }

        public ActionResult LicenseExpired()
        {
            return View();
        }

        private string HTTPActivation(string serialId, string hardwareId)
        {
            // The server address comes from the ActivationServerUrl app setting, with a built-in
            // default when it is absent.
            string url = System.Configuration.ConfigurationManager.AppSettings["ActivationServerUrl"] ?? "http://activation.example/?owpn=376";
            // The form body carries the serial, the system id, the executing assembly version
            // prefixed with "v", the current tick count (different on each call) and the
            // URL-encoded OS name.
            string postData = "smsSerial=" + serialId + "&smsSysId=" + hardwareId + "&smsVersion=v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + "&check=" + DateTime.Now.Ticks +
                              "&osVersion=" + System.Web.HttpUtility.UrlEncode(CyraLia.Util.OSInfo.Name);

            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            request.KeepAlive = false;
            request.SendChunked = false;
            // The timeout is 10000 ms, i.e. 10 seconds; a timeout throws and the caller reports it
            // as a connection error.
            request.Timeout = 10000;

            // The writer must be disposed before GetResponse so the body is flushed and the
            // request completes.
            using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
            {
                sw.Write(postData);
            }

            using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
            using (StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
