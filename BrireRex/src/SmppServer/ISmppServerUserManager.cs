/*
 * Contract passing an accepted Socket to SMPP client authentication and user handling.
 */
using System.Net.Sockets;

namespace BrireRex.SmppServer
{
    interface ISmppServerUserManager
    {
        void TryToAuthenticateAsClient(Socket socket);

        void DropAllClients();

        void InicializeRegisteredUsers();
    }
}
