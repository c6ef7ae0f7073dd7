/*
 * Checks the static text conversions of EtherCATHelper. Register text converts to signed or
 * unsigned integers, floats and text, and parameters convert back to register text. Spelled
 * booleans map to values, and message structures are joined with SeparatorToStr. Malformed or
 * missing input gives null rather than an exception.
 */
using System.Globalization;
using Strings;
using VirtualControlPanel.Communications.EtherCAT;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class EtherCATTests
    {
        private static string Sep => EtherCATHelper.SeparatorToStr;

        [Fact]
        public void RegistersConvertToIntegers()
        {
            // Second register in the low half, first in the high half.
            Assert.Equal("65538", EtherCATHelper.ConvertRegisterToUint32("1~2"));
            Assert.Null(EtherCATHelper.ConvertRegisterToUint32("1"));
            // A register of 65535 reads as -1, so the 16-bit result is signed.
            Assert.Equal("-1", EtherCATHelper.ConvertRegisterToUint16("65535"));
            Assert.Null(EtherCATHelper.ConvertRegisterToUint16("1~2"));
            Assert.Equal("70000", EtherCATHelper.ConvertIntParameterToString("70000"));
        }

        [Fact]
        public void FloatsGoOutAsTheirBitsAndComeBackFromTwoRegisters()
        {
            // The bits of 1.0f are 0x3F800000, which is 1065353216. Text on both sides uses the
            // current culture.
            Assert.Equal("1065353216", EtherCATHelper.ConvertFloatParameterToString(1f.ToString(CultureInfo.CurrentCulture)));
            // For floats, the second register is the high half: 16416 is 0x4020, and 0x40200000 is
            // the bit pattern of 2.5f.
            Assert.Equal(2.5f.ToString(CultureInfo.CurrentCulture), EtherCATHelper.ConvertRegisterToFloat("0~16416"));
            Assert.Null(EtherCATHelper.ConvertFloatParameterToString("x"));
        }

        [Fact]
        public void RegistersDecodeToTextLowByteFirst()
        {
            string expected = "ABC\0".Replace(StringTable.GetText1(), string.Empty);
            // Low byte first, 16961 (0x4241) gives "A" then "B", and 67 (0x0043) gives "C" then a
            // zero character.
            Assert.Equal(expected, EtherCATHelper.ConvertRegisterToString("16961~67"));
            Assert.Null(EtherCATHelper.ConvertRegisterToString(null));
        }

        [Fact]
        public void BoolSpellingsIgnoreCaseAndUnknownGivesNull()
        {
            string first = EtherCATHelper.ConvertBoolParameterToString(StringTable.GetText3());
            string second = EtherCATHelper.ConvertBoolParameterToString(StringTable.GetText2());
            Assert.NotNull(first);
            Assert.NotNull(second);
            Assert.NotEqual(first, second);
            // Each upper-cased spelling must map to the same value as its partner, which shows
            // that matching ignores case.
            Assert.Equal(first, EtherCATHelper.ConvertBoolParameterToString(StringTable.GetText4().ToUpperInvariant()));
            Assert.Equal(second, EtherCATHelper.ConvertBoolParameterToString(StringTable.GetText5().ToUpperInvariant()));
            Assert.Null(EtherCATHelper.ConvertBoolParameterToString("maybe"));
        }

        [Fact]
        public void MessageStructuresJoinRegisterQuantityAndValues()
        {
            string one = StringTable.GetText2();
            // A write message is register, quantity, then values. A null value leaves an empty
            // last field, and the default quantity is the StringTable.GetText2 text.
            Assert.Equal("100" + Sep + "2" + Sep + "5", EtherCATHelper.CreateWriteMessageStructure("100", "5", "2"));
            Assert.Equal("100" + Sep + one + Sep + "7", EtherCATHelper.CreateWriteMessageStructure("100", "7"));
            Assert.Equal("100" + Sep + Sep, EtherCATHelper.CreateWriteMessageStructure("100", null));
            Assert.Equal("100" + Sep + one, EtherCATHelper.CreateReadMessageStructure("100"));
            Assert.Equal("1" + Sep + "2", EtherCATHelper.CreateParameterFromValues(new[] { "1", "2" }));
            // An empty parameter list gives an empty string.
            Assert.Equal(string.Empty, EtherCATHelper.CreateParametersStructure(new int[0]));
        }
    }
}
