namespace VeltaBex.Message.SMS
{
    /// <summary>
    /// Unknown is 0, so a status that was never assigned reads as not processed.
    /// </summary>
    public enum SmsProcessingStatus
    {
        /// <summary>
        /// Not processed yet
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Before routing requested no routing created.
        /// </summary>
        NoRouting,

        /// <summary>
        /// The driver accepted the sms for sending.
        /// </summary>
        DriverAccepted,
        
        /// <summary>
        /// The driver did not accept the sms for sending
        /// </summary>
        DriverNotAccepted, 
        
        /// <summary>
        /// Sms was successfully sent
        /// </summary>
        DriverSentSuccessfully,

        /// <summary>
        /// Sms was sent, but it is waiting for delivery.
        /// </summary>
        DriverSentWaitForDelivery,

        /// <summary>
        /// Failed to send the sms because of an error.
        /// </summary>
        DriverSendingFailed,

        /// <summary>
        /// Closing the driver ended the sms sending.
        /// </summary>
        DriverSendingTerminated,
        
        /// <summary>
        /// The driver didn't accept the sms because of loop protection
        /// </summary>
        DriverNotAcceptedLoopProtection, 

        /// <summary>
        /// No driver available, sms was stored in queue to wait for sending.
        /// </summary>
        StoredWaitForSending, 

        /// <summary>
        /// Sms was not valid
        /// </summary>
        NotValidSms,

        /// <summary>
        /// Refused before sending (e.g. licence) or by the receiving client.
        /// </summary>
        Rejected,

        /// <summary>
        /// No driver with the given ID is available.
        /// </summary>
        Offline
    }
}
