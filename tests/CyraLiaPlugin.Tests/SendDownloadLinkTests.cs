using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor;
using Xunit;

namespace CyraLiaPlugin.Tests
{
    public class SendDownloadLinkTests
    {
        /// <summary>The notification service, keeping the mail it is asked to send.</summary>
        class Notifications : INotificationService
        {
            public string EmailAddress, Href;
            public string SendEmail(string emailAddress, string messageSubject, string messageContent) { return null; }
            public string SendForgetPasswordEmail(string emailAddress, string href) { EmailAddress = emailAddress; Href = href; return "sent"; }
            public string TryResetPassword(string newPassword, string id) { return null; }
        }

        class Context : HttpContextBase
        {
            readonly IDictionary items = new Hashtable();
            readonly HttpRequestBase request = new Request();
            readonly HttpResponseBase response = new Response();
            public override IDictionary Items { get { return items; } }
            public override HttpRequestBase Request { get { return request; } }
            public override HttpResponseBase Response { get { return response; } }
            public override object GetService(Type serviceType) { return null; }
        }

        /// <summary>A post that reached the server at 192.0.2.1:7777 by the name the caller gave.</summary>
        class Request : HttpRequestBase
        {
            public override Uri Url { get { return new Uri("http://pbx.example:7777/SendDownloadLink/SendForgetPasswordEmail"); } }
            public override string ApplicationPath { get { return "/"; } }
            public override NameValueCollection ServerVariables { get { return new NameValueCollection { { "LOCAL_ADDR", "192.0.2.1" } }; } }
        }

        class Response : HttpResponseBase
        {
            public override string ApplyAppPathModifier(string virtualPath) { return virtualPath; }
        }

        // The password reminder of the sign-in page: whatever link the post carries, the mail links
        // to this server's own sign-in page.
        [Fact]
        public void ThePasswordReminderLinksToTheSignInPageOfThisServer()
        {
            var notifications = new Notifications();
            // Made without its constructor, which opens the WCF channel to the service host.
            var controller = (SendDownloadLinkController)FormatterServices.GetUninitializedObject(typeof(SendDownloadLinkController));
            typeof(SendDownloadLinkController).GetField("notificationService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(controller, notifications);
            var routes = new RouteCollection();
            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            var routeData = new RouteData();
            routeData.Values["controller"] = "SendDownloadLink";
            routeData.Values["action"] = "SendForgetPasswordEmail";
            var requestContext = new RequestContext(new Context(), routeData);
            controller.ControllerContext = new ControllerContext(requestContext, controller);
            controller.Url = new UrlHelper(requestContext, routes);
            // The post's fields go to the action's parameters of the same name, as MVC binds them.
            var form = new NameValueCollection { { "emailAddress", "user@example.com" }, { "href", "http://example.org/reset" } };
            var action = typeof(SendDownloadLinkController).GetMethod("SendForgetPasswordEmail");

            action.Invoke(controller, action.GetParameters().Select(parameter => form[parameter.Name]).ToArray());

            Assert.Equal("user@example.com", notifications.EmailAddress);
            Assert.Equal("http://192.0.2.1:7777/Login", notifications.Href);
        }
    }
}
