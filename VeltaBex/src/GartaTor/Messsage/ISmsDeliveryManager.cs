using Ozeki.VoIP;
using VeltaBex.GartaTor.Messsage;

namespace VeltaBex.GartaTor.Messsage
{
    /// <summary>
    /// This is temporary until SDK provides support for sms delivery reports.
    /// </summary>
    public interface ISmsDeliveryManager
    {
        /// <summary>
        /// Records a sent sms so a later delivery report can be matched to it.
        /// </summary>
        void SmsSent(SmsWithDeliveryUrl msg);
        /// <summary>
        /// Looks up the sms that matches the delivery report id.
        /// </summary>
        SmsWithDeliveryUrl DeliveryReceived(string id);
    }
}
