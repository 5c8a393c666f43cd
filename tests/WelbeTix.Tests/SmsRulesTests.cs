/*
 * Pins down the SMS helpers in Misc. IsSmSUTF16 picks the encoding. SmsInfo reports the message
 * count, the position in encoded units and the total capacity. MaxCharacterCount gives capacity
 * from an encoding flag and a message count. GSM text holds 160 in one message and 153 per part;
 * UTF-16 text holds 70, then 67 per part.
 */
using WelbeTix.Code;
using Xunit;

namespace WelbeTix.Tests
{
    public class SmsRulesTests
    {
        [Fact]
        public void IsSmSUTF16_IsFalseForGsmCharactersOnly()
        {
            // Characters from the GSM alphabet, including the brackets and tilde, keep the text in
            // GSM encoding.
            Assert.False(Misc.IsSmSUTF16("Hello [world] ~ \u00e9\u00e8\u00df\u00a3"));
            Assert.True(Misc.IsSmSUTF16("Gar\u00e7on"));
            Assert.True(Misc.IsSmSUTF16("`"));
            Assert.True(Misc.IsSmSUTF16("\u4f60\u597d"));
        }

        [Fact]
        public void SmsInfo_GsmTextFillsOneMessageOf160ThenPartsOf153()
        {
            Misc.SmsInfo(new string('a', 160), out int messages, out int position, out int size);
            Assert.Equal((1, 160, 160), (messages, position, size));

            Misc.SmsInfo(new string('a', 161), out messages, out position, out size);
            // One unit past a single message moves to two parts: 2 × 153 = 306.
            Assert.Equal((2, 161, 306), (messages, position, size));
        }

        [Fact]
        public void SmsInfo_ExtendedGsmCharactersCountTwice()
        {
            // The brace counts as two units: 158 + 2 = 160 fits one message.
            Misc.SmsInfo(new string('a', 158) + "{", out int messages, out int position, out int size);
            Assert.Equal((1, 160, 160), (messages, position, size));

            // Here 159 + 2 = 161 units, so the text splits into two parts.
            Misc.SmsInfo(new string('a', 159) + "{", out messages, out position, out size);
            Assert.Equal((2, 161, 306), (messages, position, size));
        }

        [Fact]
        public void SmsInfo_Utf16TextFillsOneMessageOf70ThenPartsOf67()
        {
            Misc.SmsInfo(new string('\u00e7', 70), out int messages, out int position, out int size);
            Assert.Equal((1, 70, 70), (messages, position, size));

            Misc.SmsInfo(new string('\u00e7', 71), out messages, out position, out size);
            // 71 units need two parts of 67 each: 2 × 67 = 134.
            Assert.Equal((2, 71, 134), (messages, position, size));
        }

        [Fact]
        public void MaxCharacterCount_MatchesTheMessageSizes()
        {
            Assert.Equal(160, Misc.MaxCharacterCount(false, 1));
            // Multi-part GSM capacity is 3 × 153 = 459, not 3 × 160.
            Assert.Equal(459, Misc.MaxCharacterCount(false, 3));
            Assert.Equal(70, Misc.MaxCharacterCount(true, 1));
            Assert.Equal(134, Misc.MaxCharacterCount(true, 2));
        }
    }
}
