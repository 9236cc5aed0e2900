/*
 * Defines a WCF service contract through which a GUI client fetches JsonCallHistoryData lists for
 * a master session, reads the earliest call time, looks up one session entry and deletes recording
 * files, alongside an enum of call states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VeltaBex.CallHistory;
using VeltaBex.GUI.CallHistory.Json;
using System.ServiceModel;

namespace VeltaBex.GUI.CallHistory
{
    /// <summary>
    /// Each member has an explicit integer value, so reordering members keeps the stored or
    /// transmitted numbers unchanged.
    /// </summary>
    public enum CallHistoryCommonState : int
    {
        Aborted = 0,
        Ringing = 1,
        CalleeHungUp = 2,
        CallerHungUp = 3,
        Error = 4,
        InCall = 5,
        Busy = 6,
        NotAnswered = 7,
        NotFound = 8,
        Hold = 9,
        Transfer = 10,
        Cancelled = 11,
        TransferCompleted = 12,
    }

    [ServiceContract]
    public interface ICallGUIService
    {
        [OperationContract]
        List<JsonCallHistoryData> GetInfo(String masterSessionId);

        /**
         * obtain the date and time of the earliest known call
         */
        [OperationContract]
        DateTime GetFirstCallDateTime();

        /**
         * obtain a specific call/session
         */
        [OperationContract]
        CallHistoryEntry GetCallHistoryEntry(String sessionId);

        [OperationContract]
        void DeleteRecordingFile(String id);
    }
}
