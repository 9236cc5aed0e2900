/*
 * First step of an echo call. When the call reports ringing, it answers and starts a one-second
 * timer. When that timer fires, the step completes into WelcomeMessage. Start does nothing,
 * because progress depends only on the ringing notification.
 */
using System.Timers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal class InitStateHandler : AbstractRecordAndPlayState
    {
        private Timer timer;

        public InitStateHandler(IPBXCall call, IRecordAndPlayCallHandler handler)
            : base(call, handler)
        {
            const int durationTime = 1;
            timer = new Timer();
            // 1 * 1000 gives an interval of 1000 ms, the pause between answering and the greeting.
            timer.Interval = durationTime * 1000;
            timer.Elapsed += timer_Elapsed;
        }                

        internal override RecordAndPlayStates State
        {
            get { return RecordAndPlayStates.Init; }
        }

        internal override void Start()
        {
        }

        internal override void CallStateChanged(CallState callState)
        {
            if (CallStateEx.IsRinging(callState))
            {
                // Answers on every ringing notification; the base call afterward still handles
                // held and ended states.
                Call.Answer();
                timer.Start();
            }

            base.CallStateChanged(callState);
        }

        internal override void Close()
        {
            if (timer != null)
            {
                // Detaching Elapsed before Stop keeps a pending tick from reaching OnCompleted
                // after the step is closed.
                timer.Elapsed -= timer_Elapsed;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            base.Close();
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OnCompleted(RecordAndPlayStates.WelcomeMessage);
        }
    }
}
