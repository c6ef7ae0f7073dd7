/*
 * Device row for IEEE units. It accepts only an IEEEDevice and copies its Resource string once.
 * Any other type throws a plain Exception after the base constructor has already run. GetCOMPort
 * returns that Resource value.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class IEEEDeviceExtendedUnit : BasePropertiesModel
    {
        public IEEEDeviceExtendedUnit(IDeviceProp dCDeviceProperties, string IDN, int Address, GroupInfo Info, int Number) : base(dCDeviceProperties, IDN,Address, Info, Number)
        {
            if(dCDeviceProperties is IEEEDevice deviceProp)
            {
                Resource = deviceProp.Resource;
            }
            else
            {
                throw new Exception();
            }
        }

        public string Resource { get; private set; }

        public string GetCOMPort()
        {
            return Resource;
        }
    }

}
