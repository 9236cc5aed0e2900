using System;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// DeliveryReceipt and DeliveryReceiptFailure share bits 0 and 1 and are alternatives, not a
    /// combination.
    /// </summary>
    [Flags]
    public enum RegisteredDelivery
    {
        None = 0x00,
        DeliveryReceipt = 0x01,		//Set to get a delivery receipt
        DeliveryReceiptFailure = 0x02,	//Set to get a delivery receipt for failures only
        DeliveryAcknoledgement = 0x04,
        ManualAcknoledgement = 0x08,
        IntermediateNotification = 0x10
    }
}
