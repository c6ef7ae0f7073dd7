/*
 * Shared base for every device-property type: it stores the communication interface, series and
 * command language that the IDeviceProp contract exposes. Derived types fix the interface and
 * usually the language in their constructors, and add their own address fields.
 */
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.Products.DeviceProperties
{
    public abstract class BaseProperties : IDeviceProp
    {
        public BaseProperties(
            EInterface CommunicationType,
            ESeries SeriesType,
            ELanguage Language)
        {
            this.Interface = CommunicationType;
            this.SeriesType = SeriesType;
            this.Language = Language;
        }
        /// <summary>
        /// Copy constructor used by the derived copy constructors; it copies all three values.
        /// </summary>
        public BaseProperties(BaseProperties device)
        {
            this.Interface = device.Interface;
            this.SeriesType = device.SeriesType;
            this.Language = device.Language;
        }

        public EInterface Interface { get; private set; }
        public ESeries SeriesType { get; private set; }
        /// <summary>
        /// Only Language has a public setter, so it is the sole base value that can change after
        /// construction.
        /// </summary>
        public ELanguage Language { get; set; }

        /// <summary>
        /// The Get methods return the same values as the matching properties.
        /// </summary>
        public EInterface GetInterface()
        {
            return this.Interface;
        }
        public ELanguage GetLanguage()
        {
            return this.Language;
        }
        public ESeries GetSeriesType()
        {
            return this.SeriesType;
        }
    }
}
