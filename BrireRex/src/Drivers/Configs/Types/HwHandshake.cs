/*
 * Serial hardware flow-control choice; RtsCts is the zero default.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum HwHandshake
	{
		RtsCts,
		None	
	}
}
