/*
 * Holds a product's rated voltage, current and power, and derives maximum limits from them using
 * fixed margin factors. It also flattens per-language baud-rate tables into integer sets. The
 * rated constructor sets the model, then voltage, current and power in that order. Each setter
 * parses its input with the invariant culture and rounds derived values to two decimals. Power is
 * computed only inside SetRatedPower, so a later SetRatedVoltage or SetRatedCurrent call leaves
 * both power strings unchanged. The parameterless constructor leaves every string null until a
 * setter runs.
 */
using System.Collections.Generic;
using System.Globalization;
using VirtualControlPanel.Products.Enums;


namespace Core
{
    internal class ProductRatings
    {
        #region Private Fields
        /// <summary>
        /// Number of decimal places passed to every Math.Round call below.
        /// </summary>
        private const int Decimals = 2;
        /// <summary>
        /// Only voltages strictly above this value use HighVoltageOvpFactor; a rating of exactly 30
        /// still takes the low factor.
        /// </summary>
        private const int OvpVoltageThreshold = 30;
        private const double LowVoltageOvpFactor = 1.1025;
        private const double HighVoltageOvpFactor = 1.2;
        /// <summary>
        /// Example: a 20 V rating gives a maximum voltage of 21.
        /// </summary>
        private const double VoltageMarginFactor = 1.05;
        private const double CurrentMarginFactor = 1.05;

        /// <summary>
        /// Built lazily by UsbBaudRates and only ever checked for null in ToUsbBaudRateValues; the
        /// entries themselves are never read.
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> usbBaudRates;

        private Dictionary<ELanguage, List<EBaudRate>> rsBaudRates;

        private Dictionary<ELanguage, List<EBaudRate>> lanBaudRates;

        /// <summary>
        /// Kept exactly as the caller passed it, not reformatted, once it parses as a number.
        /// </summary>
        private string ratedVoltage;   
        private string ratedCurrent;
        private string ratedPower;
        private string model;
        private string maxVoltage;
        private string maxCurrent;
        private string maxPower;
        private string maxOvp;
        #endregion

        #region Constructor
        /// <summary>
        /// Power is computed from the raw voltage and current strings, so if either fails to parse,
        /// rated power stays null even when the other one parsed.
        /// </summary>
        public ProductRatings(string voltage, string current, string modelName)
        {
            SetModel(modelName);

            this.SetRatedVoltage(voltage);

            this.SetRatedCurrent(current);

            SetRatedPower(voltage, current);
        }

        public ProductRatings()
        {

        }
        #endregion

        #region Public Methods
        public string GetModel()
        {
            return model;
        }

        public string GetMaxVoltage()
        {
            return maxVoltage;
        }

        public string GetMaxCurrent()
        {
            return maxCurrent;
        }

        public string GetMaxPower()
        {
            return maxPower;
        }

        public string GetMaxOvp()
        {
            return maxOvp;
        }

        public void SetModel(string modelName)
        {
            model = modelName;
        }

        public string GetRatedVoltage()
        {
            return ratedVoltage;
        }

        public void SetRatedVoltage(string voltage)
        {
            bool parsed;

            double value;

            // NumberStyles.Float with the invariant culture accepts a point as the decimal
            // separator, a sign and exponent notation, but no thousands separators.
            parsed = double.TryParse(voltage, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

            if (parsed)
            {
                ratedVoltage = voltage;
                // ToString() here uses the current culture, whereas rated power below is formatted
                // with the invariant culture.
                maxVoltage = System.Math.Round(value * VoltageMarginFactor, Decimals).ToString();

                // Example: 60 V gives an OVP limit of 72 (×1.2), while 20 V gives 22.05 (×1.1025).
                if (value > OvpVoltageThreshold)
                {
                    maxOvp = System.Math.Round(value * HighVoltageOvpFactor, Decimals).ToString();
                    return;
                }

                maxOvp = System.Math.Round(value * LowVoltageOvpFactor, Decimals).ToString();


                return;
            }

            ratedVoltage = null;
            maxVoltage = null;
        }

        public string GetRatedCurrent()
        {
            return ratedCurrent;
        }

        public void SetRatedCurrent(string current)
        {
            bool parsed;

            double value;

            parsed = double.TryParse(current, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

            if (parsed)
            {
                // Example: 5 A gives a maximum current of 5.25.
                ratedCurrent = current;

                maxCurrent = System.Math.Round(value * CurrentMarginFactor, Decimals).ToString();

                return;
            }

            ratedCurrent = null;
        }

        public string GetRatedPower()
        {
            return ratedPower;
        }

        public void SetRatedPower(string voltage, string current)
        {
            bool currentParsed,voltageParsed;

            double currentValue,voltageValue;

            currentParsed = double.TryParse(current, NumberStyles.Float, CultureInfo.InvariantCulture, out currentValue);
            voltageParsed = double.TryParse(voltage, NumberStyles.Float, CultureInfo.InvariantCulture, out voltageValue);

            if (currentParsed && voltageParsed)
            {
                // Example: 20 V and 5 A give a rated power of "100", and a maximum power of
                // 110.25, because current and voltage are each scaled by 1.05 before they are
                // multiplied.
                ratedPower = System.Math.Round(currentValue * voltageValue, Decimals).ToString(CultureInfo.InvariantCulture);

                maxPower = System.Math.Round(currentValue * CurrentMarginFactor * voltageValue * CurrentMarginFactor, Decimals).ToString();

                return;
            }

            ratedPower = null;
        }

        /// <summary>
        /// Adds every rate from every language's list to one set, so a rate listed under both SCPI
        /// and GEN appears once. LanBaudRates never returns null, so a null baudRates argument is
        /// the only way to get an empty set.
        /// </summary>
        public IEnumerable<int> ToBaudRateValues(IEnumerable<KeyValuePair<ELanguage, List<EBaudRate>>> baudRates)
        {
            HashSet<int> values = new HashSet<int>();

            if (LanBaudRates() != null && baudRates != null)
            {
                foreach (var entry in baudRates)
                {
                    foreach (var baudRate in entry.Value)
                    {
                        int value = (int)baudRate;
                        values.Add(value);
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Works the same way as ToBaudRateValues; the UsbBaudRates check always passes because
        /// that method never returns null.
        /// </summary>
        public IEnumerable<int> ToUsbBaudRateValues(IEnumerable<KeyValuePair<ELanguage, List<EBaudRate>>> baudRates)
        {
            HashSet<int> values = new HashSet<int>();

            if (UsbBaudRates() != null && baudRates != null)
            {
                foreach (var entry in baudRates)
                {
                    foreach (var baudRate in entry.Value)
                    {
                        int value = (int)baudRate;
                        values.Add(value);
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// The guard calls RsBaudRates, which never returns null, so only a null argument skips the
        /// loop.
        /// </summary>
        public IEnumerable<int> ToLanBaudRateValues(IEnumerable<KeyValuePair<ELanguage, List<EBaudRate>>> baudRates)
        {
            HashSet<int> values = new HashSet<int>();

            if (RsBaudRates() != null && baudRates != null)
            {
                foreach (var entry in baudRates)
                {
                    foreach (var baudRate in entry.Value)
                    {
                        int value = (int)baudRate;
                        values.Add(value);
                    }
                }
            }

            return values;
        }
        #endregion

        #region properties
        /// <summary>
        /// Relates the languages with a list of supported USB baud rates for the object this class inherit
        /// </summary>
        private Dictionary<ELanguage, List<EBaudRate>> UsbBaudRates()
        {
            // The table is built on the first call and cached in the field, so every later call
            // returns the same dictionary instance.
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
        #endregion
    }
}
