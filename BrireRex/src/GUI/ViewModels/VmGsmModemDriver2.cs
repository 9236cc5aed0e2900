/*
 * Describes the settings form for a GSM modem connection as an attribute-annotated view model that
 * has properties and no logic. Page and Group attributes appear on the first property of each
 * section, and Display supplies the labels and help text. DataAnnotations attributes such as
 * Required, StringLength and Range carry the validation limits. ScaffoldColumn(false) keeps the
 * selected port and the slow-modem flag off the generated form, and the class-level Html attribute
 * attaches an autodetect script by path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using VeltaBex.Config;
using EltaTor.ConfigGenerator.Attributes;

namespace BrireRex.GUI.ViewModels
{
    /// <summary>
    /// Attaches a script to the generated page; the Connection group below asks the user to choose
    /// a port and then click Autodetect.
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/BrireRex/GUI/Scripts/gsmautodetectpopup.js")]
    class VmGsmModemDriver2 : IVMDriverBase
    {
        /// <summary>
        /// Inline CSS text for narrow numeric inputs. It is public and constant, so other code can
        /// reference it as VmGsmModemDriver2.NumberStyle.
        /// </summary>
        public const String NumberStyle = "min-width:50px;";

        /// <summary>
        /// Opens the General page. StringLength(20) rejects telephone numbers longer than 20
        /// characters, and an empty value passes that check.
        /// </summary>
        [Page("General")]
        [Group("Identification", "Specify the telephone number and assign a service provider name to this connection.")]
        [Display(Name = "Telephone number")]
        [StringLength(20)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Required fails validation when the provider name is missing, while the read-only HTML
        /// attribute keeps the generated field from being edited.
        /// </summary>
        [Required]
        [Display(Name = "Service provider name")]
        [Html(Readonly = "readonly")]
        public string ID { get; set; }

        [Display(Name = "Message accepting", Description="It also accepts routed messages that case smpp client is offline.")]
        public bool AllwaysHoldInContainer { get; set; }

        /// <summary>
        /// The port list is drawn by a custom Razor view instead of a generated editor. The
        /// separate SelectedPortName and SlowModem values below are hidden from the scaffolded
        /// form.
        /// </summary>
        [Group("Connection", "Please select the port your phone/modem is attached to, then click Autodetect.")]
        [Html(CustomView = "~/GUI/Views/GsmModemDetector.cshtml")]
        public List<string> PortNames { get; set; }

        [ScaffoldColumn(false)]
        public string SelectedPortName { get; set; }

        [ScaffoldColumn(false)]
        public bool SlowModem { get; set; }

        [Display(Name = "SMS center")]
        public string SmsServiceCenterAddress { get; set; }

        [Display(Name = "Override SMS center on SIM card", Description = "Use international number format; e.g.: +44555123456")]
        public bool OverrideSimSMSC { get; set; }

        /// <summary>
        /// Range(0, 60000) is inclusive; per the description, 0 means the licence default speed
        /// rather than zero messages per minute.
        /// </summary>
        [Group("Message processing capabilities", "This option determines the message processing speed of this extension or outside line.")]
        [Display(Name = "Override message processing speed (MPM)", Description = "This option enables you to control the message processing speed of this given extension or outside line. If left blank, the message processing speed of your license will be used instead. Please note that you can not exceed the speed of your license, and the message processing speed is shared between all message processing extensions or outside lines in Ozeki Phone System XE. Set 0 for default value.")]
        [Range(0, 60000)]
        public int MessagesPerMinute { get; set; }

        /// <summary>
        /// Opens the Port settings page. The PIN and the three AT init strings are plain strings
        /// with no length or format annotation.
        /// </summary>
        [Page("Port settings")]
        [Group("GSM modem initialization")]
        public string PinCode { get; set; }

        [Display(Name = "First AT command to execute")]
        public string ModemInitCommand1 { get; set; }

        [Display(Name = "Second AT command to execute")]
        public string ModemInitCommand2 { get; set; }

        [Display(Name = "Third AT command to execute")]
        public string ModemInitCommand3 { get; set; }

        /// <summary>
        /// Baud rate and both flow-control settings are enum values shown as combo boxes; the
        /// descriptions advise None for flow control on USB-to-RS232 adapters.
        /// </summary>
        [Display(Name = "Baud rate")]
        [DataType("ComboBox")]
        public BaudRates BaudRate { get; set; }

        [Display(Name = "HW flow", Description = "set to None for USB to RS232")]
        [DataType("ComboBox")]
        public HwHandshake HwHandshake { get; set; }

        [Display(Name = "SW flow", Description = "set to None for USB to RS232")]
        [DataType("ComboBox")]
        public SwHandshake SwHandshake { get; set; }

        /// <summary>
        /// The submit timeout is in seconds, and it carries no Range attribute, so the annotations
        /// place no bound on it.
        /// </summary>
        [Group("Timeout handling", "You can decide how to handle an SMS message if, for a given length of time, there is no response from the SMS center to confirm submission.")]
        [Display(Name = "Submit timeout", Description = "sec")]
        public int SubmitTimeOut { get; set; }

        /// <summary>
        /// This enum comes from the PridaRa config namespace and is shown as a radio list. It
        /// decides how a message without submission confirmation is counted once the timeout
        /// passes.
        /// </summary>
        [Display(Name = "If a message times out, consider it")]
        [DataType("RadioList")]
        public PridaRa.Config.SmppSubmitTimeOutAction SubmitTimeOutAction { get; set; }

        [Display(Name = "Disconnect and reconnect in case of timeout")]
        public bool InstantReconnetOnTimeout { get; set; }

        /// <summary>
        /// Receiving and sending are switched by separate flags, so a connection can do either,
        /// both or neither.
        /// </summary>
        [Page("Message handling")]
        [Group("Incoming messages")]
        [Display(Name = "Use this connection for receiving messages")]
        public bool EnableReceiving { get; set; }

        [Display(Name = "Receive method to use")]
        [DataType("ComboBox")]
        public ReceiveMethods ReceiveMethod { get; set; }

        [Group("Outgoing messages")]
        [Display(Name = "Use this connection for sending messages")]
        public bool EnableSending { get; set; }

        [Display(Name = "Request delivery report SMS")]
        public bool DeliveryReportRequired { get; set; }

        [Display(Name = " Include Service Center (SCA) in PDU")]
        public bool IncludeSCAinPdu { get; set; }

        /// <summary>
        /// A bool defaults to false, so PDU mode stays in use unless the user ticks this box.
        /// </summary>
        [Display(Name = "Do not use PDU mode.", Description = "(leave unchecked if unsure)")]
        public bool NoPduMode { get; set; }

        [Display(Name = "Do not send messages to my own phone number")]
        public bool NoLoopback { get; set; }

        /// <summary>
        /// Opens the Charsets page. The GSM modem form uses its own charset enum here, while the
        /// selection policy below uses the shared PridaRa enum.
        /// </summary>
        [Page("Charsets")]
        [Group("Charset Handling Policy", "SMS messages can use the GSM 7 bit character set and the UCS2 character set. The GSM 7 bit character set can be used to send latin characters, the UCS2 character set can be used to send international (arabic, chinese, etc.) characters. Please select the prefered charset and selection policy:")]
        [DataType("ComboBox")]
        [Display(Name = "Prefered charset")]
        public SupportedCharaterSetsGSMMODEM PreferedCharset { get; set; }

        [Display(Name = "Charset selection policy", Description = "Best match: Convert to prefered character set if lossless conversion is possible. (Character substitutions are not allowed.) Transform: Convert to prefered character set if possible. (Character substitutions are allowed.) Enforce: Always use the preferred charset. (Character substitutions and character losses are allowed.)")]
        [DataType("ComboBox")]
        public PridaRa.Config.CharsetSelectionPolicy CharsetSelectionPolicy { get; set; }

        /// <summary>
        /// Enabled and Header are explicitly marked for scaffolding; Header is a ConfigHeader
        /// object rather than a simple value.
        /// </summary>
        [ScaffoldColumn(true)]
        public bool Enabled { get; set; }
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

    }
}
