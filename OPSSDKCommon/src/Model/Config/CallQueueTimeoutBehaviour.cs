/*
 * What a call queue does on timeout: speak text or transfer.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum CallQueueTimeoutBehaviour : int
    {
        TextToSpeech = 0,
        BlindTransfer = 1
    }
}
