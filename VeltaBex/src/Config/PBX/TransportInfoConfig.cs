/*
 * Describes one listening transport by its address, transport type, port and enabled flag. Equals
 * compares all four fields, and List<T>.Contains uses it through IEquatable. GetHashCode combines
 * only three of them, which stays consistent because equal objects share those three.
 */
namespace VeltaBex.Config.PBX
{
    using System;
    using System.Runtime.Serialization;
    using Ozeki.Network;
    using GarmeNia.Settings.Attributes;

    [Serializable]
    [ConfigClass(AllField = true)]
    [DataContract]
    public class TransportInfoConfig : IEquatable<TransportInfoConfig>
    {
        /// <summary>
        /// Parameterless construction starts with Enabled set to true.
        /// </summary>
        private TransportInfoConfig()
        {
            Enabled = true;
        }

        public TransportInfoConfig(string localAddress, TransportType transportType, int port, bool enabled)
        {
            LocalAddress = localAddress;
            TransportType = transportType;
            Port = port;
            Enabled = enabled;
        }

        [DataMember]
        public string LocalAddress { get; set; }

        [DataMember]
        public TransportType TransportType { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        public bool Equals(TransportInfoConfig other)
        {
            if (other == null)
                return false;

            return other.TransportType == TransportType && other.Port == Port && other.LocalAddress == LocalAddress && other.Enabled == Enabled;
        }

        public override int GetHashCode()
        {
            // Enabled is left out of the hash, so objects that differ only in Enabled share a hash
            // and are told apart by Equals.
            return Port.GetHashCode() + TransportType.GetHashCode() + LocalAddress.GetHashCode();
        }
    }
}
