/*
 * Device row for RS units. Only an RSDevice is accepted, and its COM port and baud rate are copied
 * once. Any other type throws a plain Exception after the base constructor has run.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class RSDeviceExtendedUnit : BasePropertiesModel
    {
        public RSDeviceExtendedUnit(IDeviceProp dCDeviceProperties, string IDN,int Address, GroupInfo Info, int Number):base(dCDeviceProperties, IDN,Address, Info, Number)
        {
            if(dCDeviceProperties is RSDevice deviceProp)
            {
                COMPort = deviceProp.COMPort;
                // The int cast means the stored text is the numeric value, such as "9600", even if
                // BaudRate is an enum rather than a plain number.
                BaudRate = ((int)deviceProp.BaudRate).ToString();
            }
            else
            {
                throw new Exception();
            }
        }

        public string COMPort { get; private set; }

        public string BaudRate { get; private set; }

        public string GetCOMPort()
        {
            return COMPort;
        }

        public string GetBaudRate()
        {
            return BaudRate;
        }
    }

}
