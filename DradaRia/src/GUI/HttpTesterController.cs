/*
 * Drives the HTTP API tester page. Index lists request-capable commands sorted by category, then
 * by name. HttpRequest turns the posted form, minus the response XML field, into a query string.
 * It then runs that query through the GUI service as the logged-in user and shows the full request
 * URL together with the result.
 */
namespace DradaRia.GUI
{
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Mvc;
    using DradaRia.GUI.Model;
    using VeltaBex;
    using VeltaBex.GartaTor;
    using EltaTor;

    [ControllerExport(Name)]
    public class HttpTesterController : BaseController
    {
        public const string Name = "HttpTester";
        public const string ResponseXmlId = "responseXml";

        private IHttpGUIService guiService;

        public HttpTesterController()
        {
            this.guiService = this.CreateWCFService<IHttpGUIService>();
        }

        public ActionResult Index(string selectedCommand)
        {
            var commands = guiService.GetCommandInfos().Where(
                c => c.RequestSupported).ToList();
            commands.Sort(CompareCommandInfoByCategory);
            var model = new HttpTesterModel()
            {
                ApiExtensions = this.guiService.GetApiExtensions(),
                Commands = commands,
                SelectedCommand = selectedCommand,
            };
            return View("~/GUI/Views/HttpTester/Index.cshtml", model);
        }

        /// <summary>
        /// Categories are compared by their underlying order first; within one category, names are
        /// compared ordinally, so "Zeta" sorts before "alpha".
        /// </summary>
        private static int CompareCommandInfoByCategory(CommandInfo x, CommandInfo y)
        {
            if (x.Category == y.Category)
            {
                return string.Compare(x.Name, y.Name, System.StringComparison.Ordinal);
            }
            if (x.Category < y.Category)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Input validation is off so the posted response XML can contain markup.
        /// </summary>
        [ValidateInput(false)]
        public ActionResult HttpRequest(FormCollection postCollection)
        {
            string postParamsLog = "";
            string xmlResponse = postCollection[ResponseXmlId];
            if (!string.IsNullOrEmpty(xmlResponse))
            {
                // HTML-decodes the XML and removes all CR, LF and tab characters so it is passed
                // as a single line.
                xmlResponse = Regex.Replace(System.Net.WebUtility.HtmlDecode(xmlResponse), @"\r\n?|\n|\t", "");
            }
            var model = new DradaRia.GUI.Model.TestRequestModel();
            model.PostParams = postParamsLog;
            string query = this.GenerateFormUrlEncodedData(postCollection);
            model.Request = guiService.GetApiAddress() + "?" + query;
            model.Response = guiService.SendTestRequest(query, xmlResponse, this.User.Identity.Name);
            return View("~/GUI/Views/HttpTester/TestRequestView.cshtml", model);
        }

        /// <summary>
        /// Keys are written as they are and only values are URL-encoded. For example, a="x y" plus
        /// responseXml gives "a=x+y", and the trailing '&amp;' is trimmed.
        /// </summary>
        private string GenerateFormUrlEncodedData(FormCollection formCollection)
        {
            string data = "";
            foreach (var key in formCollection.AllKeys)
            {
                if (key == ResponseXmlId) continue;
                var encodedValue = HttpUtility.UrlEncode(formCollection[key]);
                data += string.Format("{0}={1}&", key, encodedValue);
            }

            return data.Trim('&');
        }
    }
}
