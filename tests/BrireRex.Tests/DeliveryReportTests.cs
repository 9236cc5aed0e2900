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
            var item = new DeliveryReportRegistryItem(sms, 2);
            registry.RegisterForDeliveryPending(id + "0a1b", item);
            registry.RegisterForDeliveryPending(id + "0a1c", item);

            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = (id + "0a1b").ToUpper(), StatusCode = DeliveryStatus.Successfull });
            Assert.Null(update);
            registry.MatchReceivedDeliveryReport(new EnvelopeDeliveryReport { CallbackId = id + "0a1c", StatusCode = DeliveryStatus.Successfull });

            Assert.NotNull(update);
            Assert.Equal("sms-" + id, update.MessageId);
            Assert.Equal("smpp1", update.Owner);
            Assert.Equal(Envelope.States.Delivered, update.State);
        }
    }
}
