/*
 * Exposes the dial plan script editor operations as a WCF service. Each call is passed straight to
 * the routing interceptor found through the service locator, so results and exceptions are exactly
 * those of the interceptor.
 */
namespace VelneZa.DialPlan
{
    using System.Collections.Generic;

    using VelneZa.GUI.Models;

    using GarmeNia.ServiceLocator;
    using GarmeNia.WCF;

    [WCFService(typeof(DialPlanJavascriptService), typeof(IDialPlanJavascriptEditorGuiService))]
    class DialPlanJavascriptService : IDialPlanJavascriptEditorGuiService
    {
        private IDialPlanJavascriptRoutingInterceptor dialPlanJavascriptRoutingInterceptor;

        public DialPlanJavascriptService()
        {
            // Resolved once when this service is created, so all four operations reach the same
            // interceptor object.
            this.dialPlanJavascriptRoutingInterceptor = ServiceLocator.GetService<IDialPlanJavascriptRoutingInterceptor>();
        }

        public string GetJavascript()
        {
            return this.dialPlanJavascriptRoutingInterceptor.GetJavascript();
        }

        public void SourceFileChanged()
        {
            this.dialPlanJavascriptRoutingInterceptor.SourceFileChanged();
        }

        public TestResultModel Test(Dictionary<string, object> values)
        {
            return this.dialPlanJavascriptRoutingInterceptor.Test(values);
        }

        public void SetJavascriptRoutingInterception(bool enabled)
        {
            this.dialPlanJavascriptRoutingInterceptor.SetJavascriptRoutingInterception(enabled);
        }
    }
}
