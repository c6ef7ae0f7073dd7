/*
 * Describes a simulated device identified by an IDN string, always created with SCPI as its
 * language.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class SimulatorDevice : BaseProperties
    {
        public SimulatorDevice(
            ESeries SeriesType,
            string iDN
            ) : base(
                EInterface.Simulator,
                SeriesType,
                ELanguage.SCPI)
        {
            // The iDN argument is stored as given; null is accepted.
            this.IDN = iDN;
        }
        public SimulatorDevice(
            SimulatorDevice device) :
            base(device)
        {
            // string.Copy throws ArgumentNullException if the source IDN is null.
            this.IDN = string.Copy(device.IDN);
        }

        public string IDN { get; private set; }

        public string GetIDN()
        {
            return this.IDN;
        }
    }
}
