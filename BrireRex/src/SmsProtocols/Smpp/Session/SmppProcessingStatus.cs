namespace BrireRex.SmsProtocols.Smpp.Session
{
    /// <summary>
    /// Because a new status starts as a failure, a status left unset never reads as success.
    /// </summary>
    internal enum SmppProcessingStatus
    {
        FailedatParsing,        // Default state

        FailedInTransaction,
        Accepted,               // Final state - no response Pdu expected
        NotAccepted,
        Sent,
        DeliveryReceived

    }
}
