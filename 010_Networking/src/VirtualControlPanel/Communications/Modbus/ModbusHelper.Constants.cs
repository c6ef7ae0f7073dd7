namespace VirtualControlPanel.Communications.Modbus
{
    /// <summary>
    /// Constants of the register text: registers are joined by '~' (as 014's terminal and 008's
    /// EtherCATHelper write them), one 16-bit register is the default quantity, and a bool is
    /// written as 1 or 0 ("on"/"off" are taken as well, as the command sets pass them).
    /// </summary>
    public static partial class ModbusHelper
    {
        private const char MODBUS_SEPRATOR_CHAR = '~';
        private const string MODBUS_SEPRATOR_STRING = "~";
        /// <summary>Padding byte of a text with an odd number of characters.</summary>
        private const string TRAIL_CHARACTER_IN_STRING_BYTE_ARRAY = "\0";
        private const string MODBUS_INT16_QUANTITY = "1";
        private const string MODBUS_BOOL_TRUE_STRING_1 = "1";
        private const string MODBUS_BOOL_TRUE_STRING_2 = "on";
        private const string MODBUS_BOOL_FALSE_STRING_1 = "0";
        private const string MODBUS_BOOL_FALSE_STRING_2 = "off";
    }
}
