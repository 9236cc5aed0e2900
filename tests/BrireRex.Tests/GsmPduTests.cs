using System;
using System.Linq;
using BrireRex.Drivers.GsmModem;
using BrireRex.SmsProtocols.Gsm.Pdus;
using log4net;
using VeltaBex.Message.SMS;
using Xunit;

namespace BrireRex.Tests
{
    public class GsmPduTests
    {
        [Fact]
        public void SmsReadFromTheModemAreDecoded()
        {
            // A modem lists the PDU with an empty SMSC field ("00"); the SMSC stamped the SMS at UTC-5.
            var sms = (SmsPduDeliver)IncomingSmsPduProvider.DecodeIncoming("00040B916302214365F700004250710103000A05C8329BFD06");
            Assert.Equal("Hello", sms.UD);
            Assert.Equal(TimeSpan.FromHours(-5), sms.SentTimeZone);

            // The fourth part of a long SMS: a six-octet concatenation header, then one fill bit.
            var part = (SmsPduDeliver)IncomingSmsPduProvider.DecodeIncoming("00440B916302214365F70000425071010300000C0500037A0404AE6F399B0C");
            Assert.Equal("World", part.UD);
        }

        [Fact]
        public void TheModemsLongSmsIsJoinedFromOneSendersPartsInPartOrder()
        {
            var factory = new GsmEnvelopeFactory(LogManager.GetLogger("test"));
            // Parts of reference 0x7A: "World" (2 of 2) from +36201234567, then "Hello " (1 of 2)
            // from +36201234568, then "Hello " (1 of 2) from +36201234567.
            Assert.Null(factory.GetEnvelopeFromPdu(IncomingSmsPduProvider.DecodeIncoming("00440B916302214365F70000425071010300000C0500037A0202AE6F399B0C")));
            Assert.Null(factory.GetEnvelopeFromPdu(IncomingSmsPduProvider.DecodeIncoming("00440B916302214365F80000425071010300000D0500037A0201906536FB0D02")));
            var sms = factory.GetEnvelopeFromPdu(IncomingSmsPduProvider.DecodeIncoming("00440B916302214365F70000425071010300000D0500037A0201906536FB0D02"));
            Assert.Equal("Hello World", sms.MessageData);
            Assert.Equal("+36201234567", sms.Originator);

            // A concatenation header that announces a single part: "Hi".
            sms = factory.GetEnvelopeFromPdu(IncomingSmsPduProvider.DecodeIncoming("00440B916302214365F7000042507101030000090500032B01019069"));
            Assert.Equal("Hi", sms.MessageData);
        }

        [Fact]
        public void ALongSmsSentByTheModemCountsItsHeaderInSeptets()
        {
            var sms = new EnvelopeSMSText("m1", "5550100", "5550199", new string('a', 200));
            var parts = new GsmOutPduProvider(140).GetEnvelopePdu(sms, false);

            // Each part's UDL counts the 6-octet header as 7 septets (with its fill bit), then the text.
            Assert.Equal(new[] { 7 + 152, 7 + 48 }, parts.Select(p => p.UDL).ToArray());
        }
    }
}
