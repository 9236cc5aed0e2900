/*
 * Wraps a WAV stream recorder behind IStreamRecorder like the MP3 recorder does, passing Start,
 * Stop and Dispose through and reporting Running from the recorder's streaming state.
 */
using Ozeki.Media.MediaHandlers;
using Ozeki.Media.Audio.Waveform.Formats;
using Ozeki.Media;

namespace VeltaBex.GartaTor.RecordWrapper
{
    internal class WavRecorder : IStreamRecorder
    {
        private WaveStreamRecorder _innerRecorder;

        public WavRecorder(string file, AudioFormat format)
        {
            // The wave recorder needs a WaveFormat, so the given format's sample rate, bit rate
            // and channel count are copied into one.
            _innerRecorder = new WaveStreamRecorder(file, new WaveFormat(format.SampleRate, format.BitRate, format.Channels));
        }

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
