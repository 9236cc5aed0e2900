using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ZenvoNo.GUI.General;
using Xunit;

namespace ZenvoNo.Tests
{
    public class PreferencesFormTests
    {
        /// <summary>The preferences the form reads and saves, kept in memory in place of the PBX's WCF service.</summary>
        class Preferences : IPreferencesGUIService
        {
            public PreferencesConfig Settings = new PreferencesConfig { HttpServerPort = 7777, MinRTPPort = 5000, MaxRTPPort = 10000 };
            public int Saves;
            public PreferencesConfig GetSettings() { return Settings; }
            public void SaveSettings(PreferencesConfig config) { Settings = config; Saves++; }
            public Dictionary<int, string> GetAllAudioCodecs() { return new Dictionary<int, string> { { 0, "PCMU (0)" }, { 8, "PCMA (8)" }, { 9, "G722 (9)" } }; }
            public Dictionary<int, string> GetAllVideoCodecs() { return new Dictionary<int, string> { { 99, "H264 (99)" } }; }
            public string GetFullPath() { return ""; }
            public bool LicenseIsActivated() { return false; }
            public List<string> GetDisabledAdresses() { return new List<string>(); }
            public List<string> GetAvailableTTSVoices() { return new List<string> { "Silent" }; }
        }

        /// <summary>The preferences form's controller, made without its constructor, which opens WCF channels to the service host.</summary>
        class PreferencesForm : PreferencesConfigGeneratorController
        {
            public static PreferencesForm Create(Preferences preferences)
            {
                var form = (PreferencesForm)FormatterServices.GetUninitializedObject(typeof(PreferencesForm));
                form.GUIService = preferences;
                var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/PreferencesConfigGenerator", ""), new HttpResponse(TextWriter.Null)));
                form.ControllerContext = new ControllerContext(new RequestContext(http, new RouteData()), form);
                return form;
            }
        }

        private const string Posted = "action=add&TransportTypeUDP=true&ListenedPort={0}&SecureListenedPort=5061&RTPPortRangeMin=20000&RTPPortRangeMax=20100" +
            "&CurrentListenedAddress=192.0.2.2&NATTraversalMethod=STUN&CurrentVideoCodecs=99&OnHoldFileName=&HttpsServerPort=0&TtsLanguage=Silent" +
            "&ExtensionNameLength=FourDigits&HttpServerPort=7777&SmppServerPort=9500&CurrentAudioCodecs=0&CurrentAudioCodecs=8&LogLevel=Info";

        // The form as the page posts it: an SIP port out of its range comes back with its message and
        // nothing is saved; then the RTP range's two inputs and the codec choices are saved and drawn again.
        [Fact]
        public void TheRangeAndTheCodecChoicesPostedAreReadBack()
        {
            var preferences = new Preferences();
            var form = PreferencesForm.Create(preferences);

            var refused = form.Receive(new FormCollection(HttpUtility.ParseQueryString(string.Format(Posted, 70000))));
            var result = Assert.Single((List<EltaTor.ConfigGenerator.ValidationResult>)refused.Data.GetType().GetProperty("ValidationResults").GetValue(refused.Data, null));
            Assert.Equal("The field SIP Service port must be between 1 and 65535.", result.ErrorMessage);
            Assert.Equal(0, preferences.Saves);

            form.Receive(new FormCollection(HttpUtility.ParseQueryString(string.Format(Posted, 5070))));
            var drawn = (PreferencesConfigGeneratorModel)((ViewResult)form.Index()).Model;
            Assert.Equal(5070, drawn.ListenedPort);
            Assert.Equal(20000, drawn.RTPPortRange.Min);
            Assert.Equal(20100, drawn.RTPPortRange.Max);
            Assert.Equal(new[] { "0", "8" }, drawn.CurrentAudioCodecs);
            Assert.Equal(new[] { "0", "8", "9" }, drawn.AudioCodecs.Keys);
        }

        // A required number left empty comes back with its field's required message and nothing is saved.
        [Fact]
        public void AnEmptyRequiredNumberIsRefused()
        {
            var preferences = new Preferences();

            var refused = PreferencesForm.Create(preferences).Receive(new FormCollection(HttpUtility.ParseQueryString(string.Format(Posted, ""))));

            var result = Assert.Single((List<EltaTor.ConfigGenerator.ValidationResult>)refused.Data.GetType().GetProperty("ValidationResults").GetValue(refused.Data, null));
            Assert.Equal("The SIP Service port field is required.", result.ErrorMessage);
            Assert.Equal(0, preferences.Saves);
        }
    }
}
