using System.ServiceModel;
using VeltaBex.Config.Voicemail;
using VeltaBex.GUI.Abstract;

namespace RennoMex.GUI
{
    /// <summary>
    /// GUI service of the voicemail extensions.
    /// </summary>
    [ServiceContract]
    public interface IVoicemailGUIService : IExtensionGUIService<VoiceMailConfig>
    {
    }
}
