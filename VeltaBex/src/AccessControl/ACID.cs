/*
 * Holds the identifier strings that AccessControlManager.IsEligible compares against to choose
 * which permission flag to read.
 */
namespace VeltaBex.AccessControl
{
    public class ACID
    {
        public const string ConfigureThroughAPI = "{4035CDD4-E4B3-41E0-9CDC-13315B1D6AC7}";
        public const string AllowAccessToGUI = "{A649982C-838A-4419-9BB5-4BD438B4A646}";
        public const string AllowCallControl = "{F3144DC1-AF8A-405F-9852-84A01597829C}";
    }
}
