using System;
using System.Linq;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.GartaTor.Util
{
    /// <summary>
    /// This class is an SessionState converter. It has functions that can convert the SessionState enum to different user friendly strings.
    /// </summary>
    public class StateFilter
    {        
        /// <summary>
        /// With this function you can get user friendly string from SessionState enum.
        /// </summary>
        /// <returns>The user friendly state.</returns>
        public static String FilterCurrentState(SessionState sessionState)
        {
            // Order matters: a state that is both ringing and held reports "Ringing", and
            // Transferred is tested before the general in-call check.
            if (sessionState.IsRinging())
            {
                return "Ringing";
            }
            if (sessionState.IsHeld())
            {
                return "Hold";
            }
            if (sessionState == SessionState.Transferred)
            {
                return "Transferred";
            }
            if (sessionState.IsInCall())
            {
                return "InCall";
            }
            if (sessionState == SessionState.Busy)
            {
                return "Busy";
            }
            if (sessionState == SessionState.Canceled)
            {
                return "Cancelled";
            }
            if (sessionState.IsSessionEndedWithError())
            {
                return "Error";
            }
            if (sessionState.IsSessionEnded())
            {
                return "Completed";
            }

            // Any state no test matches is also reported as "Completed".
            return "Completed";
        }

        /// <summary>
        /// With this function you can get user friendly string from SessionState enum.
        /// </summary>
        /// <returns>The user friendly state if its value changed, null otherwise.</returns>
        public static String FilterStateTransition(SessionState sessionState, SessionState lastSessionState)
        {
            // Most states report only on change from lastSessionState, but Transferred, Busy and
            // Canceled report every time they are seen.
            if (sessionState.IsRinging() && !(lastSessionState.IsRinging()))
            {
                return "Ringing";
            }
            if (sessionState.IsHeld() && !lastSessionState.IsHeld())
            {
                return "Hold";
            }
            if (sessionState == SessionState.Transferred)
            {
                return "Transferred";
            }
            if (sessionState.IsInCall() && !lastSessionState.IsInCall())
            {
                return "InCall";
            }
            if (sessionState == SessionState.Busy)
            {
                return "Busy";
            }
            if (sessionState == SessionState.Canceled)
            {
                return "Cancelled";
            }
            if (sessionState.IsSessionEndedWithError() && !lastSessionState.IsSessionEndedWithError())
            {
                return "Error";
            }
            if (sessionState.IsSessionEnded() && !lastSessionState.IsSessionEnded())
            {
                return "Completed";
            }
            // Null means no reportable change, for example staying in ringing.
            return null;
        }
    }
}
