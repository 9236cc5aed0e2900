namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Combine one member from each group with OR. For example, UdhiIndicator with StoreAndForward
    /// gives 0x43.
    /// </summary>
    public enum EsmClass : byte
    {
        Default = 0x00,			//Default mode is store and forward

        //Message transfer modes (bit 0 and 1)
        DatagramMode = 0x01,
        Transaction = 0x02,
        StoreAndForward = 0x03,

        //Message type modes (bit 2 to 5)
        DeliveryAcknoledgement = 0x08,
        ManualUserAcknoledgement = 0x10,
        ConversionAbort = 0x18,
        DeliveryReceipt = 0x04,
        IntermediateDeliveryNotification = 0x20,

        //GSM network-specific features (bit 6 and 7)
        UdhiIndicator = 0x40,
        ReplyPath = 0x80
    }
}
