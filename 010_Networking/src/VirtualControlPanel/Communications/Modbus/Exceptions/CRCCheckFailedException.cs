using System;

namespace VirtualControlPanel.Communications.Modbus.Exceptions
{
    /// <summary>
    /// The CRC of the reply does not match its content. Modbus TCP frames carry no CRC, so
    /// ModbusClientLowLevel never raises it; the connection code catches it with the other
    /// Modbus errors.
    /// </summary>
    public class CRCCheckFailedException : Exception
    {
        public CRCCheckFailedException()
            : base("The CRC of the reply does not match its content.")
        {
        }
    }
}
