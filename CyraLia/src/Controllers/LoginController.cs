using System.Web.Mvc;
using System.Web.Security;
using EltaTor.Internal;
using GarmeNia;
using GarmeNia.WCF;

namespace CyraLia.Controllers
{
    /// <summary>
    /// The sign-in page (forms authentication's loginUrl): checks the user through the
    /// IAuthenticationManager WCF service and sets the forms-auth cookie; the password is changed
    /// through the same service.
    /// </summary>
    public class LoginController : Controller
    {
        [AllowAnonymous]
        public ActionResult Index(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [AllowAnonymous, HttpPost]
        public ActionResult Index(string username, string password, string returnUrl)
        {
            LoginResult result;
            using (var client = WCFChannelFactory.CreateChannel<IAuthenticationManager>())
            {
                result = client.Service.Authenticate(new LoginCredentials { Username = username, Password = password, IpAddress = Request.UserHostAddress });
            }
            if (result != null && result.Success)
            {
                FormsAuthentication.SetAuthCookie(username, false);
                return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : Url.Content("~/"));
            }
            ViewBag.ReturnUrl = returnUrl;
            ViewBag.Message = "Wrong username or password.";
            return View();
        }

        public ActionResult ChangePassword()
        {
            return View();
        }

        [HttpPost]
        public ActionResult ChangePassword(string oldPassword, string newPassword)
        {
            using (var client = WCFChannelFactory.CreateChannel<IAuthenticationManager>())
            {
                ViewBag.Message = client.Service.ChangePassword(User.Identity.Name, oldPassword, newPassword) ? "Password changed." : "Password not changed.";
            }
            return View();
        }
    }
}
