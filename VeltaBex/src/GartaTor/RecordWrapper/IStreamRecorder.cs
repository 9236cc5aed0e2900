using Ozeki.Media.MediaHandlers;

namespace VeltaBex.GartaTor.RecordWrapper
{
    /// <summary>
    /// Used to forward call stream data to an IAudioReceiver instance.
    /// Use it until the SDK created the same feature in the PBX's API.
    /// </summary>
    internal interface IStreamRecorder
    {
        /// <summary>
        /// The receiver that forwarded stream data goes to.
        /// </summary>
        IAudioReceiver GetInnerHandler();
        /// <summary>
        /// True between Start and Stop.
        /// </summary>
        bool Running { get; }
        void Start();
        void Stop();
        /// <summary>
        /// Call Stop before Dispose so the stream forwarding ends first.
        /// </summary>
        void Dispose();
    }
}
