/*
 * Describes a serial RS device. The caller picks the command language, unlike most sibling types.
 * The COM port name and a baud rate from EBaudRate are stored alongside the base values.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class RSDevice : BaseProperties
    {
        /// <summary>
        /// The interface is fixed to RS, while Language comes from the caller.
        /// </summary>
        public RSDevice(
            ESeries SeriesType,
            string COMPort,
            EBaudRate BaudRate,
            ELanguage Language
            ) : base(
                EInterface.RS,
                SeriesType,
                Language)
        {
            this.COMPort = COMPort;
            // The baud rate is stored without checking it against any series' allowed list.
            this.BaudRate = BaudRate;
        }
        public RSDevice(
            RSDevice device) :
            base(device)
        {
            // string.Copy throws on a null COM port; BaudRate is an enum value, so plain
            // assignment duplicates it.
            this.COMPort = string.Copy(device.COMPort);
            this.BaudRate = device.BaudRate;
        }

        public string COMPort { get; private set; }
        public EBaudRate BaudRate { get; private set; }

        public string GetCOMPort()
        {
            return this.COMPort;
        }
        public EBaudRate GetBaudRate()
        {
            return this.BaudRate;
        }
    }
}
