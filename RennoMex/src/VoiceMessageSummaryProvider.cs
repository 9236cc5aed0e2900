/*
 * Supplies message summaries for a user by scanning the storage directories named in the voicemail
 * configs. Each distinct MessageRootPath is searched once for new and for old Wav messages, and
 * every file found becomes a voice MessageContext.
 */
using Ozeki.Media;
using Ozeki.Network;
using Ozeki.VoIP;
using Ozeki.VoIP.RTP;
using Ozeki.VoIP.SDP;
using Ozeki.VoIP.SIP;
using VeltaBex.Config.Voicemail;
using VeltaBex.Subscription;
using GarmeNia.ServiceLocator;
using System.Collections.Generic;

namespace RennoMex
{
    /// <summary>
    /// This class represents a MWI provider for voice messages.
    /// It is only used for registering a provider with a singleton instance.
    /// </summary>
    class VoiceMessageSummaryProvider : IMessageSummaryProvider
    {
        private IVoicemailConfigStore voiceMailConfigStore;

        public VoiceMessageSummaryProvider()
        {
            voiceMailConfigStore = ServiceLocator.GetService<IVoicemailConfigStore>();
        }

        #region MessageSummaryProvider members
        /// <summary>
        /// Accepts every subscription.
        /// </summary>
        public bool IsAcceptableSubscription(SubscriptionInfo subscriptionInfo)
        {
            return true;
        }

        public IEnumerable<MessageContext> GetMessages(string userName)
        {
            // The store is read on each call, so the current set of root paths is used.
            List<VoiceMailConfig> voiceMails = voiceMailConfigStore.GetAll();
            // Deduplicates roots, so configs that share a path don't list the same messages twice.
            HashSet<string> directiories = new HashSet<string>();
            foreach (var voiceMail in voiceMails)
            {
                directiories.Add(voiceMail.MessageRootPath);
            }

            var messages = new List<MessageContext>();
            foreach (string path in directiories)
            {
                // get all new messages
                var newMessages = VoiceMailHelper.GetNewVoiceMails(userName, path, VoiceMailFileFormatType.Wav);
                foreach (string name in newMessages)
                {
                    // The third argument is true here and false for old messages below, and the
                    // fourth is false for both.
                    MessageContext context = new MessageContext(name, MessageContextClass.Voice, true, false);
                    messages.Add(context);
                }
                // get all old (marked as read already) messages
                var oldMessages = VoiceMailHelper.GetOldVoiceMails(userName, path, VoiceMailFileFormatType.Wav);
                foreach (string name in oldMessages)
                {
                    MessageContext context = new MessageContext(name, MessageContextClass.Voice, false, false);
                    messages.Add(context);
                }
            }

            return messages;
        }
        #endregion
    }
}
