/*
 * Describes one product series. Rating values are delegated to a ProductRatings instance built
 * from the constructor's voltage, current and model strings. The series' USB, RS232 and LAN
 * baud-rate tables and its model list live in this class. Each baud-rate getter passes its lazily
 * built table to ProductRatings.ToLanBaudRateValues, which flattens it into distinct integers. The
 * model list is static: it is built once from StringTable entries and shared by every instance.
 */
using Core;
using Resources;
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.Products.Products.DC
{
    public class GenesysPlusDCProduct : IDCSeries, ISeries
    {
        #region Private Fields
        /// <summary>
        /// Holds all rating state; it is assigned in both constructors and is readonly, so it is
        /// never null.
        /// </summary>
        private readonly ProductRatings ratings;
        /// <summary>
        /// Per-instance cache that stays null until UsbBaudRates first runs.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> usbBaudRates;
        private Dictionary<ELanguage, List<EBaudRate>> rsBaudRates;
        private Dictionary<ELanguage, List<EBaudRate>> lanBaudRates;
        /// <summary>
        /// Static, so one list is built on first use and shared by all instances.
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
        public GenesysPlusDCProduct(string RatedVoltage, string RatedCurrent, string Model)
        {
            // An unparsable voltage or current does not throw; the matching rated string and the
            // rated power stay null.
            ratings = new ProductRatings(RatedVoltage, RatedCurrent, Model);
        }

        /// <summary>
        /// Create an empty object
        /// </summary>
        public GenesysPlusDCProduct()
        {
            // SetModel is the only setter this class exposes, so for an object built here the
            // voltage, current, power and OVP getters keep returning null.
            ratings = new ProductRatings();
        }
        #endregion

        #region properties
        /// <summary>
        /// Relates the languages with a list of supported USB baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> UsbBaudRates()
        {
            // Built on the first call and reused afterwards, so each instance allocates this table
            // at most once.
            if (usbBaudRates == null)
            {
                usbBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd115200
                        }
                    },

                    {
                        ELanguage.GEN, new List<EBaudRate>()
                        {
                            EBaudRate.Bd115200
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
                // SCPI and GEN list the same five RS232 rates, so GetRSBaudRates yields five
                // distinct values rather than ten.
                rsBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600,
                            EBaudRate.Bd115200
                        }
                    },

                    {
                        ELanguage.GEN, new List<EBaudRate>()
                        {
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600,
                            EBaudRate.Bd115200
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
                // Only SCPI has a LAN entry; GEN is absent from this table.
                lanBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd115200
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
                // A List keeps insertion order, so AllModels enumerates the models in the order
                // written here.
                models = new List<string>()
                {
                    StringTable.GetString8(),
                    StringTable.GetString9(),
                    StringTable.GetString10(),
                    StringTable.GetString11(),
                    StringTable.GetString12(),
                    StringTable.GetString13(),
                    StringTable.GetString14(),
                    StringTable.GetString15(),
                    StringTable.GetString16(),
                    StringTable.GetString17(),
                    StringTable.GetString18(),
                    StringTable.GetString19(),
                    StringTable.GetString20(),
                    StringTable.GetString21(),
                    StringTable.GetString22(),
                    StringTable.GetString23(),
                    StringTable.GetString24(),
                };
            }

            return models;
        }
        #endregion
        /// <summary>
        /// Returns the cached static list itself rather than a copy.
        /// </summary>
        public static IEnumerable<string> AllModels()
        {
            return Models();
        }

        public string GetSeriesName()
        {
            // The series name comes from StringTable, not from the model or the ratings.
            return StringTable.GetString25();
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

        /// <summary>
        /// The LAN table has a single SCPI entry holding one rate, so the result holds one value.
        /// </summary>
        public IEnumerable<int> GetLANBaudRates()
        {
            return ratings.ToLanBaudRateValues(LanBaudRates());
        }

        /// <summary>
        /// The USB table lists the same rate under SCPI and GEN; the set collapses them into a
        /// single value.
        /// </summary>
        public IEnumerable<int> GetUSBBaudRates()
        {
            return ratings.ToLanBaudRateValues(UsbBaudRates());
        }

        /// <summary>
        /// Five distinct rates result here, taken from the two identical per-language lists.
        /// </summary>
        public IEnumerable<int> GetRSBaudRates()
        {
            return ratings.ToLanBaudRateValues(RsBaudRates());
        }

        public ESeries GetSeries()
        {
            return ESeries.GenesysPlusDC;
        }

        /// <summary>
        /// Null if either constructor string failed to parse or the empty constructor was used;
        /// otherwise it is the rated power with the 1.05 factor applied to both current and
        /// voltage.
        /// </summary>
        public string GetMaxPower()
        {
            return ratings.GetMaxPower();
        }

        public string GetRatedPower()
        {
            return ratings.GetRatedPower();
        }
    }
}
