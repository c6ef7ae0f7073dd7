using System;

namespace VirtualControlPanel.Communications.Modbus.Exceptions
{
    /// <summary>
    /// The device does not support the function code (Modbus exception 1).
    /// </summary>
    public class FunctionCodeNotSupportedException : Exception
    {
        public FunctionCodeNotSupportedException()
            : base("The device does not support the function code (Modbus exception 1).")
        {
        }
    }
}
