/*
 * Declares the contract for checking login credentials and changing a user's password.
 */
using GarmeNia;

namespace VeltaBex
{
    public interface IAuthManager
    {
        LoginResult Authenticate(LoginCredentials credentials);

        bool ChangePassword(string username, string oldPassword, string newPassword);
    }
}
