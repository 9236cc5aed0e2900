/*
 * Lists two activation kinds; Internet is zero, the enum's default value.
 */
namespace CyraLia.Models
{
    public enum ActivationType
    {
        Internet,
        Email
    }
}
