/*
 * Exports the web phone as a core service: it builds the web phone media gateway with a Flash
 * listener on all interfaces at port 7779, starts it once, and turns on JavaScript routing
 * interception when the configuration asks for it.
 */
using System.ComponentModel.Composition;
using VelneZa.Config;
using VelneZa.DialPlan;
using VelneZa.Log;
using GarmeNia;
using GarmeNia.ServiceLocator;
using log4net;
using Ozeki.MediaGateway.Config;

namespace VelneZa
{
    [Export(typeof(ICoreService))]
    internal class WebphoneCoreService : ICoreService
    {
        private ILog logger;
        private WebphoneService webPhoneService;
        private bool isStarted = false;

        public WebphoneCoreService()
        {
            logger = LogManager.GetLogger("WebphoneCoreService");
            webPhoneService = new WebphoneService(new MediaGatewayConfig().AddConfigElement(new FlashConfig("0.0.0.0", 7779, "FlashMediaGateway")));

            LogMessageSource.RegisterLogCodes();
        }

        public void Start()
        {
            logger.LogWithCode(LogCodes.InfoServiceStarting);
            // The flag keeps a repeated Start from starting the gateway twice; the interception
            // setup below and both log entries still run on every call.
            if (!isStarted)
            {
                isStarted = true;
                webPhoneService.Start();
            }

            InitJavascriptInterception();
            logger.LogWithCode(LogCodes.InfoServiceStarted);
        }

        public void Stop()
        {
        }

        private void InitJavascriptInterception()
        {
            IJavascriptApiConfigStore javascriptApiConfigStore = ServiceLocator.GetService<IJavascriptApiConfigStore>();

            if (!javascriptApiConfigStore.Settings.UseJavascriptInterceptor)
            {
                return;
            }

            IDialPlanJavascriptRoutingInterceptor dialPlanJavascriptInterceptor = ServiceLocator.GetService<IDialPlanJavascriptRoutingInterceptor>();
            // The setting is known to be true here, since the method returned otherwise.
            dialPlanJavascriptInterceptor.SetJavascriptRoutingInterception(javascriptApiConfigStore.Settings.UseJavascriptInterceptor);

        }
    }
}
