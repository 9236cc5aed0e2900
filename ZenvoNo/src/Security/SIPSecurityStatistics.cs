/*
 * Keeps per-extension counters for failed authentications and unanswered challenge requests. Each
 * counter is compared with its threshold from the settings object given at creation. An increment
 * that reaches its threshold raises the matching event. The owning service reads the counts and
 * CreationDate to decide when to blacklist the address or discard this object.
 */
using System;
using Ozeki.VoIP.PBX.Extensions;

namespace ZenvoNo.Security
{
    internal class SIPSecurityStatistics
    {
        /// <summary>
        /// Guards both counters, so each increment-and-compare is atomic per object.
        /// </summary>
        private readonly object sync;

        public event EventHandler AuthenticationFailedCreateBlacklistEntry;
        public event EventHandler UnansweredChallengeRequestCreateBlacklistEntry;

        #region Public properties
        public GUI.Security.SecurityIncidents.SecurityConfig Settings { get; private set; }

        public ISIPExtension Extension { get; private set; }

        public int AuthenticationFailed { get; private set; }

        public int UnansweredChallengeRequest { get; private set; }

        /// <summary>
        /// Set in UTC, and the service compares it with UtcNow to decide when to drop this object.
        /// </summary>
        public DateTime CreationDate { get; private set; }
        #endregion

        public SIPSecurityStatistics(ISIPExtension extension, GUI.Security.SecurityIncidents.SecurityConfig settings)
        {
            sync = new object();

            Settings = settings;
            Extension = extension;
            CreationDate = DateTime.UtcNow;
        }

        public int IncrementAuthenticationFailed()
        {
            lock (sync)
            {
                AuthenticationFailed++;

                // Example: with a threshold of 3, the first two calls return 1 and 2 quietly, and
                // the third and every later call raise the event. A threshold of 0 or 1 raises it
                // on the first call.
                if (AuthenticationFailed < Settings.FailedAuthenticationRequests)
                    return AuthenticationFailed;

                // The handler runs while the lock is held, so a handler that clears this object on
                // the same thread still works because the lock is reentrant.
                EventHandler handler = AuthenticationFailedCreateBlacklistEntry;
                if (handler != null)
                    handler(this, EventArgs.Empty);

                return AuthenticationFailed;
            }
        }

        public int IncrementUnansweredChallengeRequest()
        {
            lock (sync)
            {
                UnansweredChallengeRequest++;

                // Uses the same threshold rule as failed authentications, with its own configured
                // limit.
                if (UnansweredChallengeRequest < Settings.UnansweredChallengeRequest)
                    return UnansweredChallengeRequest;

                EventHandler handler = UnansweredChallengeRequestCreateBlacklistEntry;
                if (handler != null)
                    handler(this, EventArgs.Empty);

                return UnansweredChallengeRequest;
            }
        }

        public void ClearAuthenticationFailed()
        {
            lock (sync)
                AuthenticationFailed = 0;
        }

        public void ClearUnansweredChallengeRequest()
        {
            lock (sync)
                UnansweredChallengeRequest = 0;
        }
    }
}
