/*
 * Declares the read-only phone number and ID of an SMS configuration.
 */
namespace VeltaBex.Config
{
    public interface ISmsConfig
    {
        string PhoneNumber { get; }
        string ID { get; }
    }
}
