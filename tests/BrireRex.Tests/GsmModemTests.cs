using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem;
using BrireRex.Drivers.GsmModem.States;
using GarmeNia.ServiceLocator;
using PridaRa.Config;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using Xunit;

namespace BrireRex.Tests
{
    public class GsmModemTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnSmsTheModemDoesNotTakeIsReportedFailed(bool textMode)
        {
            // The driver's serial port is not open, so the modem answers nothing.
            Assert.Equal(SmsProcessingStatus.DriverSendingFailed, Submit(textMode, "5550199"));
        }

        [Fact]
        public void AnSmsWhosePduCannotBeBuiltIsReportedFailed()
        {
            // No recipient is given, so the PDU's address cannot be encoded.
            Assert.Equal(SmsProcessingStatus.DriverSendingFailed, Submit(false, null));
        }

        static SmsProcessingStatus Submit(bool textMode, string recipient)
        {
            var resolver = new MockServiceResolver();
            resolver.AddDependency<IDeliveryReportRegistry>(() => new DeliveryReportRegistry());
            resolver.AddDependency<IMessageQueueManager>(() => null);
            resolver.AddDependency<INotificationManager>(() => null);
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(resolver);
            var driver = new DriverGsmModem(new ConfigGSMModemDriver { ID = "gsm1", NoPduMode = textMode, Enabled = false });
            var state = new StateConnected(driver);
            try
            {
                return state.SubmitMsg(new MessagePacket(new EnvelopeSMSText("m1", "5550100", recipient, "Hello"))).Status;
            }
            finally
            {
                state.Disconnect();
            }
        }
    }
}
