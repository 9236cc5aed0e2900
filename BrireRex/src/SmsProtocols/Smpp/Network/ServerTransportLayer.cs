using System.Net.Sockets;
using log4net;
using GarmeNia.Util;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    /// <summary>
    /// Server side of the transport. It wraps a socket that has already been accepted rather than
    /// opening a connection.
    /// </summary>
    internal class ServerTransportLayer : TransportLayerBase
    {
        public ServerTransportLayer(ILog logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Creates communication via sockets.
        /// </summary>
        /// <param name="socket"></param>
        public void CreateTransport(Socket socket)
        {
            // The wrapper's close and packet events feed the base class handlers, which drive the
            // protocol layer above. Receiving starts only after they are attached, because a client
            // sends its bind as soon as it is connected.
            socketClient = new ServerTCPSocket(socket, logger);
            socketClient.ConnectionClosedbyRemote += new System.EventHandler(socketClient_ConnectionClosedbyRemote);
            socketClient.PacketReceived += new System.EventHandler<GenericEventArgs<byte[]>>(socketClient_PacketReceived);
            ((ServerTCPSocket)socketClient).StartReceiving();
        }
    }
}
