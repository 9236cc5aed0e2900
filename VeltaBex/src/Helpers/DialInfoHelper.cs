/*
 * Returns a fixed host name that does not depend on any configuration.
 */
namespace VeltaBex.Helpers
{
    public class DialInfoHelper
    {
         public static string GetPBXHost()
        {
            return "pbx.example";
        }
    }
}
