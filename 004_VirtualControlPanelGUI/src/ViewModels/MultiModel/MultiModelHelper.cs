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
        /// Returns null for any series and language pair not listed here, including every RTOS
        /// unit, so callers must handle a null unit.
        /// </summary>
        public static BaseDCUnitViewModel CreateUnit(IDevicePropModel devicePropertiesExtended)
        {
            ELanguage language = devicePropertiesExtended.DeviceProperties.Language;
            ESeries series = devicePropertiesExtended.DeviceProperties.SeriesType;

            switch (series)
                {
                case ESeries.Genesys:
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new GenesysSCPIUnitViewModel(devicePropertiesExtended);

                        case ELanguage.GPIB:
                            return new GenesysGENUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                case ESeries.GenesysPlus:
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new GenesysPlusSCPIUnitViewModel(devicePropertiesExtended);

                        case ELanguage.GPIB:
                            return new GenesysPlusGENUnitViewModel(devicePropertiesExtended);

                        // Modbus RTU and Modbus TCP/IP share one register-based view model; the
                        // transport does not change it.
                        case ELanguage.ModbusRTU:
                            return new GenesysPlusRegistersUnitViewModel(devicePropertiesExtended);
                        case ELanguage.ModbusTCP_IP:
                            return new GenesysPlusRegistersUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                case ESeries.ZPlus:
                    switch (language)
                    {
                        case ELanguage.SCPI:
                            return new ZPlusSCPIUnitViewModel(devicePropertiesExtended);

                        case ELanguage.GPIB:
                            return new ZPlusGENUnitViewModel(devicePropertiesExtended);

                        default:
                            return null;
                    }

                // RTOS is listed explicitly but yields no view model, the same result as an
                // unknown series.
                case ESeries.RTOS:
                    return null;

                default:
                    return null;
            }
        }
    }
}
