/*
 * Exported through MEF as the webphone extension config store; the inherited user extension store
 * does the work, and this subclass only supplies its logger name, its settings name and how to
 * read a config's identifier from its ID property.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config.User;
using VeltaBex.Config.WebphoneExtension;
using GarmeNia.Settings;

namespace VelneZa.Config
{
    [Export(typeof(IWebphoneExtensionConfigStore))]
    public class WebphoneExtensionConfigStore : AbstractUserExtensionConfigStore<WebphoneExtensionConfig>, IWebphoneExtensionConfigStore
    {
        protected override string LoggerName
        {
            get { return "OzWebphonePlugin.Config.WebphoneExtensionConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "WebphoneExtensionSettings"; }
        }

        protected override string GetId(WebphoneExtensionConfig config)
        {
            return config.ID;
        }
    }
}
