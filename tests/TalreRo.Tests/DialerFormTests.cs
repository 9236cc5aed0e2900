using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using EltaTor.ConfigGenerator;
using GarmeNia.ServiceLocator;
using PluginTests;
using TalreRo.Config;
using TalreRo.GUI;
using Xunit;

namespace TalreRo.Tests
{
    public class DialerFormTests
    {
        /// <summary>
        /// The dialer form's controller with its GUI service in process: made without its constructor,
        /// which opens the WCF channels to the service host.
        /// </summary>
        class DialerForm : DialerExtensionConfigGeneratorController
        {
            public static DialerForm Create()
            {
                var form = (DialerForm)FormatterServices.GetUninitializedObject(typeof(DialerForm));
                form.GUIService = new DialerExtensionProvider();
                return form;
            }
        }

        class Context : HttpContextBase
        {
            readonly IDictionary items = new Hashtable();
            public override IDictionary Items { get { return items; } }
            public override HttpRequestBase Request { get { return new Request(); } }
        }

        class Request : HttpRequestBase
        {
            public override bool IsLocal { get { return false; } }
        }

        // The dialer behaviour view (AvailableExtensions) as the form draws it for the dialer.
        static string Render(DialerConfigModel model)
        {
            var view = new TalreRo.GUI.Views.AvailableExtensions();
            var writer = new StringWriter();
            view.ViewData = new ViewDataDictionary<dynamic>(new ConfigGeneratorModel(typeof(DialerConfigModel).GetProperty("CustomMembers"), "CustomMembers", null, model));
            view.ViewContext = new ViewContext { HttpContext = new Context(), Writer = writer, ViewData = view.ViewData };
            view.ExecutePageHierarchy(new WebPageContext(view.ViewContext.HttpContext, view, view.ViewData.Model), writer);
            return writer.ToString();
        }

        // A dialer that played an audio file is switched to transferring its calls: the value its
        // radio posts binds to the choice, which is saved with the transfer script.
        [Fact]
        public void TheTransferChoicePostedFromTheFormIsSaved()
        {
            Engine.Start(typeof(DialerConfigStore));
            var store = ServiceLocator.GetService<IDialerConfigStore>();
            store.Add(new DialerConfig { ID = "900", MaxSimultaneousCalls = 5, DialerBehaviour = DialerBehaviour.PlayAudio });

            string page = Render(new DialerConfigModel { ID = "900", DialerBehaviour = DialerBehaviour.PlayAudio });
            string transfer = Regex.Match(page, "value=\"(\\w+)\" id=\"_1_id_DialerBehaviour\"").Groups[1].Value;
            Assert.True(Enum.IsDefined(typeof(DialerBehaviour), transfer), transfer);

            DialerForm.Create().Receive(new FormCollection(HttpUtility.ParseQueryString("action=modify&ID=900&MaxSimultaneousCalls=5&DialerBehaviour=" + transfer)));
            var saved = store.Get("900");
            Assert.Equal(DialerBehaviour.TransferToExtension, saved.DialerBehaviour);
            Assert.Contains("<BlindTransfer>", saved.GartatorScript);
        }
    }
}
