/*
 * Defines the three registration states an item can be in.
 */
namespace ZenvoNo.CallManager
{
    public enum RegistrationState
    {
        NotFound,
        Configured,
        Registered
    }
}
