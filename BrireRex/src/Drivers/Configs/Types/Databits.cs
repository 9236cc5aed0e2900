/*
 * Serial data-bit setting; Eight is the zero default value.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum Databits
	{
		Eight,
		Seven
	}
}
