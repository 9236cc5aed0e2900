using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using GarmeNia.Encryption;
using EltaTor.ConfigGenerator.Attributes;

namespace PridaRa.Config
{
    [DataContract]
    public class ConfigSmppDriver : ConfigDriverBase
    {
        /// <summary>
        /// The type string is set before SetDefault, which then overrides several base defaults.
        /// </summary>
        public ConfigSmppDriver()
        {
            typestring = "SmppConnection";
            SetDefault();
        }

        ///<summary>
        ///Sets Default Properties
        ///</summary>
        private void SetDefault()
        {
            // Empty address, username and password mean the connection has no usable target until
            // configured.
            SmppServerAddress = "";
            SmppServerPort = 9500;
            Username = "";
            Password = "";
            // Zero is kept as the local port value; any meaning beyond that lies in the driver
            // using it.
            BindToPort = 0;
            AllwaysHoldInContainer = true;
            SystemType = "SMPP";
            BindMode = SmppBindMode.Transceiver;
            AddressRange = "";
            BindNpi = NPI.Unknown;
            BindTon = Ton.Unknown;
            ProtocolVersion = SmppProtocolVersion.P34;
            PhoneNumber = "+441234587";
            // The SMPP driver sets an explicit timeout action; the other drivers leave the enum at
            // its default value.
            SubmitTimeOutAction = SmppSubmitTimeOutAction.SubmitFailed;
            KeepAlivePeriod = 30;
            UseKeepAliverRequest = true;
            SendUnbind = false;
            UseSAR = true;
            UseTLVUDH4TextMsg = true;
            // Pattern for DateTime formatting; "yyMMddHHmm" gives ten digits, for example
            // 2403151230 for 15 March 2024 at 12:30.
            DeliveryreportDateFormat = "yyMMddHHmm";
            UseGsm7BitPackedEncoding = false;
            OptionalParameter = "";
            AlternativeReportHandling = false;
            UseTlvMsgPayload = false;
            PutDeliveryReqToEsm = true;
            PutUDHItoESMforTextSMS = true;
            OverrideDCS = false;
            // A two-character hex string, used only when OverrideDCS is true.
            DCSHexChar = "00";
            SourceNpi = NPI.Unknown;
            DstNpi = NPI.Unknown;
            SourceTon = Ton.Unknown;
            DstTon = Ton.Unknown;
            // Unknown here means no override is applied to inbound numbers.
            HandleUnspecifiedTon = Ton.Unknown;
            // Unlike the GSM and mock drivers, SMPP starts with the Default charset instead of
            // Gsm7bit.
            PreferedCharset = SupportedCharaterSets.Default;
            SumbitServicetype = "";
            // The property name and its summary disagree; the code only stores the flag, with
            // false as default.
            LeavePlusSignInTelnum = false;
            Enabled = true;
        }

        ///<summary>
        /// Address of the SMSC. Hostname or ip address of the SMSC server.
        ///</summary>
        [DataMember]
        public string SmppServerAddress { get; set; }

        ///<summary>
        /// Port of SMSC.
        ///</summary>
        [DataMember]
        public int SmppServerPort { get; set; }

        /// <summary>
        /// Username for SMSC login.
        /// </summary>
        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// Password for SMSC login.
        /// </summary>
        [DataMember]
        [Encrypt]
        public string Password { get; set; }

        ///<summary>
        /// Local Port for SafeBind.
        ///</summary>
        [DataMember]
        public int BindToPort { get; set; }

        /// <summary>
        /// Transmitter, Receiver or Transceiver. Use transceiver more common.
        /// </summary>
        [DataMember]
        public SmppBindMode BindMode { get; set; }

        /// <summary>
        /// System Type Field also called Service Type. Default blank string.
        /// </summary>
        [DataMember]
        public string SystemType { get; set; }

        /// <summary>
        /// Ton of bind command.
        /// </summary>
        [DataMember]
        public Ton BindTon { get; set; }

        /// <summary>
        /// Npi of bind command.
        /// </summary>
        [DataMember]
        public NPI BindNpi { get; set; }

        /// <summary>
        /// Address range.
        /// </summary>
        [DataMember]
        public string AddressRange { get; set; }

        ///<summary>
        /// Which version of smpp protocol do you prefer.
        ///</summary>
        [DataMember]
        public SmppProtocolVersion ProtocolVersion { get; set; }

        /// <summary>
        /// Sends the EnquireLink command (keep alive).  This is a request and a request. Has 2 Params: timeout query
        /// </summary>
        [DataMember]
        public bool UseKeepAliverRequest { get; set; }

        /// <summary>
        /// Keep alive query period. in sec.
        /// </summary>
        [DataMember]
        public int KeepAlivePeriod { get; set; }

        /// <summary>
        /// Sends Unbind command when disconncet. Has no params.
        /// </summary>
        [DataMember]
        public bool SendUnbind { get; set; }

        /// <summary>
        /// Use SAR (sallar TLV fields)
        /// </summary>
        [DataMember]
        public bool UseSAR { get; set; }

        /// <summary>
        /// Concatenated sms messages are used tlv UDH4 codeed text message instead of concat fields in the message.
        /// </summary>
        [DataMember]
        public bool UseTLVUDH4TextMsg { get; set; }

        /// <summary>
        /// yyMMddHHmm format for negative notification
        /// </summary>
        [DataMember]
        public string DeliveryreportDateFormat { get; set; }

        /// <summary>
        /// Sets the mesage format to 7bit packed encoding (default: 8bit)
        /// </summary>
        [DataMember]
        public bool UseGsm7BitPackedEncoding { get; set; }

        /// <summary>
        /// Use tls message payload instead of ShortMessage field in SubmitSm packet.
        /// </summary>
        [DataMember]
        public bool UseTlvMsgPayload { get; set; }

        /// <summary>
        /// Sets the bit0 of esm field in submitSm pdu. Recommended: true.
        /// </summary>
        [DataMember]
        public bool PutDeliveryReqToEsm { get; set; }

        /// <summary>
        /// Set the bit6 of the Esm field in SubmitSm pdu if text message contains udh. Recommended:true.
        /// </summary>
        [DataMember]
        public bool PutUDHItoESMforTextSMS { get; set; }

        /// <summary>
        /// [Specific] Some SMSCs use the DCS field to self routing, so you should
        /// override the default behaviour and set the DCS:0
        /// </summary>
        [DataMember]
        public bool OverrideDCS { get; set; }

        /// <summary>
        /// Optional parameter field hexed string.
        /// </summary>
        [DataMember]
        public string OptionalParameter { get; set; }

        /// <summary>
        /// [Specific] Use this to be compatible with such SMSCs.
        /// </summary>
        [DataMember]
        public bool AlternativeReportHandling { get; set; }

        /// <summary>
        /// [Specific] Hex string of DCS.
        /// </summary>
        [DataMember]
        public string DCSHexChar { get; set; }

        /// <summary>
        /// Source ton field for submitsm pdu. This overits the modem's or a smsc device ton properties.
        /// </summary>
        [DataMember]
        public Ton SourceTon { get; set; }

        /// <summary>
        /// Dest ton field for submitsm pdu. This overits the modem's or a smsc device ton properties.
        /// </summary>
        [DataMember]
        public Ton DstTon { get; set; }

        /// <summary>
        /// Source npi field for submitsm pdu. This overits the modem's or a smsc device npi properties.
        /// </summary>
        [DataMember]
        public NPI SourceNpi { get; set; }


        /// <summary>
        /// Dest npi field for submitsm pdu. This overits the modem's or a smsc device ton properties.
        /// </summary>
        [DataMember]
        public NPI DstNpi { get; set; }

        /// <summary>
        /// Set servicetype of each submitsm packet.
        /// </summary>
        [DataMember]
        public string SumbitServicetype { get; set; }

        /// <summary>
        /// Before sending strips the plus sign of the telnum.
        /// </summary>
        [DataMember]
        public bool LeavePlusSignInTelnum { get; set; }

        /// <summary>
        /// If received a text message with spesified ton. if modem not
        /// recognizes the number type, this handle which ton will be put to the text message.
        /// If left empty it uses the modem's setting.
        /// </summary>
        [DataMember]
        public Ton HandleUnspecifiedTon { get; set; }

        /// <summary>
        /// [Specific] Use the telnum where the queued message comes from to the originator.
        /// Must be ComedQueued message mode in smpp server extension.
        /// </summary>
        [DataMember]
        public bool UseMsgSenderPhoneNumAsOriginator { get; set; }


        /// <summary>
        /// A fixed label shared by all SMPP configs, not a per-instance name.
        /// </summary>
        public override string ToString()
        {
            return "SmppConnection";
        }
    }
}
