/*
 * Holds a constant GUID string used as the SMS service menu identifier.
 */
namespace PridaRa.GUI
{
    public class SMSMenuID
    {
        public const string SMSService = "{071b134c-ff8a-4bf6-b91e-46d144b3609b}";
    }
}
