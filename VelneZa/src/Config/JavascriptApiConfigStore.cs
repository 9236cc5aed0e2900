using System.ComponentModel.Composition;
using GarmeNia.Settings;

namespace VelneZa.Config
{
    /// <summary>
    /// Exported through MEF under IJavascriptApiConfigStore; settings are stored under ConfigName.
    /// </summary>
    [Export(typeof(IJavascriptApiConfigStore))]
    class JavascriptApiConfigStore : AbstractConfigStore<JavascriptApiSettings>, IJavascriptApiConfigStore
    {
        protected override string LoggerName => "JavascriptApiConfigStore";

        protected override string ConfigName => "JavascriptApiSettings";

        /// <summary>
        /// Defaults: the plugin is enabled and script interception is off.
        /// </summary>
        protected override JavascriptApiSettings CreateDeafultSettings()
        {
            return new JavascriptApiSettings()
            {
                Enabled = true,
                UseJavascriptInterceptor = false
            };
        }
    }
}
