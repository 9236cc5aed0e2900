/*
 * Declares the contract for a delivery-report registry: envelopes are added under a message id,
 * looked up or removed by envelope id, held under a callback id while a report is pending, and
 * changes are raised through EnvelopeUpdated.
 */
using System;
using VeltaBex.MessageQueue;
using VeltaBex.Message.SMS;

namespace BrireRex.Drivers.Common
{
    interface IDeliveryReportRegistry
    {
        event EventHandler<DeliveryUpdateEventArgs> EnvelopeUpdated;

        Boolean GetOutEnvelope(string envelopeId, out DeliveryReportRegistryItem reg);

        Boolean AddEnvelope(string messageId, DeliveryReportRegistryItem reg);

        Boolean TryRemove(string envelopeId, out DeliveryReportRegistryItem reg);

        Boolean RegisterForDeliveryPending(string callbackId, DeliveryReportRegistryItem reg);

        Boolean TryRemoveFromDeliveryPending(string callbackId, out DeliveryReportRegistryItem reg);

        void MatchReceivedDeliveryReport(EnvelopeDeliveryReport deliveryReport);
    }
}
