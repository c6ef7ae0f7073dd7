using Core;
using Resources;
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.Products.Products.DC
{
    /// <summary>
    /// Unlike the other series, this one lists no USB rates. Its RS232 table has only GEN and its
    /// LAN table has only SCPI.
    /// </summary>
    public class GenesysProduct : IDCSeries, ISeries
    {
        #region Private Fields
        private readonly ProductRatings ratings;
        private Dictionary<ELanguage, List<EBaudRate>> rsBaudRates;
        private Dictionary<ELanguage, List<EBaudRate>> lanBaudRates;
        private static IEnumerable<string> models;
        #endregion

        #region Constructor
        /// <summary>
        /// Create the object with all characteristics to perform the operations
        /// </summary>
        /// <param name="RatedVoltage"> the RatedVoltage <see langword="string"/>, </param>
        /// <param name="RatedCurrent"> the RatedCurrent <see langword="string"/>, </param>
        /// <param name="Model"> the model <see langword="string"/> </param>
        public GenesysProduct(string RatedVoltage, string RatedCurrent, string Model)
        {
            // A voltage or current that does not parse leaves the matching rating null.
            ratings = new ProductRatings(RatedVoltage, RatedCurrent, Model);
        }
        /// <summary>
        /// Create an empty object
        /// </summary>
        public GenesysProduct()
        {
            ratings = new ProductRatings();
        }
        #endregion

        #region properties
        /// <summary>
        /// Relates the languages with a list of supported USB baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> UsbBaudRates()
        {
            return null;
        }
        /// <summary>
        /// Relates the languages with a list of supported RS232 baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> RsBaudRates()
        {
            // This is built once and reused. The RS232 rates stop at 19200.
            if (rsBaudRates == null)
            {
                rsBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.GEN, new List<EBaudRate>()
                        {
                            EBaudRate.Bd1200,
                            EBaudRate.Bd2400,
                            EBaudRate.Bd4800,
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200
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
                lanBaudRates = new Dictionary<ELanguage, List<EBaudRate>>()
                {
                    {
                        ELanguage.SCPI, new List<EBaudRate>()
                        {
                            EBaudRate.Bd19200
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
                models = new List<string>()
                {
                    StringTable.GetString26(),
                    StringTable.GetString27()
                };
            }

            return models;
        }
        #endregion
        public static IEnumerable<string> AllModels()
        {
            return Models();
        }

        public string GetSeriesName()
        {
            // Returns the display name of the series, which comes from the string table.
            return StringTable.GetString28();
        }

        public string GetModel()
        {
            return ratings.GetModel();
        }

        public string GetMaxVoltage()
        {
            return ratings.GetMaxVoltage();
        }

        public string GetMaxPower()
        {
            return ratings.GetMaxPower();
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
        public string GetRatedPower()
        {
            return ratings.GetRatedPower();
        }
        public IEnumerable<int> GetLANBaudRates()
        {
            return ratings.ToLanBaudRateValues(LanBaudRates());
        }
        public IEnumerable<int> GetUSBBaudRates()
        {
            // The null table is passed to the conversion, which returns an empty set instead of
            // throwing.
            return ratings.ToLanBaudRateValues(UsbBaudRates());
        }
        public IEnumerable<int> GetRSBaudRates()
        {
            // Only the GEN entry contributes, because it is the only key in the table.
            return ratings.ToLanBaudRateValues(RsBaudRates());
        }
        public ESeries GetSeries()
        {
            return ESeries.Genesys;
        }
    }
}
