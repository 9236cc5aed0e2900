/*
 * Tracks envelopes that are being delivered, keyed by a caller-supplied id, in a concurrent
 * dictionary so lookups, adds and removals can run from several threads. Each entry wraps an
 * envelope with the number of parts it is expected to have. Every response id added to the
 * envelope counts as one submitted part, and submission counts as complete once that count equals
 * the expected total.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using log4net;
using VeltaBex.Message.SMS;

namespace BrireRex.SmppServer
{
    class DeliverEnvelopeRegistry
    {
        private readonly ConcurrentDictionary<string,  EnvelopeDeliverProcessingHelper> processingEnvelopes;
        private ILog logger;

        public DeliverEnvelopeRegistry(ILog logger)
        {
            this.logger = logger;
            processingEnvelopes = new ConcurrentDictionary<string, EnvelopeDeliverProcessingHelper>();
        }

        public bool GetOutEnvelope(string envelopeId, out EnvelopeDeliverProcessingHelper resEnv)
        {
            return processingEnvelopes.TryGetValue(envelopeId, out resEnv);
        }

        public bool AddEnvelope(string messageId, EnvelopeDeliverProcessingHelper envelopeOutProcessingHelper)
        {
            // TryAdd returns false and keeps the existing entry when the id is already registered.
            return processingEnvelopes.TryAdd(messageId, envelopeOutProcessingHelper);
        }

        public bool TryRemove(string envelopeId, out EnvelopeDeliverProcessingHelper envelopeProcessing)
        {
            return processingEnvelopes.TryRemove(envelopeId, out envelopeProcessing);
        }
    }

    class EnvelopeDeliverProcessingHelper
    {
        public Envelope Envelope { get; set; }

        public int TotalPartCount { get; set; }

        public EnvelopeDeliverProcessingHelper(Envelope envelope, int totalpart)
        {
            this.Envelope = envelope;
            this.TotalPartCount = totalpart;
        }

        public void AddResponseId(string responiseId)
        {
            Envelope.ReferenceIds.Add(responiseId);
        }

        public void AddHistory(string historyEntry)
        {
            Envelope.AddHistory(historyEntry);
        }

        public int GetPartnum()
        {
            // The part number is not stored separately; it is derived from how many reference ids
            // the envelope holds.
            return Envelope.ReferenceIds.Count;
        }

        public bool SumbitIsCompleted()
        {
            // Example: with TotalPartCount 3 this is true only after exactly three response ids
            // have been added, since the check is equality.
            return TotalPartCount == Envelope.ReferenceIds.Count;
        }
    }
}
