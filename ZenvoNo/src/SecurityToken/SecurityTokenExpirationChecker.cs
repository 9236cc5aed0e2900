/*
 * Every 120000 ms (two minutes), after Start, removes every stored security token whose
 * ExpirationDate is earlier than the current local time. Stop pauses the timer, and a later Start
 * resumes it. Errors during a sweep are ignored, and the next tick tries again.
 */
using System;
using System.Timers;
using VeltaBex.Config.SecurityToken;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.SecurityToken
{
    public class SecurityTokenExpirationChecker
    {
        private System.Timers.Timer _expirationTimer;
        private ISecurityTokenConfigStore _securityTokenConfigStore;

        public SecurityTokenExpirationChecker()
        {
            _securityTokenConfigStore = ServiceLocator.GetService<ISecurityTokenConfigStore>();
            _expirationTimer = new System.Timers.Timer(120000);
            _expirationTimer.Elapsed += ExpirationTimerOnElapsed;
        }

        public void Start()
        {
            _expirationTimer.Start();
        }

        public void Stop()
        {
            _expirationTimer.Stop();
        }

        private void ExpirationTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                // The time is read once, so every token in this sweep is compared against the same
                // instant.
                DateTime now = DateTime.Now;
                _securityTokenConfigStore.RemoveWhere(token => token.ExpirationDate < now);
            }
            catch
            {
            }
        }
    }
}
