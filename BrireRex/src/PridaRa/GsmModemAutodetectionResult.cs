/*
 * Serializable result of a GSM modem autodetection run: its state, the serial port settings found,
 * the SMS center address and the collected log lines.
 */
using System.Runtime.Serialization;
using PridaRa.Config;
namespace PridaRa
{
    [DataContract]
    public class GsmModemAutodetectionResult
    {
        [DataContract]
        public enum DetectState { [EnumMember]Processing, [EnumMember]Canceled, [EnumMember]Completed, [EnumMember]CompletedNotFound }

        [DataMember]
        public DetectState State;

        [DataMember]
        public SerialPortSettings PortSettings;

        [DataMember]
        public string SmsCAddress;

        [DataMember]
        public string[] logentries;

        /// <summary>
        /// smsCAdrress is optional; when it is omitted, the field is stored as an empty string, not
        /// null.
        /// </summary>
        public GsmModemAutodetectionResult(DetectState state, SerialPortSettings portSettings, string[] logentries, string smsCAdrress = "")
        {
            this.State = state;
            this.PortSettings = portSettings;
            this.logentries = logentries;
            this.SmsCAddress = smsCAdrress;
        }
    }
}
