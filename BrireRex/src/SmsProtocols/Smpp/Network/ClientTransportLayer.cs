namespace BrireRex.SmsProtocols.Smpp.Network
{
    internal class ClientTransportLayer : TransportLayerBase
    {

        public ClientTransportLayer(log4net.ILog logger) :base(logger)
        {
        }

        /// <summary>
        /// DO NOT CHANGE: Is used by reflection to create a transport layer.
        /// </summary>
        public bool CreateTransport(string host, int port)
        {
            // The handlers must be attached before Connect, because the receive loop can start and
            // deliver data as soon as the connection completes.
            this.socketClient = new TCPSocketClient(logger);
            this.socketClient.ConnectionClosedbyRemote += socketClient_ConnectionClosedbyRemote;
            this.socketClient.PacketReceived += socketClient_PacketReceived;
            return ((TCPSocketClient)socketClient).Connect(host, port);
        }
    }
}
