/*
 * Numeric identifiers for SMPP server log events, running without gaps from 12500 to 12524 and
 * kept apart from the driver codes in LogCodes, which end at 12138. Most names begin with Info,
 * Debug or Error to mark severity.
 */
namespace BrireRex.Log
{
    internal enum LogCodesServer
    {
        /// <summary>
        /// Lifecycle codes; InfoSmppServerServiceStopped comes later, at 12519.
        /// </summary>
        InfoSmppServerServiceStarting = 12500,
        InfoSmppServerServiceStopping = 12501,
        DebugUnknownClientConnect = 12502,
        InfoClientWithWrongUSerName = 12503,
        InfoSmppClientConnected = 12504,
        InfoClientDisconnectedbyRemote = 12505,
        InfoMissingKeepAlive = 12506,
        InfoEnelopePartSent = 12507,
        InfoEnvelopeSuccessfullySent = 12508,
        ErrorAtGetEnvelopeFromPdu = 12509,
        InfoEnvelopeReceived = 12510,
        InfoMaxQueueSizeReachedEnvDropped = 12511,
        InfoEnvelopeSentToEsme = 12512,
        InfoOldClientDropped = 12513,
        DebugCannotFindTransactionInCach = 12514,
        InfoConfigChanged = 12515,
        InfoMessageStoredForSending = 12516,
        InfoSubmitedSmsRoutedTo = 12517,
        ErrorSmppServerPortBusy = 12518,
        InfoSmppServerServiceStopped = 12519,
        InfoDeliveryErrornotrouteText = 12520,
        InfoCannotDeliverSMSClientTransmitterMode = 12521,
        InfoSendDeliveryReport = 12522,
        InfoSendDeliveryReportPduCount = 12523,
        InfoSmppUserEnvelopeSending = 12524,
    }
}
