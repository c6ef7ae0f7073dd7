/*
 * Abstract holder for the interface, series, address, IDN and language of a detected device, all
 * as plain strings.
 */
namespace VirtualControlPanel.AutoDetection.Interface
{
    public abstract class DeviceConfiguration
    {
        /// <summary>
        /// All five start null and are overwritten by the constructor, so a value stays null only
        /// when the caller passes null.
        /// </summary>
        private string interfaceType = null, seriesType = null, address = null, idn = null, language = null;

        /// <summary>
        /// Because the class is abstract, this constructor runs only from a derived type's
        /// constructor; it stores each value unchecked.
        /// </summary>
        public DeviceConfiguration(string InterfaceType, string SeriesType, string Address, string IDN, string Language)
        {
            this.InterfaceType = InterfaceType;
            this.SeriesType = SeriesType;
            this.Address = Address;
            this.IDN = IDN;
            this.Language = Language;
        }

        /// <summary>
        /// The interface name
        /// </summary>
        public  string InterfaceType
        {
            get
            {
                return interfaceType;
            }
            // The private setters fix every property after construction, even for derived classes.
            private set
            {
                interfaceType = value;
            }
        }
        /// <summary>
        /// The SeriesType
        /// </summary>
        public  string SeriesType
        {
            get
            {
                return seriesType;
            }
            private set
            {
                seriesType = value;
            }
        }
        /// <summary>
        /// The Language
        /// </summary>
        public string Language
        {
            get
            {
                return language;
            }
            private set
            {
                language = value;
            }
        }
        /// <summary>
        /// The address of the device
        /// </summary>
        public  string Address
        {
            get
            {
                return address;
            }
            private set
            {
                address = value;
            }
        }
        /// <summary>
        /// The IDN of the device
        /// </summary>
        public  string IDN
        {
            get
            {
                return idn;
            }
            private set
            {
                idn = value;
            }
        }
    }
}
