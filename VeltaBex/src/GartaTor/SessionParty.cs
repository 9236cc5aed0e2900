/*
 * Names a side of a call session: caller, callee, or both.
 */
namespace VeltaBex.GartaTor
{
    public enum SessionParty
    {
        Caller,
        Callee,
        All
    }
}
