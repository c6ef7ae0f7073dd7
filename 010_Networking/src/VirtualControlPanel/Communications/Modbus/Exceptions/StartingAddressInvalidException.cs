using System;

namespace VirtualControlPanel.Communications.Modbus.Exceptions
{
    /// <summary>
    /// The starting address or quantity is outside the device's registers (Modbus exception 2).
    /// </summary>
    public class StartingAddressInvalidException : Exception
    {
        public StartingAddressInvalidException()
            : base("The starting address or quantity is outside the device's registers (Modbus exception 2).")
        {
        }
    }
}
