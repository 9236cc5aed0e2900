using System;
using Ozeki.VoIP;

namespace VeltaBex.GartaTor.Notifications
{
    /// <summary>
    /// This notification is sent when the other extension sent DTMF digit or digits 
    /// while a UserInput command is running. The target URL is set in that command.
    /// </summary>
    [NotificationDescription("DtmfEntered", "Sent when the other extension sent DTMF digit or digits while a UserInput" +
        " command is running. The target URL is set in that command.", CommandCategory.ApiExtension)]
    public class DtmfNotification : HttpNotification
    {
        /// <summary>
        /// Type name of this notification.
        /// </summary>
        public const string NotificationType = "DtmfEntered";

        /// <summary>
        /// Creates an instance of the DtmfNotification class.
        /// </summary>
        /// <param name="dtmfDigits">DTMF digit or digits sent by the other extension</param>
        /// <param name="call">The call to which the DTMF digits are sent to.</param>
        /// <param name="apiExtension">ID of the API extension who received the DTMF digits.</param>
        public DtmfNotification(string dtmfDigits, ICall call, string apiExtension)
        {
            // The API extension is passed in rather than taken from the call, because either party
            // in the call may be the API extension.
            this.NotificationName = NotificationType;
            DtmfDigits = dtmfDigits;
            // The call must be non-null with DialInfo, or this throws NullReferenceException.
            CallLegID = call.CallID;
            this.ApiExtension = apiExtension;
            this.CallerId = call.DialInfo.CallerID;
            this.DialedNumber = call.DialInfo.Dialed;
        }

        /// <summary>
        /// Gets or sets the DTMF digit or digits sent by the other extension
        /// </summary>
        [HttpParam("DTMF digit or digits sent by the other extension", "1122", false, false)]
        public string DtmfDigits { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension call to which the DTMF digits are sent to.
        /// </summary>
        [HttpParam("ID of the API extension call to which the DTMF digits are sent to.", "2412ef", false, false)]
        public string CallLegID { get; set; }

        /// <summary>
        /// Gets or sets the ID of the API extension who received the DTMF digits.
        /// </summary>
        [HttpParam("ID of the API extension who received the DTMF digits.", "200", false, false)]
        public string ApiExtension { get; set; }

        /// <summary>
        /// Gets or sets the dialed number in a call.
        /// </summary>
        [HttpParam("Dialed number in call.", "200", false, false)]
        public string DialedNumber { get; set; }

        /// <summary>
        /// Gets or sets the caller id in a call.
        /// </summary>
        [HttpParam("ID of the caller in the call.", "200", false, false)]
        public string CallerId { get; set; }
    }
}
