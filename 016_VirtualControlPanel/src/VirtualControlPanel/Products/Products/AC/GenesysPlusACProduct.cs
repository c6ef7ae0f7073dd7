/*
 * Describes the GenesysPlus AC product for the ISeries side of the AC contract. It stores rated
 * voltage, current and model in a ProductRatings object and delegates model reads and writes to
 * it. Per-language baud-rate tables for USB, RS and LAN are built lazily per instance, and each is
 * passed to the same ratings.ToLanBaudRateValues call to produce integer rates. The model list and
 * the series name come from fixed StringTable entries 31 and 32, and GetSeries always reports
 * GenesysPlusAC.
 */
using System.Collections.Generic;
using Core;
using Resources;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.Products.Products.AC
{
    public partial class GenesysPlusACProduct : IACSeries
    {
        /// <summary>
        /// Readonly reference set once by either constructor; model get and set calls go through
        /// it.
        /// </summary>
        private readonly ProductRatings ratings;
        
        /// <summary>
        /// The three strings are handed to ProductRatings in this order: voltage, current, model.
        /// </summary>
        public GenesysPlusACProduct(
            string RatedVoltage,
            string RatedCurrent,
            string Model)
        {
            this.ratings = new ProductRatings(
                RatedVoltage,
                RatedCurrent,
                Model);
        }
        /// <summary>
        /// Creates ratings through ProductRatings' parameterless constructor.
        /// </summary>
        public GenesysPlusACProduct()
        {
            this.ratings = new ProductRatings();
        }
        
        /// <summary>
        /// Per-instance cache; stays null until the first USB baud-rate request.
        /// </summary>
        Dictionary<ELanguage, List<EBaudRate>> usbBaudRates;
        /// <summary>
        /// Both SCPI and GEN allow only 115200; other languages have no entry.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> _UsbBaudRates()
        {
            if (this.usbBaudRates is null)
            {
                this.usbBaudRates = new Dictionary<ELanguage, List<EBaudRate>>
                {
                    {
                        ELanguage.SCPI,
                        new List<EBaudRate>
                        {
                            EBaudRate.Bd115200,
                        }
                    },
                    {
                        ELanguage.GEN,
                        new List<EBaudRate>
                        {
                            EBaudRate.Bd115200,
                        }
                    },
                };
            }
            return usbBaudRates;
        }

        Dictionary<ELanguage, List<EBaudRate>> rsBaudRates;
        /// <summary>
        /// SCPI and GEN share the same five rates, 9600 through 115200; the lower three EBaudRate
        /// values are excluded.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> _RsBaudRates()
        {
            if (this.rsBaudRates is null)
            {
                this.rsBaudRates = new Dictionary<ELanguage, List<EBaudRate>>
                {
                    {
                        ELanguage.SCPI,
                        new List<EBaudRate>
                        {
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600,
                            EBaudRate.Bd115200,
                        }
                    },
                    {
                        ELanguage.GEN,
                        new List<EBaudRate>
                        {
                            EBaudRate.Bd9600,
                            EBaudRate.Bd19200,
                            EBaudRate.Bd38400,
                            EBaudRate.Bd57600,
                            EBaudRate.Bd115200,
                        }
                    },
                };
            }
            return rsBaudRates;
        }

        Dictionary<ELanguage, List<EBaudRate>> lanBaudRates;
        /// <summary>
        /// Only SCPI has an entry here, with the single rate 115200; GEN is absent.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> _LanBaudRates()
        {
            if (this.lanBaudRates is null)
            {
                this.lanBaudRates = new Dictionary<ELanguage, List<EBaudRate>>
                {
                    {
                        ELanguage.SCPI,
                        new List<EBaudRate>
                        {
                            EBaudRate.Bd115200,
                        }
                    },
                };
            }
            return lanBaudRates;
        }

        List<string> allModels;
        /// <summary>
        /// Built on first call with one model name from StringTable slot 31.
        /// </summary>
        private List<string> _AllModels()
        {
            if (allModels is null)
            {
                allModels = new List<string>
                {
                    StringTable.GetString31(),
                };
            }
            return allModels;
        }

        const string prefix = "A+";
        /// <summary>
        /// Returns the cached list itself, not a copy.
        /// </summary>
        public IEnumerable<string> AllModels()
        {
            return _AllModels();
        }
        public string GetSeriesName()
        {
            // The series name is StringTable entry 32, decoded on first call and cached there.
            return StringTable.GetString32();
        }
        public string GetModel()
        {
            return this.ratings.GetModel();
        }
        public void SetModel(string Model)
        {
            this.ratings.SetModel(Model);
        }
        /// <summary>
        /// All three baud-rate getters pass their own table to the same ratings.ToLanBaudRateValues
        /// method.
        /// </summary>
        public IEnumerable<int> GetLANBaudRates()
        {
            return ratings.ToLanBaudRateValues(this._LanBaudRates());
        }
        public IEnumerable<int> GetUSBBaudRates()
        {
            // The USB table goes through ToLanBaudRateValues as well, so the per-interface
            // difference lies only in the table passed.
            return ratings.ToLanBaudRateValues(this._UsbBaudRates());
        }
        public IEnumerable<int> GetRSBaudRates()
        {
            return ratings.ToLanBaudRateValues(this._RsBaudRates());
        }
        /// <summary>
        /// Fixed value; it does not depend on the stored ratings or model.
        /// </summary>
        public ESeries GetSeries()
        {
            return ESeries.GenesysPlusAC;
        }
    }
}
