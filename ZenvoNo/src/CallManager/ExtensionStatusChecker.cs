using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.CallManager;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia;
using GarmeNia.ServiceLocator;
using VeltaBex;
using ZenvoNo.Util;
using VeltaBex.Log;

namespace ZenvoNo.CallManager
{
    /// <summary>
    ///     The extension status checker class.
    /// </summary>
    internal class ExtensionStatusChecker : IExtensionStatusChecker
    {
        #region Object references

        private IReservationContainer reservationContainer;
        private IExtensionContainer extensionContainer;
        private ISIPRegAuthManager regAuthManager;
        private Ozeki.VoIP.PBX.Services.ICallManager callManager;

        #endregion Object references

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the 
        ///     <see cref="ExtensionStatusChecker"/> class.
        /// </summary>
        public ExtensionStatusChecker()
        {
            this.reservationContainer = ServiceLocator.GetService<IReservationContainer>();
            this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            this.regAuthManager = ServiceLocator.GetService<ISIPRegAuthManager>();
            this.callManager = ServiceLocator.GetService<PBXCallManager>();
        }

        #endregion Constructors


        /// <summary>
        /// Calculates the state of an extension based on the dialed number and 
        /// the calling extension.
        /// </summary>
        /// <param name="routeInfo">The current PBX routing iformation.</param>
        /// <returns>Returns the extension status.</returns>
        public ExtensionStatusResult CheckStatus(RouteInfo routeInfo)
        {
            // Gets caller info
            string callerId = routeInfo.SourceExtension.ExtensionID;

            // Gets the source of the call.
            IExtensionBase caller = routeInfo.SourceExtension;


            // Gets called extension.
            string calleeExtID = routeInfo.DialedDestination.ExtensionID;


            // State of the callee registrar extension
            RegistrationState state = RegistrationState.NotFound;

            // ExtensionBase of the specified callee registrar extension. 
            IExtensionBase extensionToCheck;

            IExtensionBase calleeExtension = extensionContainer.GetExtension(calleeExtID);
            if (calleeExtension != null)
                state = RegistrationState.Registered;
            else if (reservationContainer.Contains(calleeExtID))
                state = RegistrationState.Configured;


            //check extension is registered or configured
            if (state == RegistrationState.Configured)
            {
                // Generates the "Lack of registration information for requested number." 
                // log info and returns it to the method caller.
                ExtensionLogger.Log(caller).LogWithCode(
                    PBXLogCodes.LackOfRegistrationInfo, caller,
                    "extension is not registered");

                return new ExtensionStatusResult(ExtensionStatus.NotFound);                    // 404 not found
            }
            else if (state == RegistrationState.NotFound)
            {
                if (calleeExtension == null)
                {
                    // Generates the  event log message.
                    ExtensionLogger.Log(caller).LogWithCode(
                        PBXLogCodes.LackOfRegistrationInfo, callerId,
                        "dialed number does not exist");
                    return new ExtensionStatusResult(ExtensionStatus.NotFound);                // 404 not found
                }
                else
                {
                    // Generates the  event log message.
                    ExtensionLogger.Log(caller).LogWithCode(
                        PBXLogCodes.LackOfRegistrationInfo, callerId,
                        "dialed number is not registered");
                    return new ExtensionStatusResult(ExtensionStatus.NotFound);                // 404 not found
                }
            }


            //this is an extension
            extensionToCheck = calleeExtension;
            if (extensionToCheck == null)
            {
                return new ExtensionStatusResult(ExtensionStatus.NotFound);                // 404 not found
            }

            // Checks whether the destination phone is enabled.
            if ((extensionToCheck.Type == "SIP") &&
                (!regAuthManager.IsExtensionConfigured(extensionToCheck.ExtensionID)))
            {
                // Generates the "Extension is disabled." log info and returns it to
                // the route.
                ExtensionLogger.Log(caller).LogWithCode(
                    PBXLogCodes.LackOfRegistrationInfo, callerId,
                    "extension is disabled");

                return new ExtensionStatusResult(ExtensionStatus.Busy) { ErrorCode = 480 };                // 480 temporarily unavailable
            }

            // Gets all the relevant call information from the registrar.

            IEnumerable<ISession> sessions = GetSessions(caller, extensionToCheck.ExtensionID, routeInfo.DialInfo);

            // A session already between the two makes the callee busy; that call is left up.
            if (sessions.Any())
            {
                return new ExtensionStatusResult(ExtensionStatus.Busy);
            }

            return new ExtensionStatusResult();
        }

        /// <summary>
        /// Returns the sessions where the supplied callers (caller and callee) are taking part.
        /// </summary>
        /// <param name="caller">The caller extension</param>
        /// <param name="calleeExtID">The callee extension</param>
        /// <param name="dialInfo">The dial info of the callee</param>
        /// <returns>The list of the sessions containing the given caller and callee</returns>
        private IEnumerable<ISession> GetSessions(IExtensionBase caller, string calleeExtID, DialInfo dialInfo)
        {
            IEnumerable<ISession> allSessions = callManager.ActiveSessions;
            List<ISession> sessionsToCheck = new List<ISession>();
            foreach (var session in allSessions)
            {
                bool caseA = GetSessionsCaller(session, caller, calleeExtID, dialInfo);
                if (caseA)
                {
                    sessionsToCheck.Add(session);
                    continue;
                }
                bool caseB = GetSessionsCallee(session, caller, calleeExtID, dialInfo);
                if (caseB)
                {
                    sessionsToCheck.Add(session);
                }
            }
            return sessionsToCheck;
        }

        /// <summary>
        /// Returns true if the caller is the analyzed caller in the session. 
        /// E.g. if we have to check if caller C called callee D 
        /// and we have a session S between C and D 
        /// and there is a call between A and B 
        /// and there is a session U between A and B
        /// and the the caller is C of the session U
        /// then true.
        /// </summary>
        /// <param name="session">The session to check</param>
        /// <param name="caller">The caller </param>
        /// <param name="calleeExtID">The callee</param>
        /// <param name="currentDialInfo">The dial info of the caller</param>
        /// <returns>True if the caller is the caller in the session (see description)</returns>
        private bool GetSessionsCaller(ISession session, IExtensionBase caller, string calleeExtID, DialInfo currentDialInfo)
        {
            var sessionCaller = session.CallerInfo.Owner.ExtensionID;
            var sessionCallee = session.CalleeInfo.Owner.ExtensionID;

            var callerDialInfo = session.CallerInfo.DialInfo.CallerID;
            var calleeDialInfo = session.CalleeInfo.DialInfo.Dialed;
            if (sessionCaller != caller.ExtensionID)
                return false;

            if (sessionCallee != calleeExtID)
                return false;

            bool callerIsOutside = session.CallerInfo.Owner is IOutsideLine;
            bool calleeIsOutside = session.CalleeInfo.Owner is IOutsideLine;
            if (!callerIsOutside && !calleeIsOutside)
            {
                return true;
            }

            if (callerIsOutside && callerDialInfo != currentDialInfo.CallerID)
                return false;

            if (calleeIsOutside && calleeDialInfo != currentDialInfo.Dialed)
                return false;

            return true;
        }

        /// <summary>
        ///  Returns true if the caller is analyzed callee. 
        ///  E.g. if we have to check if the caller C called callee D 
        ///  and we have a session S between C and D 
        ///  and there is a call between A and B 
        ///  and there is a session U between A and B
        ///  and the caller is the callee D of the session U.
        /// </summary>
        /// <param name="session">The session to check</param>
        /// <param name="caller">The caller (C for example in description)</param>
        /// <param name="calleeExtID">the callee (for example D in the description) </param>
        /// <param name="currentDialInfo">The dial info of the callee</param>
        /// <returns>True if the caller is the callee in the session (see description)</returns>
        private bool GetSessionsCallee(ISession session, IExtensionBase caller, string calleeExtID, DialInfo currentDialInfo)
        {
            var sessionCaller = session.CallerInfo.Owner.ExtensionID;
            var sessionCallee = session.CalleeInfo.Owner.ExtensionID;

            var callerDialInfo = session.CallerInfo.DialInfo.CallerID;
            var calleeDialInfo = session.CalleeInfo.DialInfo.Dialed;
            if (sessionCallee != caller.ExtensionID)
                return false;

            if (sessionCaller != calleeExtID)
                return false;

            bool callerIsOutside = session.CallerInfo.Owner is IOutsideLine;
            bool calleeIsOutside = session.CalleeInfo.Owner is IOutsideLine;
            if (!callerIsOutside && !calleeIsOutside)
            {
                return true;
            }

            if (callerIsOutside && callerDialInfo != currentDialInfo.CallerID)
                return false;

            if (calleeIsOutside && calleeDialInfo != currentDialInfo.Dialed)
                return false;

            return true;
        }
    }

}
