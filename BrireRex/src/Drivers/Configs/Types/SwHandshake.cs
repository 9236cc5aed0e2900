/*
 * Serial software flow-control choice; XonXoff is the zero default.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum SwHandshake
	{
		XonXoff,
		None
	}
}
