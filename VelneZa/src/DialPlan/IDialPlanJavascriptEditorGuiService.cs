/*
 * Service contract that adds to the shared JavaScript editor service one switch for turning
 * routing interception on or off.
 */
using System.ServiceModel;
using VelneZa.GUI;
using VelneZa.GUI.Models;
using VeltaBex.GUI.Abstract;

namespace VelneZa.DialPlan
{
    [ServiceContract]
    public interface IDialPlanJavascriptEditorGuiService : IJavascriptEditorGUIService
    {
        [OperationContract]
        void SetJavascriptRoutingInterception(bool enabled);
    }
}
