/*
 * Serves the public side of an embedded webphone button, plus admin helpers. A host page loads Js,
 * whose script draws an online or offline image into the page's div. A click logs itself through
 * BrowserClientButtonClicked and opens a popup: the Client phone page, the ShowQuestion form while
 * visitor answers are missing, or the offline message form. Answers posted to QuestionResult are
 * kept in a cookie that ShouldShowQuestion and Client read back. GenerateCode builds the snippet
 * that loads Js, and TestWebphone shows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using VelneZa.Config;
using VelneZa.GUI.Models;
using VeltaBex.GUI;
using EltaTor;
using log4net;

using VelneZa.Client.Call;
using VelneZa.GUI.ConfigForms.Webphone;
using System.Reflection;


namespace VelneZa.GUI.ConfigForms.Webphone {
  [ControllerExport(Name)]
  class WebphoneVisitorController : BaseController {
    public const string Name = "WebphoneVisitor";
    /// <summary>
    /// Cookie whose values map input field names to the visitor's answers; written by
    /// QuestionResult and read by ShouldShowQuestion and Client.
    /// </summary>
    private const string CookieName = "phone_system_xe";
    private IWebphoneGUIService guiService;
    private IPBXGUIService pbxGUIService;
    #region Construction
    public WebphoneVisitorController() {
      this.guiService = CreateWCFService<IWebphoneGUIService>();
      this.pbxGUIService = CreateWCFService<IPBXGUIService>();
    }
    #endregion
    #region Actions
    #region side effect free
    [AllowAnonymous]
    [WebphoneAnonymus]
    public ActionResult Test() {
        return new EmptyResult();
    }

    [AllowAnonymous]
    [WebphoneAnonymus]
    public ActionResult Js(string id) {
      // An unknown id returns null, which leaves the response body empty.
      var webphone = guiService.Get(id);
      if (webphone == null) return null;
      int windowWidth = 0;
      int windowHeight = 0;
      string type;

      // Popup size and popup action (type) go together: 700 by 500 for the question form;
      // otherwise 270 wide, 350 high for click-to-call and 500 high for every other type.
      if (ShouldShowQuestion(id)) {
          type = "ShowQuestion";
          windowWidth = 700;
          windowHeight = 500;
      } else {
          type = "Client";

          switch (webphone.WebphoneType) {
              case VelneZa.Config.WebphoneType.ClickToCall:
                  windowWidth = 270;
                  windowHeight = 350;
                  break;
              case VelneZa.Config.WebphoneType.DTMFWebphone:
                  windowWidth = 270;
                  windowHeight = 500;
                  break;
              case VelneZa.Config.WebphoneType.DeveloperFriendly:
                  windowWidth = 270;
                  windowHeight = 500;
                  break;
              default:
                  windowWidth = 270;
                  windowHeight = 500;
                  break;
          }

         
      }

      var retVal = new JavaScriptResult();

      // The other party's online state picks one of three scripts: the online popup, the offline
      // message popup, or a script that empties the div when offline images are hidden.
      bool isOn = guiService.IsOtherPartyOnline(id);

      string image;
      string bodyTemplate;

      if (isOn) {
          image = webphone.WebsiteUrlOnline;
          // Format placeholders: {0} id, {1} host:port, {2} referer, {3} and {4} popup size, {5}
          // image path, {6} popup action; doubled braces are literal braces for string.Format.
          bodyTemplate = @"
function returnObjById( id )
{{
    if (document.getElementById)
        var returnVar = document.getElementById(id);
    else if (document.all)
        var returnVar = document.all[id];
    else if (document.layers)
        var returnVar = document.layers[id];
    return returnVar;
}}

function takeAction(id, text)
{{
     xmlhttp=new XMLHttpRequest();
	 xmlhttp.open('GET','http://{1}/WebphoneVisitor/BrowserClientButtonClicked?webphoneId={0}&text=online',true);
     xmlhttp.send();	 
    window.open('http://{1}/WebphoneVisitor/{6}?id={0}&refererUrl={2}','_blank','width={3},height={4},resizable=yes,toolbar=0,location=0,scrollbars=0,menubar=0');return false;
}}


div = returnObjById(""WebphoneDivID-{0}"");
div.innerHTML=""<a href=\""#\""  onclick=\""takeAction('{0}', 'online')\""     ><img src='http://{1}/{5}' border=0></a><br /><div style=\""font-size:10px; width:170px; text-align:center;\"">Powered by <a style=\""font-size:10px; color:orange; font-weight:bold;\"" href=\""http://www.phone-vendor.example\"">Ozeki XE</a></div>"";";
      } else if (!webphone.DoNotDisplayOfflineImage) {
          image = webphone.WebsiteUrlOffline;
          // The offline popup always opens the message form; its wwidth and wheight query values
          // are fixed, while the window size uses {3} and {4}.
          bodyTemplate = @"
function returnObjById( id )
{{
    if (document.getElementById)
        var returnVar = document.getElementById(id);
    else if (document.all)
        var returnVar = document.all[id];
    else if (document.layers)
        var returnVar = document.layers[id];
    return returnVar;
}}

function takeAction(id, text)
{{
     xmlhttp=new XMLHttpRequest();
	 xmlhttp.open('GET','http://{1}/WebphoneVisitor/BrowserClientButtonClicked?webphoneId={0}&text=offline',true);
     xmlhttp.send();	 
window.open('http://{1}/WebphoneVisitor/ShowSendOfflineMessage?id={0}&wwidth=700&wheight=400','_blank','width={3},height={4},resizable=yes,toolbar=0,location=0,scrollbars=0,menubar=0');return false;
}}

div = returnObjById(""WebphoneDivID-{0}"");
div.innerHTML=""<a href=\""#\"" onclick=\""takeAction('{0}', 'offline')\""><img src='http://{1}/{5}' border=0></a><br /><div style=\""font-size:10px; width:170px; text-align:center;\"">Powered by <a style=\""font-size:10px; color:orange; font-weight:bold;\"" href=\""http://www.phone-vendor.example\"">Ozeki XE</a></div>"";";
      } else {
      bodyTemplate = @"
function returnObjById( id )
{{
    if (document.getElementById)
        var returnVar = document.getElementById(id);
    else if (document.all)
        var returnVar = document.all[id];
    else if (document.layers)
        var returnVar = document.layers[id];
    return returnVar;
}}


div = returnObjById(""WebphoneDivID-{0}"");
div.innerHTML = """"";

        // Returned as is, skipping the image, referer and host steps below.
        return new JavaScriptResult() {
            Script = bodyTemplate
        };
      }

      // Images outside DllResources are converted from a physical upload path to a URL path;
      // DllResources images are used unchanged.
      if (image != null && !image.Contains("DllResources"))
        image = UploadUtility.GetUrlPathFromPhysicalPath(image);

      // Without a referrer header, the id is passed as the referer.
      string referer = string.Empty;
      if (this.Request.UrlReferrer != null)
        referer = this.Request.UrlReferrer.AbsoluteUri;
      else {
        referer = id;
      }

      // host and port normally arrive in the query string that GenerateCode writes into the script
      // URL. With no host, the request host is used and the port query value is kept. With a host
      // but no port, the request's port is added: host h on a request to port 7777 gives h:7777.
      string host = this.Request.QueryString["host"];
      string port = this.Request.QueryString["port"];
      if (host == null)
        host = this.Request.Url.Host;
      else {
        if (port == null)
          port = this.Request.Url.Port.ToString();
      }
      string server_host_Port = string.Format("{0}:{1}", host, port);
      bodyTemplate=string.Format(bodyTemplate,
          id, server_host_Port, referer, windowWidth, windowHeight, image, type);      
      
      retVal.Script = bodyTemplate;
      return retVal;
    }

    /// <summary>
    /// Returns false when the line asks nothing and true when the cookie is missing. Otherwise it
    /// reports whether any configured field lacks a cookie key: fields VisitorEmail and
    /// VisitorPhoneNumber with only VisitorEmail stored leave one, so the question shows.
    /// </summary>
    private bool ShouldShowQuestion(string id) {
      var config = guiService.Get(id);
      if (config.InputFields.Count == 0) return false;
      var cookie = Request.Cookies[CookieName];
      if (cookie == null) return true;
      var fieldsNeeded = new List<string>(config.InputFields);
      foreach (var key in cookie.Values) {
        fieldsNeeded.Remove((string)key);
      }
      return fieldsNeeded.Count > 0;
    }
    #endregion
    #region side effective
    [WebphoneAnonymus]
    [AllowAnonymous]
    public ActionResult BrowserClientButtonClicked(string webphoneId, string text) {
      // Logging failures are swallowed so a visitor's click never gets an error back; the null
      // result sends an empty body.
      try {
        guiService.LogTesting(webphoneId, HttpContext.Request.UserHostAddress, text);
      } catch (Exception) {
      }
      return null;
    }

    [AllowAnonymous]
    [WebphoneAnonymus]
    public ActionResult ShowQuestion(string id, string refererUrl) {
      VelneZa.Config.WebphoneConfig webphoneSite = guiService.Get(id);
      if (webphoneSite == null) return null;

      return View("~/GUI/Views/Question.cshtml", new QuestionModel(refererUrl, id, webphoneSite.InputFields));
    }

    [WebphoneAnonymus]
    [AllowAnonymous]
    public ActionResult QuestionResult(FormCollection formCollection) {
      string id = formCollection["id"];
      string refererUrl = formCollection["refererUrl"];
      VelneZa.Config.WebphoneConfig webphoneSite = guiService.Get(id);
      if (webphoneSite == null) return new EmptyResult();

      // A fresh cookie with one-year expiry is written each time, holding only the configured
      // fields the form posted.
      var cookie = new System.Web.HttpCookie(CookieName);
      cookie.Expires = DateTime.Now.AddYears(1);

      foreach (var key in webphoneSite.InputFields) {
        string val = formCollection[key];
        if (val != null) {
          cookie.Values.Add(key, val);
        }
      }
      Response.Cookies.Add(cookie);

      // Renders the phone page directly in this response rather than redirecting.
      return Client(id, refererUrl);
    }

    [AllowAnonymous]
    [WebphoneAnonymus]
    public ActionResult ShowSendOfflineMessage(string id, int wwidth, int wheight) {
      return View("~/GUI/Views/OfflineMessageSender2.cshtml", new SendOfflineMessageModel("", id));
    }


    [AllowAnonymous]
    [WebphoneAnonymus]
    public ActionResult SendOfflineMessage(SendOfflineMessageModel offlineMessageModel) {
      // An invalid model redisplays the form with the posted values so validation messages appear.
      if (ModelState.IsValid) {

        OfflineMessageInfo offlineMessageInfo = new OfflineMessageInfo(
          offlineMessageModel.WebphoneId, offlineMessageModel.CustomerName, offlineMessageModel.SenderEmail, offlineMessageModel.MessageSubject, offlineMessageModel.MessageText);
        offlineMessageInfo.CustomerIP = string.IsNullOrEmpty(HttpContext.Request.UserHostAddress) ? "unknown" : HttpContext.Request.UserHostAddress;
        guiService.SendOfflineMessage(offlineMessageInfo);

        return View("~/GUI/Views/OfflineMessageSendResult.cshtml");
      } else {
        return View("~/GUI/Views/OfflineMessageSender2.cshtml", offlineMessageModel);
      }
    }


    [WebphoneAnonymus]
    [AllowAnonymous]
    public ActionResult CheckWebphoneState(string webphoneId) {
      var isOnline = guiService.IsOtherPartyOnline(webphoneId);
      // The wildcard CORS header lets pages on any origin poll this state; AllowGet is needed
      // because MVC refuses JSON to GET requests by default.
      Response.AddHeader("Access-Control-Allow-Origin", "*");
      return Json(new { IsOnline = isOnline }, JsonRequestBehavior.AllowGet);
    }

    [WebphoneAnonymus]
    [AllowAnonymous]
    public ActionResult Client(string id, string refererUrl) {
      var webphone = guiService.Get(id);
      if (webphone == null) return null;

      var cookie = Request.Cookies[CookieName];
      // A line with input fields serves nothing until the visitor's answers cookie exists.
      if (cookie == null && webphone.InputFields.Count > 0) return null;

      var extraInfo = new System.Xml.Linq.XElement("extraInfo");
      if (cookie != null) {
        // Only cookie keys that are configured fields become items. Each item holds the lowercased
        // key as id, the key plus a colon as display name, the cookie value and a type. For
        // example, VisitorEmail=x gives id visitoremail, displayName VisitorEmail: and type email.
        foreach (var key in cookie.Values) {
          if (webphone.InputFields.Contains((string)key)) {
            string type;
            switch ((string)key) {
              case "VisitorEmail":
                type = "email";
                break;
              case "VisitorWebsite":
                type = "website";
                break;
              case "VisitorDtmf":
              case "VisitorPhoneNumber":
              default:
                type = "text";
                break;
            }
            string display = string.Format("{0}:",key);
            extraInfo.Add(new System.Xml.Linq.XElement("item",
              new System.Xml.Linq.XAttribute("id", ((string)key).ToLower()),
              new System.Xml.Linq.XAttribute("displayName", display),
              new System.Xml.Linq.XAttribute("value", cookie.Values[(string)key]),
              new System.Xml.Linq.XAttribute("type", type)
            ));
          }
        }
      }
      string fname = null;
      // Click-to-call lines get their own page; every other type uses the DTMF page.
      switch (webphone.WebphoneType) {
          case VelneZa.Config.WebphoneType.ClickToCall:
              fname = "VelneZa.GUI.Content.ClickToCall.FlashPhone.html";
              break;
          case VelneZa.Config.WebphoneType.DTMFWebphone:
              fname = "VelneZa.GUI.Content.DtmfWebphone.FlashPhone.html";
              break;
          case VelneZa.Config.WebphoneType.DeveloperFriendly:
              fname = "VelneZa.GUI.Content.DtmfWebphone.FlashPhone.html";
              break;
          default:
              fname = "VelneZa.GUI.Content.DtmfWebphone.FlashPhone.html";
              break;
      }

      // The page is an embedded resource of this assembly, read whole as UTF-8. Its markers are
      // then replaced with the id, the request host, the HTML-encoded referer and the URL-encoded
      // extra-info XML.
      var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fname);
      {

        using (resourceStream) {
          var data = new byte[resourceStream.Length];
          resourceStream.Read(data, 0, (int)resourceStream.Length);
          var returnText = System.Text.Encoding.UTF8.GetString(data);
          returnText = returnText.Replace("_SITEGUID_", id);
          returnText = returnText.Replace("_SESSIONSERVER_", Request.Url.Host);
          returnText = returnText.Replace("_REFERERURL_", Server.HtmlEncode(refererUrl));
          returnText = returnText.Replace("_EXTRAINFO_", Server.UrlEncode(extraInfo.ToString()));
          return new ContentResult() { Content = returnText };
        }
      }
    }
    #endregion
    #region Test
    /// <summary>
    /// Unlike the visitor actions, this carries no anonymous attributes. It returns empty content
    /// for an unknown line or for an offline line that hides its offline image; otherwise it
    /// returns a heading and the embed snippet, which loads the live button.
    /// </summary>
    public ActionResult TestWebphone(string id) {
      var retVal = new ContentResult();

      var site = guiService.Get(id);
      string content = "";
      if (site != null){
		bool isOn=guiService.IsOtherPartyOnline(id);
		if (!isOn && site.DoNotDisplayOfflineImage)
		{
			content = String.Empty;
		} else {
          content =
            @"<div><h1>Test webphone</h1><label>You can test webphone functionality by clicking on the following icon.</label><br />"
            + GenerateCode(id) + "</div>";
      }
	  }

      retVal.Content = content;

      return retVal;
    }
    #endregion
    #region GenerateHtml
    /// <summary>
    /// Builds the embed snippet: {0} id, {1} host:port of the script source, and {2} and {3} as the
    /// host and port handed on to Js. The port defaults to the request's port, but the first
    /// non-secured port registered for Webphone wins, matching the http scheme of the script URL. A
    /// request on 443 with used ports 443 (secured) and 7777 gives 7777.
    /// </summary>
    private string GenerateCode(string id) {
      string template =
                  @"<!-- Webphone Button Code -->
<div id=""WebphoneDivID-{0}""> <a href=""http://www.phone-vendor.example"">VoIP call by Ozeki Phone System XE</a></div>
<script type=""text/javascript"" src=""http://{1}/WebphoneVisitor/js?id={0}&host={2}&port={3}""></script>
<!-- END Webphone Button Code -->";

      int port = this.Request.Url.Port;
      string domain = this.Request.Url.Host;
      var portList = this.pbxGUIService.GetUsedPorts("Webphone").ToList();
      if (portList.Count > 0) {
        PortInfo pi = portList.FirstOrDefault(item => item.IsSecured == false);        
        if (pi != null) {
          port = pi.Port;
        }
      }

      string ip = string.Empty;
      ip = this.Request.Url.Host;
      template = string.Format(template, id, ip + ":" + port, ip, port);
      return template;
    }
    #endregion
    #endregion
  }
}
