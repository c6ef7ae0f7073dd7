using System;

namespace VirtualControlPanel.Communications.Modbus.Exceptions
{
    /// <summary>
    /// The quantity or value is invalid for the device (Modbus exception 3).
    /// </summary>
    public class QuantityInvalidException : Exception
    {
        public QuantityInvalidException()
            : base("The quantity or value is invalid for the device (Modbus exception 3).")
        {
        }
    }
}
