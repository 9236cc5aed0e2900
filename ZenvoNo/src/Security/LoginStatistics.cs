/*
 * Counts failed login attempts for one set of credentials and raises
 * FailedLoginAttemptsCreateBlacklistEntry once the count reaches the configured
 * NumberOfFailedAuthentications. The counter and the event are guarded by one lock.
 * ClearFailedLoginAttempts resets the counter to zero.
 */
using System;
using ZenvoNo.GUI.Security.SecurityIncidents;
using GarmeNia;

namespace ZenvoNo.Security
{
    internal class LoginStatistics
    {
        private readonly object sync;
        public event EventHandler FailedLoginAttemptsCreateBlacklistEntry;

        public GarmeNia.LoginCredentials Credentials { get; private set; }
        public SecurityConfig Settings { get; private set; }
        public int NumberOfFailedLoginAttempts { get; private set; }
        public DateTime CreationDate { get; private set; }

        public LoginStatistics(LoginCredentials credentials, SecurityConfig settings)
        {
            sync = new object();
            Settings = settings;
            Credentials = credentials;
            // Creation time is recorded in UTC.
            CreationDate = DateTime.UtcNow;
        }

        public void IncrementFailedLoginAttempt()
        {
            lock (sync)
            {
                NumberOfFailedLoginAttempts++;
                // With a threshold of 3, attempts 1 and 2 return early. Attempt 3, and every
                // attempt after it until the counter is cleared, raises the event.
                if (NumberOfFailedLoginAttempts < Settings.NumberOfFailedAuthentications)
                {
                    return;
                }
                // Copies the delegate to a local before checking for null, so an unsubscribe on
                // another thread cannot empty it between the check and the call. Handlers run
                // while the lock is held.
                EventHandler failedLoginAttemptsCreateBlacklistEntry = this.FailedLoginAttemptsCreateBlacklistEntry;
                if (failedLoginAttemptsCreateBlacklistEntry != null)
                {
                    failedLoginAttemptsCreateBlacklistEntry.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void ClearFailedLoginAttempts()
        {
            lock (sync)
            {
                NumberOfFailedLoginAttempts = 0;
            }
        }
    }
}
