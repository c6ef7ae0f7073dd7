/*
 * Checks how ModbusHelper converts between parameter text and '~'-separated register values, and
 * drives ModbusClientLowLevel against a ModbusTestServer over loopback. The conversion tests fix
 * the register order and expect a null result for text that can't be converted. The client tests
 * write registers, read them back both through the server's array and through the client, and
 * confirm that a device exception reply surfaces as an exception without dropping the connection.
 */
using System.Globalization;
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.Communications.Modbus.Exceptions;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class NetworkingTests
    {
        [Fact]
        public void IntValuesGoToTwoRegistersLowWordFirstAndBack()
        {
            // 70000 is 0x00011170, so the low word 0x1170 (4464) comes first and the high word 1
            // second. Reading '-2' back as '-2' shows that the pair is decoded as signed.
            Assert.Equal("4464~1", ModbusHelper.ConvertIntParameterToString("70000"));
            Assert.Equal("70000", ModbusHelper.ConvertRegisterToUint32("4464~1"));
            Assert.Equal("-2", ModbusHelper.ConvertRegisterToUint32(ModbusHelper.ConvertIntParameterToString("-2")));
            Assert.Null(ModbusHelper.ConvertIntParameterToString("x"));
        }

        [Fact]
        public void Uint16TakesOnlyOneRegisterInRange()
        {
            Assert.Equal("65535", ModbusHelper.ConvertRegisterToUint16("65535"));
            Assert.Null(ModbusHelper.ConvertRegisterToUint16("65536"));
            Assert.Null(ModbusHelper.ConvertRegisterToUint16("1~2"));
        }

        [Fact]
        public void FloatValuesRoundTripThroughRegisters()
        {
            string text = 2.5f.ToString(CultureInfo.CurrentCulture);
            string registers = ModbusHelper.ConvertFloatParameterToString(text);
            // 2.5f has the bit pattern 0x40200000, so the low word is 0 and the high word 0x4020
            // is 16416.
            Assert.Equal("0~16416", registers);
            Assert.Equal(text, ModbusHelper.ConvertRegisterToFloat(registers));
        }

        /// <summary>
        /// 16961 is 0x4241 and 67 is 0x0043, so the bytes in order are 0x41, 0x42, 0x43 and a zero
        /// that is dropped.
        /// </summary>
        [Fact]
        public void RegistersDecodeToTextWithoutThePaddingByte()
        {
            // 'A' 'B' in the first register (low byte first), 'C' and a padding byte in the second.
            Assert.Equal("ABC", ModbusHelper.ConvertRegisterToString("16961~67"));
            Assert.Null(ModbusHelper.ConvertRegisterToString(null));
        }

        [Fact]
        public void BoolSpellingsBecomeOneOrZero()
        {
            Assert.Equal("1~0", ModbusHelper.ConvertBoolParameterToString("ON"));
            Assert.Equal("1~0", ModbusHelper.ConvertBoolParameterToString("1"));
            Assert.Equal("0~0", ModbusHelper.ConvertBoolParameterToString("off"));
            Assert.Null(ModbusHelper.ConvertBoolParameterToString("maybe"));
        }

        [Fact]
        public void MessageStructuresJoinRegisterQuantityAndValues()
        {
            Assert.Equal("100~2~5~6", ModbusHelper.CreateWriteMessageStructure("100", "5~6", "2"));
            Assert.Equal("100~1~7", ModbusHelper.CreateWriteMessageStructure("100", "7"));
            // A null value list still yields both separators. Leaving the values out entirely
            // gives the default '1~0' with quantity 1.
            Assert.Equal("100~~", ModbusHelper.CreateWriteMessageStructure("100", null));
            Assert.Equal("100~1~1~0", ModbusHelper.CreateWriteMessageStructure("100"));
            Assert.Equal("100~1", ModbusHelper.CreateReadMessageStructure("100"));
            Assert.Equal("1~2", ModbusHelper.CreateParameterFromValues(new[] { "1", "2" }));
            // An entry that isn't a number leaves an empty slot after the trailing separator,
            // rather than making the whole result null.
            Assert.Equal("0~16416~", ModbusHelper.CreateParameterFromTimes(new[] { 2.5f.ToString(CultureInfo.CurrentCulture), "x" }));
        }

        [Fact]
        public void ClientWritesAndReadsHoldingRegisters()
        {
            using var server = new ModbusTestServer(20);
            var client = new ModbusClientLowLevel("127.0.0.1", server.Port) { ConnectionTimeout = 2000 };
            client.Connect();
            Assert.True(client.Connected);
            Assert.True(client.Available(10));

            client.WriteMultipleRegisters(3, new[] { 1, 65535, 300 });
            client.WriteSingleRegister(10, 42);
            Assert.Equal(new ushort[] { 1, 65535, 300 }, server.Registers[3..6]);
            // 65535 comes back as -1, so ReadHoldingRegisters returns each register as a signed
            // 16-bit value.
            Assert.Equal(new[] { 1, -1, 300 }, client.ReadHoldingRegisters(3, 3));
            Assert.Equal(new[] { 42 }, client.ReadHoldingRegisters(10, 1));

            client.Disconnect();
            Assert.False(client.Connected);
            Assert.False(client.Available(10));
        }

        [Fact]
        public void ErrorReplyFromTheDeviceRaisesItsException()
        {
            using var server = new ModbusTestServer(20);
            var client = new ModbusClientLowLevel("127.0.0.1", server.Port) { ConnectionTimeout = 2000 };
            client.Connect();
            // 15 plus 10 registers runs past the 20-register bank, so the server answers 0x83 with
            // exception code 2, which the client turns into StartingAddressInvalidException.
            Assert.Throws<StartingAddressInvalidException>(() => client.ReadHoldingRegisters(15, 10));
            // The connection stays usable after an error reply.
            Assert.Equal(new[] { 0 }, client.ReadHoldingRegisters(0, 1));
            client.Disconnect();
        }
    }
}
