using System;
using System.Linq;

//-> Added
using System.Runtime.Serialization;
using System.IO.Ports;
using System.ComponentModel.DataAnnotations;
//<- Added

namespace PridaRa.Config
{
  public enum DriverType
  {
    Gsm,
    Smpp,
    Mock
  }

  /// <summary>
  /// Enum used whitin the SMS Submit/Deliver command to identify the type of GSM number in the DA and OA fields.
  /// </summary>
  [DataContract]
  public enum Ton
  {
    /// <summary>
    /// Unknown - the network does not know its type, so it is up to the MS to guess it basically based on international prefix information received from the network
    /// </summary>
    [EnumMember]
    Unknown = 0,

    /// <summary>Phone number includes country code.</summary>
    [EnumMember]
    International = 1,

    /// <summary>
    /// National - the network has detected that the number is national and will NOT include the international prefix
    /// </summary>
    [EnumMember]
    National = 2,

    /// <summary>
    /// NetworkSpecific - only valid in specific networks, for example for global VPN codes or special services
    /// </summary>
    [EnumMember]
    NetworkSpecific = 3,

    /// <summary>
    /// SubscriberNumber - a short number including operator and customer services
    /// </summary>
    [EnumMember]
    SubscriberNumber = 4,

    /// <summary>
    /// SIMAlphanumeric - used with STK (SIM Tool Kit specifications) alphanumeric address fields
    /// </summary>
    [EnumMember]
    Aphanumeric = 5,

    /// <summary>
    /// Abbreviated - this type is intended to include future extensions
    /// </summary>
    [EnumMember]
    Abbreviated = 6,

  }

  /// <summary>
  /// Enum used whitin the SMS Submit/Deliver command to identify the numbering plan in the DA and OA fields.
  /// </summary>
  [DataContract]
  public enum NPI //Numbering Plan Identification
  {
    /// <summary>
    /// The values are the numbering-plan codes carried in the GSM address type byte, so they must
    /// not be renumbered.
    /// </summary>
    [EnumMember]
    Unknown = 0x00,  //Unknown
    [EnumMember]
    ISDN = 0x01,  //ISDN/telephone numbering plan (E.164/E.163)
    [EnumMember]
    Data = 0x03,  //Data numbering plan (X.121)
    [EnumMember]
    Telex = 0x04,  //Telex numbering plan
    [EnumMember]
    LandMobile = 0x06,  //Land Mobile (E.212)
    [EnumMember]
    National = 0x08,  //National 
    [EnumMember]
    Private = 0x09,  //Private
    [EnumMember]
    ERMES = 0x0A,  //ERMES
    [EnumMember]
    Internet = 0x0E,  //Internet Protocol
    [EnumMember]
    WapClient = 0x12  //WapClient Id (to be defined by WAP Forum)
  }

  [DataContract]
  public enum DeliveryReportHandling
  {
    [EnumMember]
    DeliveredToNetwork,
    [EnumMember]
    DeliveredToHandset,
    [EnumMember]
    None
  }

  [DataContract]
  public enum CharsetSelectionPolicy {
    [EnumMember]
    Bestmatch,
    [EnumMember]
    Transform,
    [EnumMember]
    Enforce
  }

  public enum SmppSubmitTimeOutAction
  {
    [Display(Name = "Sent")]
    SubmitSuccessfull,

    [Display(Name = "Not Sent")]
    SubmitFailed
  }

  /// <summary>
  /// The explicit values are part of the data contract; changing them would change stored and
  /// serialised settings.
  /// </summary>
  [DataContract]
  public enum SupportedCharaterSets
  {
    [EnumMember]
    Default = 0,
    [EnumMember]
    Gsm7bit = 1,
    [EnumMember]
    Ucs2 = 2,
    [EnumMember]
    Iso_8859_1 = 3
  }

  /// <summary>
  /// Enum used for indicate a wanted sms protocol version.
  /// </summary>
  [DataContract]
  public enum SmppProtocolVersion
  {
    /// <summary>
    /// SMS protocol 3.3
    /// </summary>
    [EnumMember]
    [Display(Name = "3.3")]
    P33 = 0x33,
    /// <summary>
    /// SMS protocol 3.4
    /// </summary>
    [EnumMember]
    [Display(Name = "3.4")]
    P34 = 0x34
  }

  [DataContract]
  public enum SmppBindMode
  {
    /// <summary>
    /// The values 0 to 2 are fixed, so stored bind modes keep their meaning.
    /// </summary>
    [EnumMember]
    Transmitter = 0,
    [EnumMember]
    Receiver = 1,
    [EnumMember]
    Transceiver = 2
  }

  /// <summary>
  /// Interface for manage the SerialPortSettings data. This settings data 
  /// neccessary used only for the GSM modems.
  /// </summary>
  public interface ISerialPortSettings
  {
    /// <summary>
    /// BaudRate of the port
    /// </summary>
    int BaudRate { get; set; }
    /// <summary>
    /// DataBits
    /// </summary>
    int DataBits { get; set; }
    /// <summary>
    /// StopBit.
    /// </summary>
    StopBits StopBits { get; set; }
    /// <summary>
    /// Flow control of the handshake.
    /// </summary>
    Handshake FlowControl { get; set; }
    /// <summary>
    /// Parity of the port
    /// </summary>
    Parity Parity { get; set; }
    /// <summary>
    /// Port name (com1, com2,...)
    /// </summary>
    string PortName { get; set; }
    /// <summary>
    /// Speed of the port. If true, the port is slow.
    /// </summary>
    bool SlowModem { get; set; }
  }
}
