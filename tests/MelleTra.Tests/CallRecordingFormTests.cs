using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using MelleTra.GUI.CallRecording;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI;
using VeltaBex.GUI.EncryptionKeys;
using Xunit;

namespace MelleTra.Tests
{
    public class CallRecordingFormTests
    {
        /// <summary>The PBX's WCF services in memory: a rule added or modified is kept and given back; other calls answer empty.</summary>
        class Service<T> : RealProxy
        {
            public static CallRecordingConfig Stored;
            public Service() : base(typeof(T)) { }
            public static T Create() { return (T)new Service<T>().GetTransparentProxy(); }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var returns = ((MethodInfo)call.MethodBase).ReturnType;
                object answer = returns == typeof(void) ? null : returns == typeof(string) ? "" : Activator.CreateInstance(returns);
                if (call.MethodName == "Add" || call.MethodName == "Modify") Stored = (CallRecordingConfig)call.Args[0];
                if (call.MethodName == "Get") answer = Stored;
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The call recording form's controller, made without its constructor, which opens WCF channels to the service host.</summary>
        static CallRecordingConfigGeneratorController Form()
        {
            var form = (CallRecordingConfigGeneratorController)FormatterServices.GetUninitializedObject(typeof(CallRecordingConfigGeneratorController));
            typeof(CallRecordingConfigGeneratorController).BaseType.GetField("GUIService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Service<ICallRecordingGuiService2>.Create());
            typeof(CallRecordingConfigGeneratorController).GetProperty("PbxGuiService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Service<IPBXGUIService>.Create());
            typeof(CallRecordingConfigGeneratorController).GetProperty("EncryptionKeysService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Service<IEncryptionKeysService>.Create());
            var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "CallRecordingConfigGenerator/Index", "", TextWriter.Null)));
            var route = new RouteData();
            route.Values["controller"] = "CallRecordingConfigGenerator";
            form.ControllerContext = new ControllerContext(new RequestContext(http, route), form);
            return form;
        }

        /// <summary>The form's custom view drawn as the config form draws it: found by its path among the plugin's precompiled views, given the property and the model.</summary>
        static string Draw(CallRecordingConfigGeneratorController form, ViewResult page)
        {
            var property = page.Model.GetType().GetProperties().Single(p => p.GetCustomAttribute<HtmlAttribute>() != null && p.GetCustomAttribute<HtmlAttribute>().CustomView != null);
            var engine = new RazorGenerator.Mvc.PrecompiledMvcEngine(new[] { typeof(CallRecordingConfigGeneratorController).Assembly }) { ViewLocationCache = DefaultViewLocationCache.Null };
            var view = engine.FindPartialView(form.ControllerContext, property.GetCustomAttribute<HtmlAttribute>().CustomView, false).View;
            var writer = new StringWriter();
            var data = new ViewDataDictionary(new ConfigGeneratorModel(property, property.Name, null, page.Model));
            view.Render(new ViewContext(form.ControllerContext, view, data, new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        // A new rule's form draws the forwarding fields; the forwarding typed into them is saved and drawn again.
        [Fact]
        public void TheForwardSettingsAreDrawnSavedAndReadBack()
        {
            var form = Form();
            var html = Draw(form, (ViewResult)form.Index(null));
            var names = Regex.Matches(html, "name=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Contains("EmailAddresses", names);
            Assert.Contains("FTPServer", names);

            var saved = Form().Receive(new FormCollection(HttpUtility.ParseQueryString("action=add&ID=rule1&ProfileName=All+calls&RecordingPath=/tmp/recordings&RecordingFormat=WAV" +
                "&SendRecordingsToEmailAddresses=true&EmailAddresses=rec@example.com&UploadRecordingsToFTPServer=true&FTPServer=ftp.example.com")));
            Assert.Null(saved.Data.GetType().GetProperty("ValidationResults"));
            Assert.Equal("rec@example.com", Service<ICallRecordingGuiService2>.Stored.EmailAddresses);
            Assert.True(Service<ICallRecordingGuiService2>.Stored.UploadRecordingsToFTPServer);

            form = Form();
            html = Draw(form, (ViewResult)form.Index("rule1"));
            Assert.Matches("<input type=\"checkbox\" id=\"SendRecordingsToEmailAddresses\" name=\"SendRecordingsToEmailAddresses\" value=\"true\" checked", html);
            Assert.Matches("<input type=\"text\" id=\"EmailAddresses\" name=\"EmailAddresses\" value=\"rec@example.com\"  />", html);
            Assert.Matches("<input type=\"text\" id=\"FTPServer\" name=\"FTPServer\" value=\"ftp.example.com\"  />", html);
        }
    }
}
