namespace VelneZa.DialPlan
{
    using System.Collections.Generic;
    using VelneZa.GUI.Models;

    public interface IDialPlanJavascriptRoutingInterceptor
    {
        string GetJavascript();
        void SourceFileChanged();
        TestResultModel Test(Dictionary<string, object> values);
        void SetJavascriptRoutingInterception(bool enabled);
    }
}
