/*
 * Choices named after the +CMGL, +CMGR and +CMT AT commands.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum GsmMethod
	{
		Cmgl,
		Cmgr,
		Cmt
	}
}
