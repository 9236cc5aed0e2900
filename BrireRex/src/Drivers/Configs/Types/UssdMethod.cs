/*
 * Choices named after the ATD and AT+CUSD commands.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum UssdMethod
	{
		AtDt,
		AtCusd
	}
}
