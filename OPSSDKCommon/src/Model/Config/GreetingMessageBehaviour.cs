/*
 * Greeting played to callers: none, spoken text, or a sound file.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum GreetingMessageBehaviour : int
    {
        None = 0,
        TextToSpeech = 1,
        SoundFile = 2
    }
}
