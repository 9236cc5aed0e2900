using ozEncoding;
using Xunit;

namespace ozEncoding.Tests
{
    public class EncodingTests
    {
        [Fact]
        public void Gsm7bitAndIA5RoundTripEscapeCharacters()
        {
            int result;
            string encoded = ozEncoding.GSM7bit.GetEncodedString("Ár: 5€ {ok}", out result);
            Assert.Equal(1, result);
            Assert.Equal("\x0Er: 5\x1B\x65 \x1B\x28ok\x1B\x29", encoded);
            Assert.Equal("År: 5€ {ok}", ozEncoding.GSM7bit.GetDecodedString(encoded));
            Assert.Equal("{ß}", new ozIA5_AOEncoding().GetDecodedString(new ozIA5_AOEncoding().GetEncodedString("{ß}", out result)));
            Assert.Equal(0, result);
        }

        [Fact]
        public void LostCharacterBecomesQuestionMarkAndIsNeverLoweredToLookAlike()
        {
            int result;
            Assert.Equal("?~", ozEncoding.GSM7bit.GetEncodedString("中ű", out result));
            Assert.Equal(2, result);
        }

        [Fact]
        public void UnpacksAlphanumericSender()
        {
            // "a@b.com": 7 septets in 7 octets, the 8th septet is padding.
            Assert.Equal("a@b.com", ozPackerSMSPtPPacking.UnPackGSM7BitString("\x61\x80\xD8\x35\x7E\xB7\x01"));
            Assert.Equal("hellohello", ozPackerSMSPtPPacking.UnPackGSM7BitString("\xE8\x32\x9B\xFD\x46\x97\xD9\xEC\x37"));
        }
    }
}
