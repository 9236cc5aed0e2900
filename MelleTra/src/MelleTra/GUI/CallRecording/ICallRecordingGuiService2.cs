using System.ServiceModel;
using VeltaBex.Config.CallRecording;
using VeltaBex.GUI.Abstract;

namespace MelleTra.GUI.CallRecording
{
    /// <summary>
    /// The recording rules seen as (hidden) extensions: the service of the rule details and
    /// config generator pages, hosted by CallRecordingProvider.
    /// </summary>
    [ServiceContract]
    interface ICallRecordingGuiService2 : IExtensionGUIService<CallRecordingConfig>
    {
    }
}
