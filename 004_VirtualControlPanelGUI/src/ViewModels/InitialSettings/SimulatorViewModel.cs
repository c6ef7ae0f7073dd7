/*
 * Lets the user add a simulated power supply to the device table from a chosen series and typed
 * rated voltage and current. The series list holds only the Genesys Plus name, which is selected
 * once the GUI has rendered. Validation, registered in InitializeViewModel, checks the typed
 * strings per property with the same per-series limit lookups the connect command uses. On
 * connect, the values are parsed, defaulted when empty and checked against the limits. They are
 * then turned into an identification string and published as a one-item list at 9600 baud.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Products.DC;
using System.Collections.ObjectModel;
using VirtualControlPanel.Products;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    internal class SimulatorViewModel : BaseConnectionViewModel
    {
        private ObservableCollection<string>? series;
        private string? seriesSelectedItem;
        private int seriesSelectedIndex;
        private bool addButtonIsEnabled;
        private string? ratedCurrent;
        private string? ratedVoltage;
        private ICommand? connectCommand;
        /// <summary>
        /// Limits and defaults for Genesys Plus DC, in volts and amperes, used both by validation
        /// and by the connect command.
        /// </summary>
        private const double MaxVoltageGenesysPlus = 1500;
        private const double MinVoltageGenesysPlus = 0.1; 
        private const double MaxCurrentGenesysPlus = 99999; 
        private const double MinCurrentGenesysPlus = 0.1;
        private const double DefaultVoltageGenesysPlus = 100;
        private const double DefaultCurrentGenesysPlus = 10;
        /// <summary>
        /// Placeholders in order are rated voltage, rated current, then two random digit strings.
        /// </summary>
        private const string GENESYSPlusPattern = "PRIROVEX-LAMBDA,G{0}-{1},{2}-{3},G:2.116";
        public SimulatorViewModel() : base()
        {
        }
        #region "Models"
        /// <summary>
        /// Getter for Series
        /// </summary>
        public ObservableCollection<string> Series
        {
            get
            {
                // Built once on first read and holds a single entry.
                if (series == null)
                { 
                    series = new ObservableCollection<string>
                    {
                        GenesysPlusName
                    };
                }
                return series;
            }
        }

        public string? SeriesSelectedItem
        {
            get => seriesSelectedItem;
            set
            {
                seriesSelectedItem = value;
                OnPropertyChanged(nameof(SeriesSelectedItem));
            }
        }
        public int SeriesSelectedIndex
        {
            get => seriesSelectedIndex;
            set
            {
                seriesSelectedIndex = value;
                OnPropertyChanged(nameof(SeriesSelectedIndex));
            }
        }
        public bool AddButtonIsEnabled
        {
            get => addButtonIsEnabled;
            set
            {
                addButtonIsEnabled = value;
                OnPropertyChanged(nameof(AddButtonIsEnabled));
            }
        }
        public string? RatedCurrent
        {
            get => ratedCurrent;
            set
            {
                ratedCurrent = value;
                OnPropertyChanged(nameof(RatedCurrent));
            }
        }
        public string? RatedVoltage
        {
            get => ratedVoltage;
            set
            {
                ratedVoltage = value;
                OnPropertyChanged(nameof(RatedVoltage));
            }
        }
        #endregion

        /// <summary>
        /// Returns the warning text for the named property, or null when the value is empty or
        /// valid, or when the name is for another property. Empty input counts as valid because
        /// ConnectExecute then falls back to the defaults.
        /// </summary>
        private string? Validation(string? columnName)
        {
            if (columnName == nameof(RatedVoltage))
            {
                if (string.IsNullOrEmpty(RatedVoltage))
                {
                    return null;
                }
                if(double.TryParse(RatedVoltage, out double ratedVoltageValue))
                {
                    ESeries series = ProductResolver.ResolveSeriesName(SeriesSelectedItem);
                    // With NaN bounds both comparisons are false, so any series other than
                    // GenesysPlusDC and NONE is reported as out of range, while NONE skips the
                    // check. For example, "2000" with Genesys Plus gives the voltage range warning
                    // followed by the minimum, a tilde and the maximum, here 0.1 and 1500.
                    if ((series != ESeries.NONE) && (!IsRatedVoltageRangeValid(ratedVoltageValue, series)))
                    {
                        return UserWarnings.VoltageRange + GetMinRatedVoltage(series).ToString() + "~" + GetMaxRatedVoltage(series).ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(RatedCurrent))
            {
                if (string.IsNullOrEmpty(RatedCurrent))
                {
                    return null;
                }
                if(double.TryParse(RatedCurrent, out double ratedCurrentValue))
                {
                    ESeries series = ProductResolver.ResolveSeriesName(SeriesSelectedItem);
                    // Same rule as for voltage, with limits of 0.1 to 99999 for Genesys Plus.
                    if ((series != ESeries.NONE) && (!IsRatedCurrentRangeValid(ratedCurrentValue, series)))
                    {
                        return UserWarnings.CurrentRange + GetMinRatedCurrent(series).ToString() + "~" + GetMaxRatedCurrent(series).ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }
        #region "Commands"
        public ICommand ConnectCommand
        {
            get
            {
                if (connectCommand == null)
                {
                    connectCommand = new RelayCommand(ConnectExecute);
                }
                return connectCommand;
            }
        }
        /// <summary>
        /// Leaves without any feedback at each failed step, and its only result is the published
        /// event.
        /// </summary>
        private void ConnectExecute()
        {
            // Empty text means the default of 100 V, while text that does not parse stops the
            // command.
            if (!double.TryParse(RatedVoltage, out double ratedVoltageValue))
            {
                if (string.IsNullOrEmpty(RatedVoltage))
                {
                    ratedVoltageValue = DefaultVoltageGenesysPlus;
                }
                else
                {
                    return;
                }
            }
            // Same handling for current, with a default of 10 A.
            if (!double.TryParse(RatedCurrent, out double ratedCurrentValue))
            {
                if (string.IsNullOrEmpty(RatedCurrent))
                {
                    ratedCurrentValue = DefaultCurrentGenesysPlus;
                }
                else
                {
                    return;
                }
            }
            // A missing series stops the command even when both values are fine.
            if (string.IsNullOrEmpty(SeriesSelectedItem) || string.IsNullOrWhiteSpace(SeriesSelectedItem))
            {
                return;
            }
            ESeries series = ProductResolver.ResolveSeriesName(SeriesSelectedItem);
            // For any series without limits the NaN bounds make this check fail, so only
            // GenesysPlusDC gets past this point.
            if (!IsRatedVoltageRangeValid(ratedVoltageValue, series) || !IsRatedCurrentRangeValid(ratedCurrentValue, series))
            {
                return;
            }
            if (series is not ESeries.NONE)
            {
                // Null for every series but GenesysPlusDC, in which case nothing is published.
                string? idn = GetIDN(series, ratedVoltageValue, ratedCurrentValue);
                if (!string.IsNullOrWhiteSpace(idn) && !string.IsNullOrEmpty(idn))
                {
                    IDeviceProp deviceProp = new SimulatorDevice(series, idn);
                    // One tuple of device, identification string and baud rate, the shape
                    // PublishAddTableDeviceEvent takes.
                    List<Tuple<IDeviceProp, string, int>> list = new()
                    {
                        new Tuple<IDeviceProp, string, int>(deviceProp, idn, (int)EBaudRate.Bd9600)
                    };
                    PublishAddTableDeviceEvent(list);
                }
            }
        }
        #endregion

        private string? GetIDN(ESeries series, double ratedVoltage, double ratedCurrent)
        {
            // Rounds to two decimals before formatting, so 12.3456 becomes 12.35.
            ratedVoltage = Math.Round(ratedVoltage, 2);
            ratedCurrent = Math.Round(ratedCurrent, 2);
            switch(series)
            {
                case ESeries.ZPlus:
                    break;
                case ESeries.GenesysPlusDC:
                    // Fills the pattern with voltage, current, a 6-digit and a 5-digit random
                    // number, e.g. 100 V and 10 A give "...,G100-10,123456-54321,...". Formatting
                    // uses the invariant culture, so the decimal separator is always a point.
                    return string.Format(CultureInfo.InvariantCulture, GENESYSPlusPattern, ratedVoltage, ratedCurrent, GetRandomNumber(6), GetRandomNumber(5));
                case ESeries.Genesys:
                    break;
                case ESeries.GenesysPlusAC:
                    break;
                case ESeries.NONE:
                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Builds the bounds as powers of the default current constant, whose value is 10. For 6
        /// digits the minimum is 100000 and the maximum 999999. Random.Next excludes its upper
        /// bound, so results run from 100000 to 999998, always with exactly the requested digit
        /// count.
        /// </summary>
        private string GetRandomNumber(int numberOfDigits)
        {
            int min = (int)Math.Pow(DefaultCurrentGenesysPlus, numberOfDigits - 1);
            int max = (int)Math.Pow(DefaultCurrentGenesysPlus, numberOfDigits) - 1;
            Random random = new();
            return random.Next(min, max).ToString();
        }
        #region "Validations"
        #region "Range Validation"
        #region "Voltage"
        /// <summary>
        /// Inclusive on both ends, and any comparison with NaN is false, so a series without limits
        /// always fails.
        /// </summary>
        private bool IsRatedVoltageRangeValid(double value, ESeries series)
        {
            double maxValue = GetMaxRatedVoltage(series);
            double minValue = GetMinRatedVoltage(series);
            return ((value <= maxValue) && (value >= minValue));
        }
        /// <summary>
        /// Returns NaN for every series except GenesysPlusDC, and the three lookups below follow
        /// the same pattern.
        /// </summary>
        private double GetMaxRatedVoltage(ESeries series)
        {
            switch (series)
            {
                case ESeries.ZPlus:
                    break;
                case ESeries.GenesysPlusDC:
                    return MaxVoltageGenesysPlus;
                case ESeries.Genesys:
                    break;
                case ESeries.GenesysPlusAC:
                    break;
                case ESeries.NONE:
                    break;
            }
            return double.NaN;
        }

        private double GetMinRatedVoltage(ESeries series)
        {
            switch (series)
            {
                case ESeries.ZPlus:
                    break;
                case ESeries.GenesysPlusDC:
                    return MinVoltageGenesysPlus;
                case ESeries.Genesys:
                    break;
                case ESeries.GenesysPlusAC:
                    break;
                case ESeries.NONE:
                    break;
            }
            return double.NaN;
        }
        #endregion
        #region "Current"
        /// <summary>
        /// Same inclusive check as for voltage, against 0.1 to 99999 for GenesysPlusDC.
        /// </summary>
        private bool IsRatedCurrentRangeValid(double value, ESeries series)
        {
            double maxValue = GetMaxRatedCurrent(series);
            double minValue = GetMinRatedCurrent(series);
            return ((value <= maxValue) && (value >= minValue));
        }
        private double GetMaxRatedCurrent(ESeries series)
        {
            switch (series)
            {
                case ESeries.ZPlus:
                    break;
                case ESeries.GenesysPlusDC:
                    return MaxCurrentGenesysPlus;
                case ESeries.Genesys:
                    break;
                case ESeries.GenesysPlusAC:
                    break;
                case ESeries.NONE:
                    break;
            }
            return double.NaN;
        }

        private double GetMinRatedCurrent(ESeries series)
        {
            switch (series)
            {
                case ESeries.ZPlus:
                    break;
                case ESeries.GenesysPlusDC:
                    return MinCurrentGenesysPlus;
                case ESeries.Genesys:
                    break;
                case ESeries.GenesysPlusAC:
                    break;
                case ESeries.NONE:
                    break;
            }
            return double.NaN;
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Hands Validation to AddValidationDelegate and enables the add button from the start.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            AddValidationDelegate(Validation);
            AddButtonIsEnabled = true;
        }

        /// <summary>
        /// Once the GUI has rendered, selects the first and only series so that validation and
        /// connect have a series to resolve; the argument is not used.
        /// </summary>
        protected override void FireOnGUIRenderedEvent(bool a)
        {
            if(Series.Count() > 0)
            {
                SeriesSelectedIndex = 0;
                SeriesSelectedItem = GenesysPlusName;
            }
        }
    }
}
