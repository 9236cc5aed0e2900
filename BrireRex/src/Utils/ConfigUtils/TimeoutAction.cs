/*
 * Ways a submit timeout may be treated; SubmitSuccessful is zero.
 */
namespace BrireRex.Utils.ConfigUtils
{
    public enum TimeoutAction
    {
        SubmitSuccessful,
        SubmitFailed,
        SubmitRetry
    }
}
