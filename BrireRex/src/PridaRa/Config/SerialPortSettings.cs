using System;
using System.IO.Ports;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;

namespace PridaRa.Config
{
    /// <summary>
    /// contans the settings of serialport
    /// </summary>
    [DataContract]
    [GarmeNia.Settings.Attributes.ConfigClass(AllField = true)]
    [Serializable]
    public class SerialPortSettings:ISerialPortSettings
    {

        /// <summary>
        /// Get or Set the connection speed
        /// </summary>
        [DataMember]
        public int BaudRate { get; set; }

        /// <summary>
        /// Get or set the number of data bits
        /// </summary>
        /// 
        [DataMember]
        public int DataBits { get; set; }

        /// <summary>
        /// Get or set the StopBits attributes
        /// </summary>
        [DataMember]
        public StopBits StopBits { get; set; }

        /// <summary>
        /// Gets or Sets the data flow for communication.
        /// </summary>
        [DataMember]
        public Handshake FlowControl { get; set; }

        /// <summary>
        /// Gets or Sets the parity type for the connection
        /// </summary>
        [DataMember]
        public Parity Parity { get; set; }

        /// <summary>
        /// Get or Set the communication port name
        /// </summary>
        [DataMember]
        public string PortName { get; set; }

        /// <summary>
        /// get or set the mobilephone serialport speed
        /// </summary>
        /// 
        [DataMember]
        public bool SlowModem { get; set; }


        /// <summary>
        /// Defaults: 115200 baud, 8 data bits, no parity, one stop bit, RTS handshake on COM1,
        /// normal modem speed.
        /// </summary>
        public SerialPortSettings()
        {
            BaudRate = 115200;
            DataBits = 8;
            FlowControl = Handshake.RequestToSend;
            Parity = Parity.None;
            PortName = "COM1";
            StopBits = StopBits.One;
            SlowModem = false;
        }

        /// <summary>
        /// Copy constructor; every field is a value type or an immutable string, so the copy shares
        /// no mutable state with source.
        /// </summary>
        public SerialPortSettings(SerialPortSettings source)
        {
            this.PortName = source.PortName;
            this.BaudRate = source.BaudRate;
            this.DataBits = source.DataBits;
            this.FlowControl = source.FlowControl;
            this.Parity = source.Parity;
            this.StopBits = source.StopBits;
            this.SlowModem = source.SlowModem;
        }
    }
}
