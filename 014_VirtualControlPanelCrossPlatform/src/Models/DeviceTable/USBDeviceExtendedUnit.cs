/*
 * Device row for USB units. Only a USBDevice is accepted, and its COM port string is copied once.
 * Any other IDeviceProp throws a plain Exception after the base constructor has run. GetCOMPort
 * returns the stored copy.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class USBDeviceExtendedUnit : BasePropertiesModel
    {
        public USBDeviceExtendedUnit(IDeviceProp dCDeviceProperties, string IDN, int Address, GroupInfo Info, int Number) : base(dCDeviceProperties, IDN,Address, Info, Number)
        {
            if(dCDeviceProperties is USBDevice deviceProp)
            {
                COMPort = deviceProp.COMPort;
            }
            else
            {
                throw new Exception();
            }
        }

        public string COMPort { get; private set; }

        public string GetCOMPort()
        {
            return COMPort;
        }
    }


}
