/*
 * Service contract behind the JavaScript editor. It returns the current script, is told when the
 * source file changes, and runs a test with named input values, returning a TestResultModel.
 */
using System.Collections.Generic;
using System.ServiceModel;
using VelneZa.GUI.Models;

namespace VelneZa.GUI
{
    [ServiceContract]
    public interface IJavascriptEditorGUIService
    {
        [OperationContract]
        string GetJavascript();
        [OperationContract]
        void SourceFileChanged();

        [OperationContract]
        TestResultModel Test(Dictionary<string, object> values);
    }
}
