/*
 * Pairs a VoIP transfer state with a call id; unlike the id, the state can be changed after
 * construction.
 */
using Ozeki.VoIP;

namespace VelneZa.Client.Call {
    internal class CallTransferStateInfo {
        public CallTransferStateInfo(TransferState transferState, string callId) {
            TransferState = transferState;
            CallId = callId;
        }
        public TransferState TransferState { get; set; }
        public string CallId { get; private set; }
    }
}
