/*
 * Keeps each sent SMS with its delivery URL, keyed by message ID, until its delivery report
 * arrives; SmsSent stores the pair and DeliveryReceived takes it out and returns it, so a report
 * is matched to its entry once.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using VeltaBex.Message.SMS;

namespace VeltaBex.GartaTor.Messsage
{
    public class SmsWithDeliveryUrl
    {
        public SmsMessage message;
        public string url;

        public SmsWithDeliveryUrl(SmsMessage message, string url)
        {
            this.message = message;
            this.url = url;
        }
    }

    [Export(typeof(ISmsDeliveryManager))]
    class SmsDeliveryManager : ISmsDeliveryManager
    {
        private GarmeNia.Concurrent.ConcurrentDictionaryEx<string, SmsWithDeliveryUrl> _messages = new GarmeNia.Concurrent.ConcurrentDictionaryEx<string, SmsWithDeliveryUrl>();

        public SmsWithDeliveryUrl DeliveryReceived(String id)
        {
            SmsWithDeliveryUrl msg;
            _messages.TryRemove(id, out msg);
            return msg;
        }

        /// <summary>
        /// This must run before the report for that message arrives, or DeliveryReceived finds no
        /// entry for its ID.
        /// </summary>
        public void SmsSent(SmsWithDeliveryUrl msg)
        {
            _messages.TryAdd(msg.message.ID, msg);
        }
    }
}
