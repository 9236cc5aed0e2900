using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Message
{
    /// <summary>
    /// An SMS of an API extension and its routing result.
    /// </summary>
    [RemoteClass]
    public class SMSMessageInfo : EventArgs
    {
        private SMSMessageInfo() { }

        public SMSMessageInfo(string extensionId, SMSMessage smsMessage)
        {
            ExtensionId = extensionId;
            SmsMessage = smsMessage;
        }

        public string ExtensionId { get; set; }
        public SMSMessage SmsMessage { get; set; }
        public RoutingResult Result { get; set; }
    }
}
