/*
 * Describes a LAN-connected device addressed by an IP string, always created with SCPI as its
 * language.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class LANDevice : BaseProperties
    {
        public LANDevice(
            ESeries SeriesType,
            string IP
            ) : base(
                EInterface.LAN,
                SeriesType,
                ELanguage.SCPI)
        {
            // The IP text is stored as given, without any format check.
            this.IP = IP;
        }
        public LANDevice(
            LANDevice device) :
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
