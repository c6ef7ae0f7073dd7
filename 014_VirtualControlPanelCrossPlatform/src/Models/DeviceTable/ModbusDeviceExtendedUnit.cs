/*
 * Device row for Modbus units. Only a ModbusDevice is accepted, and its IP string is copied once.
 * Any other IDeviceProp throws a plain Exception after the base constructor has run. GetIP returns
 * the stored copy.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class ModbusDeviceExtendedUnit : BasePropertiesModel
    {
        public ModbusDeviceExtendedUnit(IDeviceProp deviceProperties, string IDN, int Address, GroupInfo Info, int Number) : base(deviceProperties, IDN,Address, Info, Number)
        {
            if (deviceProperties is ModbusDevice deviceProp)
            {
                IP = deviceProp.IP;
            }
            else
            {
                throw new Exception();
            }
        }

        public string IP { get; private set; }

        public string GetIP()
        {
            return IP;
        }
    }

}
