/*
 * Chooses the concrete power-supply view model from the device's series and then its command
 * language, and passes the same properties object to the chosen constructor so the unit starts
 * from the settings it was picked by.
 */
namespace VirtualControlPanel.GUI.ViewModels.MultiModel
{
    using System.Windows;

    using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
    using VirtualControlPanel.GUI.ViewModels.MultiModel.Genesys;
    using VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus;
    using VirtualControlPanel.GUI.ViewModels.MultiModel.ZPlus;
    using VirtualControlPanel.Products.Enums;

    internal static class MultiModelHelper
    {
        /// <summary>
        /// Returns null for any series and language pair not listed here, including every NONE
        /// unit, so callers must handle a null unit.
        /// </summary>
        public static BaseDCUnitViewModel CreateUnit(IDevicePropModel devicePropertiesExtended)
        {
            // Both values are read before the switch, so a null devicePropertiesExtended or a null
            // DeviceProperties throws here instead of yielding null.
            ELanguage language = devicePropertiesExtended.DeviceProperties.Language;
            ESeries series = devicePropertiesExtended.DeviceProperties.SeriesType;

            switch (series)
                {
                case ESeries.Genesys:
                    // Every branch of each inner switch returns, so control never reaches the next
                    // series case; C# would reject a fall-through anyway.
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new GenesysSCPIUnitViewModel(devicePropertiesExtended);

                        case ELanguage.GEN:
                            return new GenesysGENUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                case ESeries.GenesysPlusDC:
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new GenesysPlusSCPIUnitViewModel(devicePropertiesExtended);

                        case ELanguage.GEN:
                            return new GenesysPlusGENUnitViewModel(devicePropertiesExtended);

                        // Registers is mapped for GenesysPlusDC only; for example, a Genesys unit
                        // set to Registers reaches the inner default and gets null.
                        case ELanguage.Registers:
                            return new GenesysPlusRegistersUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                case ESeries.ZPlus:
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new ZPlusSCPIUnitViewModel(devicePropertiesExtended);

                        // ZPlus has no Registers case, so only SCPI and GEN produce a unit for
                        // this series.
                        case ELanguage.GEN:
                            return new ZPlusGENUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                // NONE is listed explicitly but yields no view model, the same result as an
                // unknown series.
                case ESeries.NONE:
                    return null;

                default:
                    return null;
            }
        }
    }
}
