using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PridaRa.Config
{
    [DataContract]
    [Serializable]
    public class ConfigGSMModemDriver : ConfigDriverBase
    {

        /// <summary>
        /// The type string must be set before SetDefault, and base defaults have already run at
        /// this point.
        /// </summary>
        public ConfigGSMModemDriver()
        {
            typestring = "SMSModem";
            SetDefault();
        }

        [DataMember]
        public bool SlowCommunication { get; set; }

        [DataMember]
        public int KeepAlive { get; set; }

        /// <summary>
        /// Gets or sets the comm properties based on serial.
        /// </summary>
        /// <value>The comm properties.</value>
        [DataMember]
        public SerialPortSettings PortSettings { get; set; }


        /// <summary>
        /// Gets or sets the no PDU mode.
        /// </summary>
        /// <value>The no PDU mode.</value>
        [DataMember]
        public bool NoPduMode { get; set; }

        /// <summary>
        /// Gets or sets the pin code.
        /// </summary>
        /// <value>The pin code.</value>
        [DataMember]
        public string PinCode { get; set; }

        /// <summary>
        /// Gets or sets the send method. default is "CMGS".
        /// </summary>
        /// <value>The send method.</value>
        [DataMember]
        public string SendMethod { get; set; }

        /// <summary>
        /// Gets or sets the receive method. default is "CMGL".
        /// </summary>
        /// <value>The receive method.</value>
        [DataMember]
        public string ReceiveMethod { get; set; }

        /// <summary>
        /// Gets or sets the SMS service center address.
        /// </summary>
        /// <value>The SMS service center address.</value>
        [DataMember]
        public string SmsServiceCenterAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [override SIM SMSC].
        /// </summary>
        /// <value><c>true</c> if [override SIM SMSC]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool OverrideSimSMSC { get; set; }


        /// <summary>
        /// Leaves SMS messages on sim after read operation.
        /// </summary>
        [DataMember]
        public bool CanLeaveMessages { get; set; }

        /// <summary>
        /// stores info if SCA is included in PDU.
        /// </summary>
        /// <value><c>true</c> if [include SC ain pdu]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IncludeSCAinPdu { get; set; }

        /// <summary>
        /// if true modem command echo is not looped back (echo must be turned off!)
        /// </summary>
        /// <value><c>true</c> if [no loopback]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool NoLoopback { get; set; }

        /// <summary>
        /// Gets or sets the hw handshake.
        /// </summary>
        /// <value>The hw handshake.</value>
        [DataMember]
        public string HwHandshake { get; set; }

        /// <summary>
        /// Gets or sets the sw handshake.
        /// </summary>
        /// <value>The sw handshake.</value>
        [DataMember]
        public string SwHandshake { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable sending].
        /// </summary>
        /// <value><c>true</c> if [enable sending]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool EnableSending { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether [enable receiving].
        /// </summary>
        /// <value><c>true</c> if [enable receiving]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool EnableReceiving { get; set; }

        /// <summary>
        /// gets or sets the init commands (default : AT).
        /// </summary>
        /// <value>The init command1.</value>
        [DataMember]
        public string ModemInitCommand1 { get; set; }

        /// <summary>
        /// Gets or sets the modem init command2 (default "").
        /// </summary>
        /// <value>The modem init command2.</value>
        [DataMember]
        public string ModemInitCommand2 { get; set; }

        /// <summary>
        /// Gets or sets the init command3 (default "").
        /// </summary>
        /// <value>The modem init command3.</value>
        [DataMember]
        public string ModemInitCommand3 { get; set; }

        /// <summary>
        /// Indicates that delay is inserted betwen messages.
        /// </summary>
        [DataMember]
        public bool DelayAfterSubmit { get; set; }

        /// <summary>
        /// In seconds.
        /// </summary>
        [DataMember]
        public int DelaySubmitInterval { get; set; }

        /// <summary>
        /// Not set in SetDefault, so it starts false.
        /// </summary>
        [DataMember]
        public bool InstantReconnetOnTimeout { get; set; }



        /// <summary>
        /// Overrides the base PhoneNumber and sets the GSM character set; SubmitTimeOut, window
        /// size and delivery report settings keep the base values.
        /// </summary>
        private void SetDefault()
        {
            // Already true from the base constructor; repeated here so this driver's defaults read
            // complete on their own.
            AllwaysHoldInContainer = true;
            SlowCommunication = false;
            // A new instance each time, so two GSM configs never share one port settings object.
            PortSettings = new SerialPortSettings();
            NoPduMode = false;
            PinCode = "";
            SendMethod = "CMGS";
            ReceiveMethod = "CMGL";
            SmsServiceCenterAddress = "";
            OverrideSimSMSC = false;
            // This replaces the base default number for GSM connections.
            PhoneNumber = "4489577";
            CanLeaveMessages = true;
            IncludeSCAinPdu = false;
            NoLoopback = false;
            HwHandshake = "Rts/Cts";
            SwHandshake = "XON/XOFF";
            EnableReceiving = true;
            EnableSending = true;
            ModemInitCommand1 = "AT";
            ModemInitCommand2 = "";
            ModemInitCommand3 = "";
            PreferedCharset = SupportedCharaterSets.Gsm7bit;
            // Used only when DelayAfterSubmit is true, which defaults to false, so no delay
            // happens until that is enabled.
            DelaySubmitInterval = 5;
            Enabled = true;
        }

        /// <summary>
        /// Returns a fixed label, not the ID or DisplayName, so every GSM config prints the same.
        /// </summary>
        public override string ToString()
        {
            return "GsmConnection";
        }

    }
}
