/*
 * Converts between the stored HttpSettings and the HTTP API form model. Only the first listen
 * prefix is shown in the form. The allow and deny address lists are shown as CRLF-separated text.
 * On save, that text is split back into lists that replace the stored ones. The Enabled flag comes
 * from the stored settings rather than from the form.
 */
using VeltaBex;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.Config.HTTP;
using System.Web.Mvc;
using System.Linq;
using EltaTor;

namespace DradaRia.GUI
{
    [ControllerExport(Name)]
    internal class HttpAPIConfigGeneratorController : BaseConfigGeneratorController<HttpSettings, HttpAPIConfigurationModel, IHttpGUIService>
    {
        public const string Name = "HttpAPIConfigGenerator";

        public override string CancelRedirectUrl
        {
            get
            {
                // Gives "/HTTPAPIDetails/Index", so cancelling and saving both return to the
                // details page.
                return "/" + GetDetailsControllerName + "/Index";
            }
        }

        public override string PostRedirectUrl
        {
            get
            {
                return CancelRedirectUrl;
            }
        }

        public override string GetDetailsControllerName
        {
            get
            {
                return "HTTPAPIDetails";
            }
        }

        protected override HttpAPIConfigurationModel GetModelFromConfig(HttpSettings config, IHttpGUIService guiService)
        {
            HttpAPIConfigurationModel model = base.GetModelFromConfig(config, guiService);

            // Only the first prefix is editable; with no prefixes the listen address is null.
            model.ListenAddress = config.Prefixes.FirstOrDefault();

            model.Allow = "";
            // Each address gets a trailing CRLF, so ["a", "b"] becomes "a\r\nb\r\n". An empty list
            // gives "".
            foreach (string address in config.Allow)
            {
                model.Allow += string.Format("{0}\r\n", address);
            }

            model.Deny = "";
            foreach (string address in config.Deny)
            {
                model.Deny += string.Format("{0}\r\n", address);
            }

            model.RequestTimeoutInterval = config.RequestTimeoutInterval;

            return model;
        }

        protected override HttpSettings GetConfigFromModel(HttpAPIConfigurationModel model, HttpSettings storedConfig, FormCollection receivedData)
        {
            HttpSettings config = base.GetConfigFromModel(model, storedConfig, receivedData);

            // Saving the form keeps the current on/off state.
            config.Enabled = storedConfig.Enabled;

            // Base gives a new config with no prefixes, so the listen address is the only one.
            if (!config.Prefixes.Contains(model.ListenAddress))
            {
                config.Prefixes.Add(model.ListenAddress);
            }

            // Clearing first makes the submitted text replace the stored list instead of adding to
            // it.
            config.Allow.Clear();
            // StringSplitOptions.None keeps empty pieces, so "a\r\nb\r\n" splits into "a", "b",
            // "". The empty check below drops the trailing and blank entries. Text separated only
            // by LF is not split.
            string[] lines = model.Allow.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            foreach (string address in lines)
            {
                if (!string.IsNullOrEmpty(address))
                {
                    config.Allow.Add(address);
                }
            }

            // The deny list is rebuilt from the form text the same way as the allow list.
            config.Deny.Clear();
            lines = model.Deny.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            foreach (string address in lines)
            {
                if (!string.IsNullOrEmpty(address))
                {
                    config.Deny.Add(address);
                }
            }

            return config;
        }

        protected override string GetDisplayName
        {
            get
            {
                return "HTTP API";
            }
        }

    }
}
