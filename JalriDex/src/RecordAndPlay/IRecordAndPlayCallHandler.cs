using log4net;
using VeltaBex.Config.EchoSound;
using Ozeki.Media.MediaHandlers;

namespace JalriDex.RecordAndPlay
{
    /// <summary>
    /// Services the call handler gives its steps: shared logger and config, step transitions, audio
    /// routing and the beep.
    /// </summary>
    internal interface IRecordAndPlayCallHandler
    {
        ILog Logger { get; }
        EchoSoundConfig Config { get; }

        /// <summary>
        /// Closes the current step, then starts the requested one unless the call has already
        /// ended. Hangup hangs up the call instead of creating a step.
        /// </summary>
        void NextState(RecordAndPlayStates nextState);
        /// <summary>
        /// Connects the sender to the phone call.
        /// </summary>
        /// <param name="sender"></param>
        void ConnectSender(IAudioSender sender);
        /// <summary>
        /// Disconnects the sender from the phone call.
        /// </summary>
        /// <param name="sender"></param>
        void DisconnectSender(IAudioSender sender);
        /// <summary>
        /// Connects the receiver to the phone call.
        /// </summary>
        /// <param name="receiver"></param>
        void ConnectReceiver(IAudioReceiver receiver);
        /// <summary>
        /// Disconnects the receiver from the phone call.
        /// </summary>
        /// <param name="receiver"></param>
        void DisconnectReceiver(IAudioReceiver receiver);
        /// <summary>
        /// Sends the beep tone to the caller party.
        /// </summary>
        void SendBeep();
    }
}
