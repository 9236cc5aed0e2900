/*
 * The steps an echo call goes through, in order of use.
 */
namespace JalriDex.RecordAndPlay
{
    internal enum RecordAndPlayStates
    {
        Init,
        WelcomeMessage,
        Record,
        Playback,
        ByeMessage,
        Hangup
    }
}
