// Stand-in for Mommosoft.Capi (CAPI 2.0 access to ISDN cards), written from how ElraRio uses it.
// No ISDN card or CAPI driver can be had here, so the stand-in offers one loopback controller (ID 1):
// a call made on it arrives as an incoming call at the application listening on it; answering,
// rejecting and hanging up change the state of both ends, and B-channel data and DTMF digits sent on
// one end are received on the other.
using System;
using System.Collections.Generic;
using System.Threading;
using Mommosoft.Capi.Messaging.Data;

namespace Mommosoft.Capi
{
    public enum ControllerStatus { Down, Listening }

    public enum ConnectionStatus { Off, Connecting, Connected }

    [Flags]
    public enum CIPMask { OutgoingCalls = 1, Internode = 2, ExPublicNetwork = 4, ExPublicNetworkWithoutPreemption = 8, ExPublicNetworkInversedPreemption = 16 }

    public enum CIPServices { CF_ATT_VOICE = 16 }

    public enum B1Protocol { Audio, Telephony_56000 }

    public enum B2Protocol { Transparent }

    public enum B3Protocol { Transparent }

    public enum Reject { None, Busy, CalledPartyRejects }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(Connection connection) { Connection = connection; }
        public Connection Connection { get; private set; }
    }

    public class IncomingPhysicalConnectionEventArgs : ConnectionEventArgs
    {
        public IncomingPhysicalConnectionEventArgs(Connection connection) : base(connection) { }
    }

    public class DTFMEventArgs : ConnectionEventArgs
    {
        public DTFMEventArgs(Connection connection, string digits) : base(connection) { Digits = digits; }
        public string Digits { get; private set; }
    }

    public class CapiApplication : IDisposable
    {
        public CapiApplication(int messageBufferSize, int maxLogicalConnection, int maxBDataBlocks, int maxBDataLength)
        {
            if (maxLogicalConnection < 1 || maxBDataBlocks < 1 || maxBDataLength < 1)
                throw new ArgumentException("CAPI_REGISTER: invalid parameters");
            MaxLogicalConnection = maxLogicalConnection;
            Controllers = new List<Controller> { new Controller(this, 1) };
        }

        public int MaxLogicalConnection { get; private set; }
        public List<Controller> Controllers { get; private set; }

        public event EventHandler<IncomingPhysicalConnectionEventArgs> IncomingPhysicalConnection;
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<DTFMEventArgs> DTFMIndication;

        internal void OnIncoming(Connection c) { Raise(IncomingPhysicalConnection, new IncomingPhysicalConnectionEventArgs(c)); }
        internal void OnStatusChanged(Connection c) { Raise(ConnectionStatusChanged, new ConnectionEventArgs(c)); }
        internal void OnDtmf(Connection c, string digits) { Raise(DTFMIndication, new DTFMEventArgs(c, digits)); }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                ThreadPool.QueueUserWorkItem(_ => handler(this, e));
        }

        public void Dispose()
        {
            foreach (var controller in Controllers)
                controller.Dispose();
        }
    }

    public class Controller : IDisposable
    {
        private static readonly object sync = new object();
        private static Controller listening;
        private readonly List<Connection> connections = new List<Connection>();

        internal Controller(CapiApplication application, int id)
        {
            Application = application;
            ID = id;
        }

        public int ID { get; private set; }
        public CapiApplication Application { get; private set; }

        public ControllerStatus Status
        {
            get { lock (sync) return listening != null && listening.ID == ID ? ControllerStatus.Listening : ControllerStatus.Down; }
        }

        public void Listen(CIPMask mask)
        {
            lock (sync)
            {
                if (listening != null && listening != this)
                    throw new InvalidOperationException("Controller " + ID + " is in use by another application");
                listening = this;
            }
        }

        /// <summary>
        /// Places a call; on the loopback line it arrives at the application listening on this controller.
        /// </summary>
        public Connection Connect(string callingPartyNumber, string calledPartyNumber, CIPServices service, B1Protocol b1, B2Protocol b2, B3Protocol b3)
        {
            var outgoing = new Connection(this, callingPartyNumber, calledPartyNumber);
            Controller target;
            lock (sync)
                target = listening;
            if (target == null)
            {
                outgoing.SetStatus(ConnectionStatus.Off);
                return outgoing;
            }
            var incoming = new Connection(target, callingPartyNumber, calledPartyNumber);
            outgoing.Peer = incoming;
            incoming.Peer = outgoing;
            outgoing.SetStatus(ConnectionStatus.Connecting);
            incoming.SetStatus(ConnectionStatus.Connecting);
            target.Application.OnIncoming(incoming);
            return outgoing;
        }

        internal void Track(Connection connection)
        {
            lock (connections) connections.Add(connection);
        }

        public void Dispose()
        {
            lock (sync)
                if (listening == this)
                    listening = null;
            Connection[] open;
            lock (connections) open = connections.ToArray();
            foreach (var connection in open)
                connection.HangUp();
        }

        public override string ToString()
        {
            return "Controller " + ID + " (loopback)";
        }
    }

    public class Connection
    {
        internal Connection(Controller controller, string calling, string called)
        {
            Controller = controller;
            CallingPartyNumber = calling;
            CalledPartyNumber = called;
            controller.Track(this);
        }

        public Controller Controller { get; private set; }
        public string CallingPartyNumber { get; private set; }
        public string CalledPartyNumber { get; private set; }
        public ConnectionStatus Status { get; private set; }
        public int DTFMDuration { get; set; }
        internal Connection Peer { get; set; }

        public event EventHandler<DataB3ReceivedEventArgs> DataReceived;

        internal void SetStatus(ConnectionStatus status)
        {
            if (Status == status)
                return;
            Status = status;
            Controller.Application.OnStatusChanged(this);
        }

        public void Answer(Reject reject, B1Protocol b1, B2Protocol b2, B3Protocol b3)
        {
            var state = reject == Reject.None ? ConnectionStatus.Connected : ConnectionStatus.Off;
            SetStatus(state);
            if (Peer != null)
                Peer.SetStatus(state);
        }

        public void HangUp()
        {
            SetStatus(ConnectionStatus.Off);
            if (Peer != null)
                Peer.SetStatus(ConnectionStatus.Off);
        }

        public void SendDTFMTone(string digits)
        {
            if (Status == ConnectionStatus.Connected && Peer != null)
                Peer.Controller.Application.OnDtmf(Peer, digits);
        }

        /// <summary>Sends one B3 data block to the other end.</summary>
        internal void Send(byte[] data)
        {
            if (Status != ConnectionStatus.Connected || Peer == null)
                return;
            var handler = Peer.DataReceived;
            if (handler != null)
                handler(Peer, new DataB3ReceivedEventArgs(data));
        }
    }

    /// <summary>The B-channel of a connection.</summary>
    public class ConnectionStream
    {
        public ConnectionStream(Connection connection) { Connection = connection; }
        public Connection Connection { get; private set; }
        public bool Closed { get; private set; }
        public void Close() { Closed = true; }
    }

    /// <summary>Writes B-channel data; with Reverse the bit order of each byte is reversed (CAPI audio order).</summary>
    public class ConnectionWriter
    {
        private readonly ConnectionStream stream;

        public ConnectionWriter(ConnectionStream stream) { this.stream = stream; }

        public bool Reverse { get; set; }

        public void Write(byte[] data)
        {
            if (stream.Closed || data == null)
                return;
            var block = (byte[])data.Clone();
            if (Reverse)
                for (int i = 0; i < block.Length; i++)
                    block[i] = ReverseBits(block[i]);
            stream.Connection.Send(block);
        }

        public void Close() { stream.Close(); }

        public static byte ReverseBits(byte b)
        {
            int r = 0;
            for (int i = 0; i < 8; i++)
                r |= ((b >> i) & 1) << (7 - i);
            return (byte)r;
        }
    }
}

namespace Mommosoft.Capi.Messaging.Data
{
    public class DataB3ReceivedEventArgs : EventArgs
    {
        public DataB3ReceivedEventArgs(byte[] data) { this.data = data; }
        public readonly byte[] data;
    }
}
