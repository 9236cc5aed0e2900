/*
 * Names how a charset gets chosen; BestMatch is zero.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum CharsetMode
	{
		BestMatch,
		Transform,
		Enforce
	}
}
