/*
 * Device row for simulator units. Only a SimulatorDevice is accepted. Its own IDN replaces the IDN
 * argument given to the base constructor, which raises a second IDN property change. Other types
 * throw a plain Exception.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class SimulatorDeviceExtendedUnit : BasePropertiesModel
    {
        public SimulatorDeviceExtendedUnit(IDeviceProp dCDeviceProperties, string IDN, int Address, GroupInfo Info, int Number) : base(dCDeviceProperties, IDN,Address, Info, Number)
        {
            if (dCDeviceProperties is SimulatorDevice deviceProp)
            {
                this.IDN = deviceProp.IDN;
            }
            else
            {
                throw new Exception();
            }
        }
    }

}
