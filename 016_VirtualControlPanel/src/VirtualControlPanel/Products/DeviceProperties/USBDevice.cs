/*
 * Describes a USB device reached through a COM port name, with the command language chosen by the
 * caller.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class USBDevice : BaseProperties
    {
        public USBDevice(
            ESeries SeriesType,
            string COMPort,
            ELanguage Language
            ) : base(
                EInterface.USB,
                SeriesType,
                Language)
        {
            this.COMPort = COMPort;
        }
        public USBDevice(
            USBDevice device) :
            base(device)
        {
            // string.Copy throws ArgumentNullException if the source COMPort is null.
            this.COMPort = string.Copy(device.COMPort);
        }

        public string COMPort { get; private set; }

        public string GetCOMPort()
        {
            return this.COMPort;
        }
    }
}
