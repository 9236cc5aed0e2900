using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.Config.SIP;
using ZenvoNo.GUI.SIPExtension;
using Xunit;

namespace ZenvoNo.Tests
{
    public class SIPExtensionFormTests
    {
        /// <summary>The SIP extension form's controller with its GUI service in process, made without its constructor, which opens WCF channels to the service host.</summary>
        class SIPExtensionForm : SIPExtensionExtensionConfigGeneratorController
        {
            public static SIPExtensionForm Create()
            {
                var form = (SIPExtensionForm)FormatterServices.GetUninitializedObject(typeof(SIPExtensionForm));
                form.GUIService = new SIPExtensionProvider();
                return form;
            }
        }

        // The edit form as the page posts it, its password field left empty as the form draws it: the
        // extension keeps its password, and the registration still finds it.
        [Fact]
        public void AnEditWithoutAPasswordKeepsTheStoredOne()
        {
            Pbx.Start(new[] { typeof(global::ZenvoNo.SIPRegAuthManager), typeof(global::ZenvoNo.Config.SIPExtensionConfigStore), typeof(global::ZenvoNo.Config.UserConfigStore) });
            ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("2000", "2000", "pw2000", true));

            var result = SIPExtensionForm.Create().Receive(new FormCollection(HttpUtility.ParseQueryString("action=modify&ID=2000&AuthorizationName=auth2000&Password=")));

            Assert.Null(result.Data.GetType().GetProperty("ValidationResults"));
            var stored = ServiceLocator.GetService<ISIPRegAuthManager>().GetSIPExtensionInfo("2000");
            Assert.Equal("auth2000", stored.AuthorizationName);
            Assert.Equal("pw2000", stored.Password);
        }
    }
}
