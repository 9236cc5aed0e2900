/*
 * Edits HttpNotifier entries through the notifier GUI service. Entities are identified by their
 * ApiExtension. When the form is built, the selectable extensions are limited to API extensions
 * that have no notifier yet, plus the one being edited. Cancel and save both return to the
 * Subscribers submenu of the HTTP API details page.
 */
using DradaRia.Config;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor;
using System.Linq;

namespace DradaRia.GUI
{
    [ControllerExport(Name)]
    public class HttpNotifierExtensionConfigGeneratorController : BaseEntityConfigGeneratorController<HttpNotifier, HttpNotifierConfigGeneratorModel, IHttpNotifierGUIService>
    {
        public const string Name = "HttpNotifierExtensionConfigGenerator";

        public override string CancelRedirectUrl
        {
            get
            {
                return "/HTTPAPIDetails/Index?submenu=Subscribers";
            }
        }

        public override string PostRedirectUrl
        {
            get
            {
                return CancelRedirectUrl;
            }
        }

        /// <summary>
        /// Matches the store, which keys notifiers by ApiExtension.
        /// </summary>
        public override string IDPropertyName
        {
            get { return "ApiExtension"; }
        }

        public override string GetDetailsControllerName
        {
            get
            {
                return "HTTPAPIDetails";
            }
        }

        protected override HttpNotifierConfigGeneratorModel GetModelFromConfig(HttpNotifier config, IHttpNotifierGUIService guiService)
        {
            HttpNotifierConfigGeneratorModel model = base.GetModelFromConfig(config, guiService);

            // All existing notifiers are loaded once and then checked for each extension.
            var allSettings = guiService.GetAllConfig();

            var extensions = guiService.GetApiExtensions();

            // For extensions A, B and C, with notifiers existing for A and B and B being edited,
            // the list becomes B and C. Each extension is therefore offered to at most one
            // notifier through this form.
            foreach (var ext in extensions)
            {
                if (!allSettings.Any(nt => nt.ApiExtension == ext) || ext == model.ApiExtension)
                {
                    model.ApiExtensions.Add(ext);
                }
            }

            return model;
        }

    }
}
