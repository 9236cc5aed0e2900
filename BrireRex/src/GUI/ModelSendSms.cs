/*
 * Carries the values for a send-SMS view: driver id, its phone number, recipient, message text and
 * the name of the container to update.
 */
using System.Web;

namespace BrireRex.GUI
{
    internal class ModelSendSms
    {

        public string DriverId { get; set; }
        public string PhoneNumber { get; set; }
        public string Recipient { get; set; }
        public string SmsData { get; set; }
        public string UpdateContainer { get; set; }
        /// <summary>
        /// Used when only the driver, number and container are known. Recipient and text start as
        /// empty strings.
        /// </summary>
        public ModelSendSms(string drvid, string phoneNumber, string updatecontainer) : this (drvid,phoneNumber,"", "", updatecontainer)
        {
        }
        public ModelSendSms(string drvid, string phoneNumber, string recipient, string smsdata, string updatecontainer)
        {
            this.DriverId = drvid;
            this.PhoneNumber = phoneNumber;
            this.Recipient = recipient;
            this.SmsData = smsdata;
            this.UpdateContainer = updatecontainer;
        }
    }
}
