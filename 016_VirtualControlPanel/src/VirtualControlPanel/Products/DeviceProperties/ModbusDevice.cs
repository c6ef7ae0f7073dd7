/*
 * Describes a Modbus device addressed by an IP string, always created with the Registers language.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class ModbusDevice : BaseProperties
    {
        public ModbusDevice(
            ESeries SeriesType,
            string IP
            ) : base(
                EInterface.Modbus,
                SeriesType,
                ELanguage.Registers)
        {
            // The IP text is stored as given, without any format check.
            this.IP = IP;
        }
        public ModbusDevice(
            ModbusDevice device) :
            base(device)
        {
            // string.Copy throws ArgumentNullException if the source IP is null.
            this.IP = string.Copy(device.IP);
        }

        public string IP { get; private set; }

        public string GetIP()
        {
            return this.IP;
        }
    }
}
