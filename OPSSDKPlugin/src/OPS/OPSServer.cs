/*
 * Base server that owns a TcpServer listener. Each accepted TCPClient is wrapped in a
 * MessageProcessorClient, passed to the OnClientConnected hook for subclasses, and then marked
 * ready.
 */
using System.Net;
using OPSSDKCommon;
using OPSSDKPlugin.OPS.TCP;

namespace OPSSDKPlugin.OPS
{
    public class OPSServer
    {
        #region Fields
        private TcpServer tcpServer;
        #endregion

        #region Constructors
        public OPSServer(IPAddress address, int port)
        {
            tcpServer = new TcpServer(address, port);
            tcpServer.ClientConnected += tcpServer_ClientConnected;
        }
        #endregion

        #region Methods

        public void Start()
        {
            tcpServer.Start();
        }

        public void Stop()
        {
            tcpServer.Stop();
        }

        private void tcpServer_ClientConnected(object sender, TCPClient e)
        {
            MessageProcessorClient client = new MessageProcessorClient(e);
            OnClientConnected(client);
            // Ready is called only after OnClientConnected returns, so subclass setup, such as
            // event subscriptions, is in place before it.
            client.Ready();
        }

        protected virtual void OnClientConnected(IClient client)
        {
        }
        #endregion
    }
}
