/*
 * Pauses a command set for Time seconds. OnStarted rejects a non-positive time, starts a one-shot
 * timer and returns Ok at once; completion is signalled only when the timer fires, and OnCleanUp
 * disposes the timer.
 */
using System.Collections.Generic;
using System.Timers;
using Timer = System.Timers.Timer;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    class DelayCommand : AbstractCommand
    {
        #region Properties

        [HttpParam("Time to delay other commands, expressed in seconds.", "5", true, true)]
        public int Time { get; set; }

        public override string Name
        {
            get { return "Delay"; }
        }

        public override string Description
        {
            get { return "Delays the next command in the response command GARTATOR with the specified time."; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        #endregion

        public override CommandResult OnStarted(CommandContext context)
        {
            // Zero or negative values are rejected before any timer exists.
            if (Time <= 0)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, new[] { "Time", Name });
            }

            // Seconds become milliseconds: a Time of 5 gives 5000.
            timer = new Timer(Time * 1000);
            // With AutoReset off the timer fires once, so OnCompleted is called once.
            timer.AutoReset = false;
            timer.Elapsed += timer_Elapsed;
            timer.Start();

            return new CommandResult(ResponseCodes.Ok);
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OnCompleted(false);
        }

        protected override void OnCleanUp()
        {
            // The timer is null when OnStarted returned early on an invalid time.
            if (timer == null)
            {
                return;
            }

            // Any exception from Dispose is ignored so cleanup finishes.
            try
            {
                timer.Dispose();
            }
            catch
            {}
        }

        private Timer timer;
    }
}
