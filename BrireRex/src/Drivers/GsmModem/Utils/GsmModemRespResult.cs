/*
 * Classifies a modem reply: final result codes, a line, or timeout.
 */
namespace BrireRex.Drivers.GsmModem.Utils
{
	internal enum GsmModemRespResult
	{
		Ok,
		Error,
		Line,
		TimeOut,
		CMSError,
		Unknown,
        Connect,
        Busy,
        NoCarrier

	}
}
