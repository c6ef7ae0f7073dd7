/*
 * Describes an EtherCAT-connected device. Construction fixes the interface to EtherCAT and the
 * language to SDOPDO, and stores the address and interface name as given. The copy constructor
 * duplicates both strings.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class EtherCATDevice : BaseProperties
    {
        /// <summary>
        /// Accepts null strings; only the copy constructor rejects them.
        /// </summary>
        public EtherCATDevice(
            ESeries SeriesType,
            string EtherCATAddress,
            string EtherCATInterface
            ) : base(
                EInterface.EtherCAT,
                SeriesType,
                ELanguage.SDOPDO)
        {
            this.EtherCATAddress = EtherCATAddress;
            this.EtherCATInterface = EtherCATInterface;
        }
        public EtherCATDevice(
            EtherCATDevice device) : 
            base(device)
        {
            // string.Copy throws ArgumentNullException on null, so copying a device whose address
            // or interface is null fails here.
            this.EtherCATAddress = string.Copy(device.EtherCATAddress);
            this.EtherCATInterface = string.Copy(device.EtherCATInterface);
        }

        public string EtherCATAddress { get; private set; }
        public string EtherCATInterface { get; private set; }

        /// <summary>
        /// Returns the stored address, the same value as the EtherCATAddress property.
        /// </summary>
        public string GetEtherCATAddress()
        {
            return this.EtherCATAddress;
        }

        public string GetEtherCATInterface()
        {
            return this.EtherCATInterface;
        }
    }
}
