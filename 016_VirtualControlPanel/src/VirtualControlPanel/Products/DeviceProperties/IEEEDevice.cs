/*
 * Describes a GPIB-connected device identified by a resource string, always created with SCPI as
 * its language.
 */
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public class IEEEDevice : BaseProperties
    {
        /// <summary>
        /// Resource is stored unchecked, so null is accepted here.
        /// </summary>
        public IEEEDevice(
            ESeries SeriesType,
            string Resource
            ) : base(
                EInterface.GPIB,
                SeriesType,
                ELanguage.SCPI)
        {
            this.Resource = Resource;
        }
        public IEEEDevice(
            IEEEDevice device) :
            base(device)
        {
            // string.Copy throws on a null Resource.
            this.Resource = string.Copy(device.Resource);
        }

        public string Resource { get; private set; }

        /// <summary>
        /// Returns the Resource value despite the method's name.
        /// </summary>
        public string GetCOMPort()
        {
            return this.Resource;
        }
    }
}
