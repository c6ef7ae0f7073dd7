/*
 * Device row for EtherCAT units. It accepts only an EtherCATDevice and copies its address and
 * interface strings. When the address parses as an integer, it replaces the Address passed to the
 * base constructor. Any other IDeviceProp type throws a plain Exception after the base constructor
 * has already run.
 */
using System;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public class EtherCATDeviceExtendedUnit : BasePropertiesModel
    {
        public EtherCATDeviceExtendedUnit(IDeviceProp deviceProperties, string IDN,int Address, GroupInfo Info, int Number):base(deviceProperties, IDN,Address, Info, Number)
        {
            if (deviceProperties is EtherCATDevice deviceProp)
            {
                EtherCATAddress = deviceProp.EtherCATAddress;
                // "5" sets Address to 5. A non-numeric address leaves the constructor's argument
                // in place.
                if (int.TryParse(EtherCATAddress, out int result))
                {
                    this.Address = result;
                }

                EtherCATInterface = deviceProp.EtherCATInterface;
            }
            else
            {
                throw new Exception();
            }
        }

        public string EtherCATAddress { get; private set; }

        public string EtherCATInterface { get; private set; }

        public string GetEtherCATAddress()
        {
            return EtherCATAddress;
        }

        public string GetEtherCATInterface()
        {
            return EtherCATInterface;
        }
    }

}
