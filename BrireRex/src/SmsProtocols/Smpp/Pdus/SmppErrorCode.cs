namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Command status carried in every response header. Only ESME_ROK, zero, means success. Only
    /// some codes are listed, so a received status may match no member and must still be handled.
    /// </summary>
    public enum SmppErrorCode : uint
    {
        //General errors
        ESME_ROK = 0x00000000,		//SUCCESS
        ESME_RINVMSGLEN = 0x00000001,	//Message Length is invalid
        ESME_RINVCMDLEN = 0x00000002,	//Command Length is invalid
        ESME_RINVCMDID = 0x00000003,	//Invalid Command ID
        ESME_RINVBNDSTS = 0x00000004,	//Invalid BIND Status for given command
        ESME_RALYNBD = 0x00000005,	//ESME Already in Bound State
        ESME_RINVREGDLVFLG = 0x00000007, //Invalid Registered Delivery Flag
        ESME_RSYSERR = 0x00000008,	//System Error
        ESME_RINVSRCADR = 0x0000000A,	//Invalid Source Address
        ESME_RINVDSTADR = 0x0000000B,	//Invalid Dest Addr
        ESME_RINVMSGID = 0x0000000C,	//Message ID is invalid
        ESME_RBINDFAIL = 0x0000000D,	//Bind Failed
        ESME_RINVPASWD = 0x0000000E,	//Invalid Password
        ESME_RINVSYSID = 0x0000000F,	//Invalid System ID
        ESME_RMSGQFUL = 0x00000014,	//Message Queue Full

        ESME_RINVESMCLASS = 0x00000043,	//Invalid esm_class field data
        ESME_RINVSRCTON = 0x00000048,	//Invalid Source address TON
        ESME_RINVSYSTYP = 0x00000053,	//Invalid system_type field
        ESME_RTHROTTLED = 0x00000058,	//Throttling error (ESME has exceeded allowed message limits)]

        ESME_RINVSCHED = 0x00000061,	//Invalid Scheduled Delivery Time
        ESME_RINVEXPIRY = 0x00000062,	//Invalid message validity period (expiry time)
        /// <summary>
        /// Codes 0x64 to 0x66 are returned by an ESME that receives a deliver_sm.
        /// </summary>
        ESME_RX_T_APPN = 0x00000064,	//ESME Receiver Temporary App Error Code
        ESME_RX_P_APPN = 0x00000065,	//ESME Receiver Permanent App Error Code
        ESME_RX_R_APPN = 0x00000066,	//ESME Receiver Reject Message Error Code

        ESME_ROPTPARNOTALLWD = 0x000000C1,	//Optional Parameter not allowed
        ESME_RINVPARLEN = 0x000000C2,	//Invalid Parameter Length.
        ESME_RUNKNOWNERR = 0x000000FF,	//Unknown Error

        //Vendor-specific errors
        ESME_ROUTERR = 0x00000400,	//No route found to the destination
        /// <summary>
        /// Codes from 0x400 up lie outside the general range, and peers may use them differently.
        /// </summary>
        ESME_NOCR = 0x00000401,
        ESME_MAXCR = 0x00000402,
        ESME_ACCFROZ = 0x00000403,
        ESME_DATAERR = 0x00000404,
        ESME_GENERR = 0x00000405
    }
}
