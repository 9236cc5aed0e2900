/*
 * Maps an SMPP error code to a fixed human-readable string for logs or callers. Known codes give
 * literal text, most starting with a number and a comma and a few with only a leading space; any
 * other value falls back to the enum's own name.
 */
using BrireRex.SmsProtocols.Smpp.Pdus;

namespace BrireRex.SmsProtocols.Smpp
{
    class SmppHelper
    {
        public static string GetErrorMessage(SmppErrorCode errorCode)
        {
            switch (errorCode)
            { 
                case SmppErrorCode.ESME_ROK:
                    return "No error";
                // The leading numbers are literal text, not derived from errorCode, so they cannot
                // be parsed back into a code.
                case SmppErrorCode.ESME_RINVMSGLEN:
                    return "1, message length is invalid";
                case SmppErrorCode.ESME_RINVCMDLEN:
                    return "2, command length is invalid";
                case SmppErrorCode.ESME_RINVCMDID:
                    return "3, invalid command ID";
                case SmppErrorCode.ESME_RINVBNDSTS:
                    return "4, incorrect BIND status for a given command";
                case SmppErrorCode.ESME_RALYNBD:
                    return "5, ESME already in bound state";
                case SmppErrorCode.ESME_RINVREGDLVFLG:
                    return "7, invalid registered delivery flag";
                // This prefix repeats the one returned for ESME_RINVMSGLEN, and the next repeats
                // ESME_RINVCMDLEN's, so two different codes can produce text starting the same
                // way.
                case SmppErrorCode.ESME_ROPTPARNOTALLWD:
                    return "1, optional parameter not allowed";
                case SmppErrorCode.ESME_RINVPARLEN:
                    return "2, invalid parameter length";
                // These entries have no numeric prefix and begin with a space, so callers that
                // concatenate them after other text get one space of separation.
                case SmppErrorCode.ESME_RUNKNOWNERR:
                    return " unknown error";
                case SmppErrorCode.ESME_RSYSERR:
                    return "8, system error";
                case SmppErrorCode.ESME_RINVSRCADR:
                    return " invalid source address";
                case SmppErrorCode.ESME_RINVDSTADR:
                    return " invalid destination address";
                case SmppErrorCode.ESME_RINVMSGID:
                    return " message ID is invalid";
                case SmppErrorCode.ESME_RBINDFAIL:
                    return " Bind failed";
                case SmppErrorCode.ESME_RINVPASWD:
                    return " invalid password";
                case SmppErrorCode.ESME_RINVSYSID:
                    return " invalid system ID";
                case SmppErrorCode.ESME_RMSGQFUL:
                    return "14, message queue full";
                case SmppErrorCode.ESME_ROUTERR:
                    return "400, cannot route message *";
                case SmppErrorCode.ESME_NOCR:
                    return "401, out of credit";
                case SmppErrorCode.ESME_MAXCR:
                    return "402, max credit exceeded";
                case SmppErrorCode.ESME_ACCFROZ:
                    return "403, account frozen";
                case SmppErrorCode.ESME_DATAERR:
                    return "404, bad data";
                case SmppErrorCode.ESME_GENERR:
                    return "405, ESME client error";
                case SmppErrorCode.ESME_RINVSRCTON:
                    return "48, invalid source address TON";
                case SmppErrorCode.ESME_RINVSYSTYP:
                    return "53, invalid system_type field";
                case SmppErrorCode.ESME_RTHROTTLED:
                    return "58, throttling error (ESME has exceeded allowed message limits)";
                case SmppErrorCode.ESME_RINVESMCLASS:
                    // The hint about delivery reports is part of the returned message and reaches
                    // whoever shows it.
                    return "43, invalid esm_class field data, Hint: turn off the request delivery report feature.";
                case SmppErrorCode.ESME_RINVSCHED:
                    return "61, invalid scheduled delivery time";
                case SmppErrorCode.ESME_RINVEXPIRY:
                    return "62, invalid message validity period (expiry time)";
                case SmppErrorCode.ESME_RX_T_APPN:
                    return "64, ESME receiver temporary APP error code";
                case SmppErrorCode.ESME_RX_P_APPN:
                    return "65, ESME receiver permanent APP error code";
                case SmppErrorCode.ESME_RX_R_APPN:
                    return "66, ESME receiver reject message error code";
                // Codes without an entry return the enum member name, or the number as text for a
                // value that has no named member.
                default:
                    return errorCode.ToString();
            }
        }
    }
}
