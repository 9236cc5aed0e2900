/*
 * Contract for the SMPP server's Start and Stop lifecycle calls.
 */
namespace BrireRex.SmppServer
{
    interface ISmppServerService
    {
        void Start();

        void Stop();
    }
}
