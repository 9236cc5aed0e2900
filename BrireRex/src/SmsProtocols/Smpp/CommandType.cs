namespace BrireRex.SmsProtocols.Smpp
{
    /// <summary>
    /// SMPP 3.4 command_id values.
    /// </summary>
    public enum CommandType : uint
    {
        GenericNACK = 0x80000000,
        BindReceiver = 0x00000001,
        BindReceiverResp = 0x80000001,
        BindTransmitter = 0x00000002,
        BindTransmitterResp = 0x80000002,
        QuerySm = 0x00000003,
        QuerySmResp = 0x80000003,
        SubmitSm = 0x00000004,
        SubmitSmResp = 0x80000004,
        DeliverSm = 0x00000005,
        DeliverSmResp = 0x80000005,
        UnBind = 0x00000006,
        UnBindResp = 0x80000006,
        CancelSm = 0x00000008,
        CancelSmResp = 0x80000008,
        BindTransceiver = 0x00000009,
        BindTransceiverResp = 0x80000009,
        EnquireLink = 0x00000015,
        EnquireLinkResp = 0x80000015,
        AlertNotification = 0x00000102,
        DataSm = 0x00000103,
        DataSmResp = 0x80000103
    }
}
