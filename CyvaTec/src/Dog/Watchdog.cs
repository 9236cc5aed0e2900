/*
 * Polls every registered condition once per second on a timer thread and, on the first one found
 * invalid, raises Alert with that condition's error string and then disposes the watchdog, which
 * stops the timer and disposes every condition. The conditions list is locked for adding, polling
 * and disposing. Alert fires at most once between calls to Start.
 */
using System;
using System.Collections.Generic;
using ElriRio.Util;
using System.Timers;

namespace CyvaTec.Dog
{
    internal class Watchdog : IDisposable
    {
        private System.Timers.Timer timer;
        private List<IWatchdogCondition> conditions;
        private ElriRio.Util.EventHandler<string> alertHandlers;
        int disposed;
        int alertInvoked;

        public event ElriRio.Util.EventHandler<string> Alert
        {
            add
            {
                // Retries until CompareExchange finds the handler unchanged since it was read, so
                // concurrent subscriptions are not lost.
                ElriRio.Util.EventHandler<string> orig = alertHandlers, comp, newval;
                do
                {
                    comp = orig;
                    newval = (ElriRio.Util.EventHandler<string>)Delegate.Combine(comp, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref alertHandlers, newval, comp);
                }
                while (!System.Object.ReferenceEquals(orig, comp));
            }
            remove
            {
                // Same lock-free retry as add.
                ElriRio.Util.EventHandler<string> orig = alertHandlers, comp, newval;
                do
                {
                    comp = orig;
                    newval = (ElriRio.Util.EventHandler<string>)Delegate.Remove(comp, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref alertHandlers, newval, comp);
                }
                while (!System.Object.ReferenceEquals(orig, comp));
            }
        }

        public Watchdog()
        {
            conditions = new List<IWatchdogCondition>();
            // Interval is in milliseconds.
            timer = new Timer(1000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        ~Watchdog() { Dispose(false); }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        protected void Dispose(bool disposing)
        {
            try
            {
                // Exchange lets only the first caller among Dispose, the finalizer and the timer
                // thread run the cleanup.
                if (System.Threading.Interlocked.Exchange(ref this.disposed, 1) != 0)
                    return;

                timer.Dispose();

                lock (conditions)
                {
                    foreach (IWatchdogCondition condition in conditions)
                    {
                        condition.Dispose();
                    }
                }
            
            }
            catch (Exception) { }
        }

        public void Start()
        {
            // Clearing the flag allows one more alert after a restart.
            System.Threading.Interlocked.Exchange(ref alertInvoked, 0);
            timer.Start();
        }

        public void AddCondition(IWatchdogCondition watchDogCondition)
        {
            lock (conditions)
                conditions.Add(watchDogCondition);
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Dispose is called while this lock is held; Monitor locks are reentrant, so its inner
            // lock on the same list does not deadlock.
            lock (conditions)
            {
                foreach (IWatchdogCondition wdCondition in conditions)
                {
                    if (!wdCondition.IsValid())
                    {
                        OnAlert(wdCondition.ErrorString);
                        Dispose();
                        // Returning stops the loop from calling IsValid on conditions that were
                        // just disposed.
                        return;
                    }
                }
            }
        }

        private void OnAlert(string errorString)
        {
            // Only the first caller after Start gets past this.
            if (System.Threading.Interlocked.Exchange(ref alertInvoked, 1) != 0)
                return;
            // Copying to a local means a concurrent remove cannot null it between the check and
            // the call.
            var e = alertHandlers;
            if (e != null)
                e(this, errorString);
        }
    }
}
