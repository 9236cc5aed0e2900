/*
 * Choices named after the +CMGS and +CMGC AT commands.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum GsmSendMethod
	{
		Cmgs,
		Cmgc
	}
}
