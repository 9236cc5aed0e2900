/*
 * Wraps an MP3 stream recorder behind IStreamRecorder, passing Start, Stop and Dispose straight
 * through and reporting Running from the recorder's streaming state.
 */
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;

namespace VeltaBex.GartaTor.RecordWrapper
{
    internal class MP3Recorder : IStreamRecorder
    {
        private MP3StreamRecorder _innerRecorder;

        public MP3Recorder(string file, AudioFormat format)
        {
            _innerRecorder = new MP3StreamRecorder(file, format);
        }

        /// <summary>
        /// The wrapped recorder itself is the audio receiver that audio has to be fed into.
        /// </summary>
        public IAudioReceiver GetInnerHandler()
        {
            return _innerRecorder;
        }

        public bool Running
        {
            get { return _innerRecorder.IsStreaming; }
        }

        public void Start()
        {
            _innerRecorder.Start();
        }

        public void Stop()
        {
            _innerRecorder.Stop();
        }

        public void Dispose()
        {
            _innerRecorder.Dispose();
        }
    }
}
