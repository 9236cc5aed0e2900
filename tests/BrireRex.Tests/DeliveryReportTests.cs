using BrireRex.Drivers.Common;
using VeltaBex.Message.SMS;
using Xunit;

namespace BrireRex.Tests
{
    public class DeliveryReportTests
    {
        [Fact]
        public void ADeliveryReportOfEveryPartMarksTheSmsDelivered()
        {
            // The registry keeps its items in the database across runs, so each run uses new ids.
            var id = System.Guid.NewGuid().ToString("N").Substring(0, 8);
            var registry = new DeliveryReportRegistry();
            DeliveryUpdateEventArgs update = null;
            registry.EnvelopeUpdated += (s, e) => update = e;
            var sms = new EnvelopeSMSText("sms-" + id, "5550100", "5550199", "two parts") { ExtensionCreatedby = "smpp1" };
            registry.AddEnvelope(sms.MessageId, new DeliveryReportRegistryItem(sms, 2));
            // The two parts' submit_sm_resp arrive together: each part registers its SMSC id on its own copy.
            DeliveryReportRegistryItem part1, part2;
            Assert.True(registry.GetOutEnvelope(sms.MessageId, out part1));
            Assert.True(registry.GetOutEnvelope(sms.MessageId, out part2));
            registry.RegisterForDeliveryPending(id + "0a1b", part1);
            registry.RegisterForDeliveryPending(id + "0a1c", part2);
            Assert.True(part2.SubmitIsCompleted());

            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = (id + "0a1b").ToUpper(), StatusCode = DeliveryStatus.Successfull });
            Assert.Null(update);
            // A second report of the same part does not stand in for the other part's.
            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = id + "0a1b", StatusCode = DeliveryStatus.Successfull });
            Assert.Null(update);
            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = id + "0a1c", StatusCode = DeliveryStatus.Successfull });

            Assert.NotNull(update);
            Assert.Equal("sms-" + id, update.MessageId);
            Assert.Equal("smpp1", update.Owner);
            Assert.Equal(Envelope.States.Delivered, update.State);

            // The finished SMS is no longer registered: an SMSC that reuses a part's id matches nothing.
            update = null;
            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = id + "0a1b", StatusCode = DeliveryStatus.Successfull });
            Assert.Null(update);
        }
    }
}
