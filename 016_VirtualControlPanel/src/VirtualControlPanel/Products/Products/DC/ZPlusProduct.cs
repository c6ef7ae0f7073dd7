/*
 * Describes one product series by pairing a ProductRatings instance, which parses and stores the
 * voltage, current, power and model values, with this series' own baud-rate tables and model list.
 * Rating getters forward straight to ProductRatings. Each baud-rate getter hands a lazily built
 * per-language table to ProductRatings.ToLanBaudRateValues, which returns the distinct integer
 * values of every listed rate. The model list is static and built from StringTable on the first
 * AllModels call.
 */
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using System.Collections.Generic;
using Core;
using Resources;

namespace VirtualControlPanel.Products.Products.DC
{
    public class ZPlusProduct : IDCSeries, ISeries
    {
        #region Private Fields
        /// <summary>
        /// Readonly and assigned in both constructors, so calls that forward to it never see a null
        /// instance.
        /// </summary>
        private readonly ProductRatings ratings;
        /// <summary>
        /// This field and the two below start null and are filled by their builder methods on first
        /// access.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> usbBaudRates;
        private Dictionary<ELanguage, List<EBaudRate>> rsBaudRates;
        private Dictionary<ELanguage, List<EBaudRate>> lanBaudRates;
        /// <summary>
        /// Shared by every instance; it is filled only once because Models checks it for null
        /// first.
        /// </summary>
        private static IEnumerable<string> models;
        #endregion

        #region Constructor
        /// <summary>
        /// Create the object with all characteristics to perform the operations
        /// </summary>
        /// <param name="RatedVoltage"> the RatedVoltage <see langword="string"/>, </param>
        /// <param name="RatedCurrent"> the RatedCurrent <see langword="string"/>, </param>
        /// <param name="Model"> the model <see langword="string"/> </param>
        public ZPlusProduct(string RatedVoltage, string RatedCurrent, string Model)
        {
            // Voltage and current are parsed here with the invariant culture; a value that fails
            // to parse leaves its rated string and the rated power null.
            ratings = new ProductRatings(RatedVoltage, RatedCurrent, Model);
            SetModel(Model);
        }
        /// <summary>
        /// Create an empty object
        /// </summary>
        public ZPlusProduct()
        {
            // All rating strings start null, and only the model can be set afterwards through this
            // class.
            ratings = new ProductRatings();
        }
        #endregion

        #region properties
        /// <summary>
        /// Relates the languages with a list of supported USB baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> UsbBaudRates()
        {
            // Built once per instance; both languages list the same single USB rate.
            if (usbBaudRates == null)
            {
                usbBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd57600
                        }
                    },

                    {
                        ELanguage.GEN, new List<EBaudRate>()
                        {
                            EBaudRate.Bd57600
                        }
                    }
                };
            }

            return usbBaudRates;
        }
        /// <summary>
        /// Relates the languages with a list of supported RS232 baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> RsBaudRates()
        {
            if (rsBaudRates == null)
            {
                // The SCPI and GEN RS232 lists are identical seven-rate lists, so the flattened
                // result holds seven distinct values.
                rsBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd1200,
                            EBaudRate.Bd2400,
                            EBaudRate.Bd4800,
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600
                        }
                    },

                    {
                        ELanguage.GEN, new List<EBaudRate>()
                        {
                            EBaudRate.Bd1200,
                            EBaudRate.Bd2400,
                            EBaudRate.Bd4800,
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600
                        }
                    }
                };
            }
            return rsBaudRates;
        }
        /// <summary>
        /// Relates the languages with a list of supported LAN baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> LanBaudRates()
        {
            if (lanBaudRates == null)
            {
                // Only SCPI is present for LAN; GEN has no entry in this table.
                lanBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd57600
                        }
                    }
                };
            }

            return lanBaudRates;
        }

        /// <summary>
        /// List all models available for this product
        /// </summary>
        private static IEnumerable<string> Models()
        {
            if (models == null)
            {
                // A single model entry, so AllModels enumerates exactly one string.
                models = new List<string>()
                {
                    StringTable.GetString29(),
                };
            }

            return models;
        }
        #endregion
        /// <summary>
        /// Callers receive the static cached list itself, not a new collection per call.
        /// </summary>
        public static IEnumerable<string> AllModels()
        {
            return Models();
        }

        public string GetSeriesName()
        {
            // The series name comes from StringTable rather than from the stored model.
            return StringTable.GetString30();
        }

        public string GetModel()
        {
            return ratings.GetModel();
        }

        public string GetMaxVoltage()
        {
            return ratings.GetMaxVoltage();
        }

        public string GetMaxCurrent()
        {
            return ratings.GetMaxCurrent();
        }

        public string GetMaxOVP()
        {
            // Example: a rated voltage of 20 gives an OVP limit of "22.05", while 60 gives "72";
            // both come from ProductRatings.
            return ratings.GetMaxOvp();
        }

        public void SetModel(string Model)
        {
            ratings.SetModel(Model);
        }

        public string GetRatedVoltage()
        {
            return ratings.GetRatedVoltage();
        }

        public string GetRatedCurrent()
        {
            return ratings.GetRatedCurrent();
        }

        public IEnumerable<int> GetLANBaudRates()
        {
            // The single SCPI LAN rate yields a one-element set.
            return ratings.ToLanBaudRateValues(LanBaudRates());
        }

        public IEnumerable<int> GetUSBBaudRates()
        {
            // The USB table repeats one rate under two languages; the set returns it once.
            return ratings.ToLanBaudRateValues(UsbBaudRates());
        }

        public IEnumerable<int> GetRSBaudRates()
        {
            // Seven distinct values result from the two matching RS232 lists.
            return ratings.ToLanBaudRateValues(RsBaudRates());
        }

        public ESeries GetSeries()
        {
            return ESeries.ZPlus;
        }

        /// <summary>
        /// Example: 20 V and 5 A give "110.25", since ProductRatings scales both current and
        /// voltage by 1.05.
        /// </summary>
        public string GetMaxPower()
        {
           return ratings.GetMaxPower();
        }

        /// <summary>
        /// Formatted with the invariant culture, for example "100" for 20 V and 5 A; null when
        /// either input string failed to parse.
        /// </summary>
        public string GetRatedPower()
        {
           return ratings.GetRatedPower();
        }
    }
}
