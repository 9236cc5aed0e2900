/*
 * Pairs a port number with a flag that marks it as secured, set together through the public
 * constructor.
 */
using System.Runtime.Serialization;

namespace VeltaBex.GUI
{
    [DataContract]
    public class PortInfo
    {
        [DataMember]
        public int Port;

        [DataMember]
        public bool IsSecured;

        private PortInfo()
        {
        }

        public PortInfo(int port, bool isSecured)
        {
            Port = port;
            IsSecured = isSecured;
        }
    }
}
