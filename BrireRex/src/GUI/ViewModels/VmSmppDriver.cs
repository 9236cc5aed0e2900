/*
 * Describes the settings form for an SMPP connection as an attribute-annotated view model that has
 * only properties. Its sections run from identity and server login through bind options, link
 * management, submission, message data and field encoding, and each section begins with Page or
 * Group attributes on its first property. DataAnnotations attributes set the limits: port ranges,
 * string lengths and a hex pattern for optional parameters. ScaffoldColumn(false) keeps DCSHexChar
 * off the generated form. Many settings are enums from the PridaRa config namespace, shown as
 * combo boxes or radio lists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.Config;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace BrireRex.GUI.ViewModels
{
    [Html(IncludeJavascript = "/DllResources/BrireRex/GUI/Scripts/smppConfigHelper.js")]
    class VmSmppDriver: IVMDriverBase
    {
        /// <summary>
        /// Private inline CSS text, so only this class can refer to it.
        /// </summary>
        private const string numberstyle = "width:30px";

        /// <summary>
        /// Required fails validation when the provider name is missing, and the read-only HTML
        /// attribute keeps the generated field from being edited.
        /// </summary>
        [Group("Settings", "Specify the telephone number and assign a service provider name to this connection.")]
        [Required][Html(Readonly = "readonly")]
        [Display(Name = "Service provider name")]
        public string ID { get; set; }

        [StringLength(20)]
        [Display(Name="Telephone number")]
        public string PhoneNumber { get; set; }

        [Display(Name = "Use sender phone numer included in the message")]
        public bool UseMsgSenderPhoneNumAsOriginator { get; set; }

        /// <summary>
        /// In this class, only this flag and MessagesPerMinute carry the DataMember attribute.
        /// </summary>
        [Display(Name = "Accept and queue messages for delivery if offline")]
        [DataMember]
        public bool AllwaysHoldInContainer { get; set; }

        /// <summary>
        /// StringLength(100) caps the host name or address at 100 characters; the Group attribute
        /// here opens the SMPP server section.
        /// </summary>
        [StringLength(100)]
        [Display(Name = "Host")]
        [Group("SMPP server","Specify the SMPP server settings. (This information is provided by the SMS service provider when you subscribe to the service).")]
        public string SmppServerAddress { get; set; }

        /// <summary>
        /// Range(1, 65535) is inclusive and covers the valid TCP port numbers, so 0 is rejected
        /// here, while BindToPort below accepts 0 to mean disabled.
        /// </summary>
        [Display(Name = "Port")]
        [Range(1, 65535)]
        public int SmppServerPort { get; set; }

        [Display(Name = "Use source port", Description="Optional, 0 means disabled.")]
        [Range(0, 65535)]
        public int BindToPort { get; set; }

        /// <summary>
        /// Username and Password have no length limit; DataType.Password marks the latter as a
        /// password value.
        /// </summary>
        public string Username { get; set; }

        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Range(0, 60000) is inclusive; per the description, 0 selects the licence default rate.
        /// </summary>
        [Group("Message processing capabilities", "This option determines the message processing speed of this extension or outside line.")]
        [Display(Name = "Override message processing speed (MPM)", Description = "This option enables you to control the message processing speed of this given extension or outside line. If left blank, the message processing speed of your license will be used instead. Please note that you can not exceed the speed of your license, and the message processing speed is shared between all message processing extensions or outside lines in Ozeki Phone System XE. Set 0 for default value.")]
        [Range(0, 60000)]
        [DataMember]
        public int MessagesPerMinute { get; set; }

        /// <summary>
        /// Opens the Connection page. Protocol version, bind mode, TON and NPI are enum choices
        /// shown as combo boxes.
        /// </summary>
        [Page("Connection")]
        [Group("SMPP bind / unbind")]
        [DataType("ComboBox")]
        public PridaRa.Config.SmppProtocolVersion ProtocolVersion { get; set; }

        /// <summary>
        /// StringLength(30) limits the system type to 30 characters.
        /// </summary>
        [StringLength(30)]
        public string SystemType { get; set; }

        [Display(Name="Bind mode")]
        [DataType("ComboBox")]
        public PridaRa.Config.SmppBindMode BindMode { get; set; }

        [Display(Name = "Address range")]
        public string AddressRange { get; set; }

        [Display(Name = "Bind TON")]
        [DataType("ComboBox")]
        public PridaRa.Config.Ton BindTon { get; set; }

        [Display(Name = "Bind NPI")]
        [DataType("ComboBox")]
        public PridaRa.Config.NPI BindNpi { get; set; }

        [Display(Name = "Send SMPP UNBIND at disconnect")]
        public bool SendUnbind { get; set; }

        /// <summary>
        /// The window size has no Range attribute, so the annotations put no bound on it; the group
        /// text suggests raising it only when the provider supports windowing.
        /// </summary>
        [Group("Communication link management", "If your SMPP service provider supports windowing, increase the window size.")]
        public int ProtocolWindowSize { get; set; }

        /// <summary>
        /// Per the descriptions, the keepalive period below is in seconds and goes together with
        /// this flag.
        /// </summary>
        [Display(Name = "Send keepalive packets", Description = "To generate some traffic periodically, set a keepalive period.")]
        public bool UseKeepAliverRequest { get; set; }

        [Display(Name = "Keepalive period", Description = "sec")]
        public int KeepAlivePeriod { get; set; }

        [Page("Message submission")]
        [Group("Delivery reports", "Delivery reports give you message delivery status for submitted messages. They are returned by the service provider when a message arrives to the recipient handset. Enable this option if you wish to receive delivery reports.")]
        [Display(Name = "Request delivery reports")]
        public bool DeliveryReportRequired { get; set; }

        /// <summary>
        /// StringLength(20) caps the format string. The suggested yyMMddHHmm is ten characters:
        /// two-digit year, month, day, hour and minute.
        /// </summary>
        [Display(Name = "Delivery report date format", Description = "default: yyMMddHHmm")]
        [StringLength(20)]
        public string DeliveryreportDateFormat { get; set; }

        /// <summary>
        /// RegularExpressionAttribute must match the whole value, so only hex digits are allowed,
        /// and at least ten of them, which is five bytes. For example, "0204000101" passes and
        /// "02040001" fails; an empty value is not checked by this attribute.
        /// </summary>
        [Group("Optional parameter")]
        [Display(Name = "Optional parameters", Description = "TLV in Hex String")]
        [RegularExpression("[0-9a-fA-F]{10,}", ErrorMessage = "The minimum size of an optional parameter is 5 byte, please give a (or more) valid optional parameter in hex string format.")]
        public string OptionalParameter { get; set; }

        /// <summary>
        /// The timeout is in seconds and has no Range attribute.
        /// </summary>
        [Group("Submit timeout handling", "In case of submit timeout, or when the internet connection is lost after submitting an SMS, you cannot tell whether the SMS was sent or not. The service provider will not give back any response.")]
        [Display(Name = "Submit timeout", Description = "In seconds.")]
        public int SubmitTimeOut { get; set; }

        [Display(Name = "If a message times out, consider it")]
        [DataType("RadioList")]
        public PridaRa.Config.SmppSubmitTimeOutAction SubmitTimeOutAction { get; set; }



        /// <summary>
        /// Opens the Message data page; it uses the shared PridaRa charset enum, unlike the GSM
        /// modem form's own enum.
        /// </summary>
        [Page("Message data")]
        [Group("Character encoding of text messages", "Please specify your prefered character set and the character encoding policy.")]
        [Display(Name = "Prefered charset")]
        [DataType("ComboBox")]
        public PridaRa.Config.SupportedCharaterSets PreferedCharset { get; set; }

        [Display(Name = "Charset selection policy")]
        [DataType("ComboBox")]
        public PridaRa.Config.CharsetSelectionPolicy CharsetSelectionPolicy { get; set; }

        [Display(Name = "Use GSM 7 bit packed encoding")]
        public bool UseGsm7BitPackedEncoding { get; set; }

        /// <summary>
        /// Per the group text, SAR splits long outgoing messages and reassembles incoming parts;
        /// the two TLV flags below choose where the message data and the UDH are placed.
        /// </summary>
        [Group("Message data transport", "Long messages should be sent through the mobile network in several parts. Enable segmentation and reassembly (SAR), to automatically split outgoing messages and reassemble incoming messages if needed.")]
        [Display(Name = "Use segmentation and reassembly (SAR)")]
        public bool UseSAR { get; set; }

        [Display(Name = "Put msg data into TLV instead of SM field", Description = "Some service providers might ask you to use TLV fields instead of the standard SM field.")]
        public bool UseTlvMsgPayload { get; set; }

        [Display(Name = "Put UDH into TLV for text SMS")]
        public bool UseTLVUDH4TextMsg { get; set; }

        /// <summary>
        /// Opens the Encoding page. Per the group text, a provider that asks for ESM class 00 needs
        /// both ESM flags here left unchecked.
        /// </summary>
        [Page("Encoding")]
        [Group("ESM Class field", "Your service provider might ask you to set ESM class field to 00 for all messages. In this case make sure the following options are NOT checked.")]
        [Display(Name = "Put Delivery Report Req. into ESM class")]
        public bool PutDeliveryReqToEsm { get; set; }

        [Display(Name = "Put UDHI into ESM class for text SMS")]
        public bool PutUDHItoESMforTextSMS { get; set; }

        /// <summary>
        /// DCSHexChar below has a Display name but is hidden from scaffolding by
        /// ScaffoldColumn(false), so the generated form does not show it.
        /// </summary>
        [Group("DCS field", "DCS determines the charset, the message class and binary message encoding.")]
        [Display(Name = "Override DCS")]
        public bool OverrideDCS { get; set; }

        [ScaffoldColumn(false)]
        [Display(Name = "DCS hex character")]
        public string DCSHexChar { get; set; }

        /// <summary>
        /// Source and destination TON and NPI are chosen independently of each other; per its
        /// label, LeavePlusSignInTelnum keeps a leading + in the number instead of converting it
        /// into these fields.
        /// </summary>
        [Group("Number format encoding")]
        [Display(Name="Source TON")]
        [DataType("ComboBox")]
        public PridaRa.Config.Ton SourceTon { get; set; }

        [Display(Name = "Dest TON")]
        [DataType("ComboBox")]
        public PridaRa.Config.Ton DstTon { get; set; }

        [Display(Name = "Source NPI")]
        [DataType("ComboBox")]
        public PridaRa.Config.NPI SourceNpi { get; set; }

        [Display(Name = "Dest NPI")]
        [DataType("ComboBox")]
        public PridaRa.Config.NPI DstNpi { get; set; }

        [Display(Name = "Do not convert + sign to TON and NPI")]
        public bool LeavePlusSignInTelnum { get; set; }

        /// <summary>
        /// UnspecifiedTON is written without the PridaRa prefix and resolves through this file's
        /// using directives.
        /// </summary>
        [Display(Name = "Handle unspecified TON as")]
        [DataType("ComboBox")]
        public UnspecifiedTON HandleUnspecifiedTon { get; set; }

        /// <summary>
        /// The service type is entered as a hex string, with no pattern check like the one on
        /// OptionalParameter.
        /// </summary>
        [Group("Service Type", "Service type parameter of SUBMIT SM PDU.")]
        [Display(Name = "Service Type", Description = "In Hex String.")]
        public string SumbitServicetype { get; set; }

        /// <summary>
        /// Enabled and Header are explicitly marked for scaffolding; Header holds a ConfigHeader
        /// object.
        /// </summary>
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }


    }
}
