using System.Text;
using System.Web.Mvc;

namespace EltaTor
{
    /// <summary>
    /// Sends JSON as text/html unless a content type is given, so Internet Explorer does not offer
    /// the answer of a form post as a download.
    /// </summary>
    public abstract class IECompatibleJsonController : BaseController
    {
        protected override JsonResult Json(object data, string contentType, Encoding contentEncoding, JsonRequestBehavior behavior)
        {
            return base.Json(data, contentType ?? "text/html", contentEncoding, behavior);
        }
    }
}
