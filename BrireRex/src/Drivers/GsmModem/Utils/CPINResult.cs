/*
 * SIM states a modem reports for AT+CPIN, plus ERROR, UNKNOWN.
 */
namespace BrireRex.Drivers.GsmModem.Utils
{
	internal enum CPINResult
	{
		PIN1,
		PUK1,
		PIN2,
		PUK2,
		PHSIM,
		PHNET,
		READY,
		ERROR,
		UNKNOWN
	}
}
