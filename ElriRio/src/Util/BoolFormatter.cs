/*
 * Extension method that turns a bool into the words "enabled" or "disabled".
 */
namespace ElriRio.Util
{
    public static class BoolFormatter
    {
        public static string Format(this bool value)
        {
            return value ? "enabled" : "disabled";
        }
    }
}
