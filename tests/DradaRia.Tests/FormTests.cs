using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using DradaRia.Config;
using DradaRia.GUI;
using GarmeNia.ServiceLocator;
using PluginTests;
using Xunit;

namespace DradaRia.Tests
{
    public class FormTests
    {
        /// <summary>
        /// The subscription form's controller with its GUI service in process: made without its constructor,
        /// which opens the WCF channels to the service host.
        /// </summary>
        class SubscriptionForm : HttpNotifierExtensionConfigGeneratorController
        {
            public static SubscriptionForm Create()
            {
                var form = (SubscriptionForm)FormatterServices.GetUninitializedObject(typeof(SubscriptionForm));
                form.GUIService = new HttpNotifierGUIService();
                return form;
            }
        }

        /// <summary>
        /// The HTTP API settings form's controller with its GUI service in process: made without its constructor,
        /// which opens the WCF channels to the service host.
        /// </summary>
        class HttpApiForm : HttpAPIConfigGeneratorController
        {
            public static HttpApiForm Create()
            {
                var form = (HttpApiForm)FormatterServices.GetUninitializedObject(typeof(HttpApiForm));
                form.GUIService = new HttpGUIService();
                return form;
            }
        }

        // The form as the page posts it: with no API extension to choose, the field's message comes
        // back and nothing is stored; with one chosen, the subscription is stored under it.
        [Fact]
        public void ASubscriptionWithoutAnApiExtensionIsRefused()
        {
            Engine.Start(typeof(HttpNotifierConfigStore));
            var store = ServiceLocator.GetService<IHttpNotifierConfigStore>();
            var form = SubscriptionForm.Create();

            var refused = form.Receive(new FormCollection(HttpUtility.ParseQueryString("action=add&ErrorUrl=&IncomingCallUrl=http://127.0.0.1:9/call&IncomingMessageUrl=")));
            var result = Assert.Single((List<EltaTor.ConfigGenerator.ValidationResult>)refused.Data.GetType().GetProperty("ValidationResults").GetValue(refused.Data, null));
            Assert.Equal("ApiExtension", result.PropertyName);
            Assert.Equal("The ApiExtension field is required.", result.ErrorMessage);
            Assert.Empty(store.GetAll());

            form.Receive(new FormCollection(HttpUtility.ParseQueryString("action=add&ApiExtension=9999&ErrorUrl=&IncomingCallUrl=http://127.0.0.1:9/call&IncomingMessageUrl=")));
            Assert.Equal("http://127.0.0.1:9/call", Assert.Single(store.GetAll()).IncomingCallUrl);
        }

        // The form as the page posts it, with a word in its number field: the field's message comes back
        // and the settings are not stored.
        [Fact]
        public void AWordInANumberFieldIsRefused()
        {
            Engine.Start(typeof(HttpConfigStore));
            var store = ServiceLocator.GetService<IHttpConfigStore>();
            int timeout = store.Settings.RequestTimeoutInterval;

            var refused = HttpApiForm.Create().Receive(new FormCollection(HttpUtility.ParseQueryString("ListenAddress=http://127.0.0.1:9/&Allow=&Deny=&RequestTimeoutInterval=abc")));

            var result = Assert.Single((List<EltaTor.ConfigGenerator.ValidationResult>)refused.Data.GetType().GetProperty("ValidationResults").GetValue(refused.Data, null));
            Assert.Equal("RequestTimeoutInterval", result.PropertyName);
            Assert.Equal("The value 'abc' is not valid for Request timeout interval.", result.ErrorMessage);
            Assert.Equal(timeout, store.Settings.RequestTimeoutInterval);
            Assert.DoesNotContain("http://127.0.0.1:9/", store.Settings.Prefixes);
        }

        // Two lines in each address box, posted by the form page's own script (submitConfig, the view's, on stand-ins of the
        // browser's FormData, URLSearchParams and fetch): each line is stored as an entry.
        [Fact]
        public void EachLineOfTheAddressBoxesIsAnEntry()
        {
            Engine.Start(typeof(HttpConfigStore));
            var store = ServiceLocator.GetService<IHttpConfigStore>();
            string script = Regex.Match(File.ReadAllText("ConfigGenerator/Index.cshtml"), "<script>(.*)</script>", RegexOptions.Singleline).Groups[1].Value;
            var page = new Jint.Engine().Execute(@"var posted;
                function FormData(form) { this.forEach = function (f) { form.fields.forEach(function (field) { f(field[1], field[0]); }); }; }
                function URLSearchParams() { var pairs = []; this.append = function (n, v) { pairs.push(n + '=' + encodeURIComponent(v)); }; this.toString = function () { return pairs.join('&'); }; }
                function fetch(url, request) { posted = request.body.toString(); return { then: function () { return this; } }; }").Execute(script)
                .Execute("submitConfig({ getAttribute: function () { }, fields: [['ListenAddress', 'http://127.0.0.1:9/'], ['Allow', '10.0.0.1\\n10.0.0.2'], ['Deny', '127.0.0.2\\n10.0.0.3'], ['RequestTimeoutInterval', '30']] })");

            HttpApiForm.Create().Receive(new FormCollection(HttpUtility.ParseQueryString(page.GetValue("posted").AsString())));

            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, store.Settings.Allow);
            Assert.Equal(new[] { "127.0.0.2", "10.0.0.3" }, store.Settings.Deny);
        }
    }
}
