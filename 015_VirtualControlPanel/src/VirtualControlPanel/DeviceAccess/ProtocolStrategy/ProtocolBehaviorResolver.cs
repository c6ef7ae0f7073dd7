/*
 * Maps a protocol language and product series to the object that builds device commands. SCPI and
 * GEN each accept four series, and each series gets its own command set, wrapped in
 * DcProgrammingProtocol or DcProgrammingStrategy. Registers and SDOPDO accept only two series. An
 * unlisted series throws, while an unlisted language returns null.
 */
namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    using DeviceProgramming;
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// Selects the programming behavior for a product series and a protocol language.
    /// </summary>
    public static class ProtocolBehaviorResolver
    {
        /// <summary>
        /// A new behavior and a new command object are created on every call. Nothing is cached.
        /// </summary>
        public static IProgramming GetProtocolBehavior(ESeries series, ELanguage language, InsertMessageCallback insertMessage, InsertMultiMessageCallback insertMultiMessage)
        {
            switch(language)
            {
                case ELanguage.SCPI:
                    switch(series)
                    {
                        case ESeries.GenesysPlusDC:
                            return new DcProgrammingProtocol(new StandardListings(), insertMessage, insertMultiMessage);
                        case ESeries.Genesys:
                            return new DcProgrammingProtocol(new DefaultCommandSet(), insertMessage, insertMultiMessage);
                        case ESeries.ZPlus:
                            return new DcProgrammingProtocol(new ExtendedListings(), insertMessage, insertMultiMessage);
                        case ESeries.NONE:
                            return new DcProgrammingProtocol(new CompactListings(), insertMessage, insertMultiMessage);
                        default:
                            // Under SCPI an unlisted series throws a plain System.Exception, not
                            // ProtocolException, so a catch for ProtocolException alone does not
                            // cover it.
                            throw new System.Exception();
                    }
                case ELanguage.GEN:
                    switch(series)
                    {
                        case ESeries.GenesysPlusDC:
                            return new DcProgrammingStrategy(new SecondaryCommandSet(), insertMessage, insertMultiMessage);
                        case ESeries.Genesys:
                            return new DcProgrammingStrategy(new PrimaryCommandSet(), insertMessage, insertMultiMessage);
                        case ESeries.ZPlus:
                            return new DcProgrammingStrategy(new ProductListing(), insertMessage, insertMultiMessage);
                        case ESeries.NONE:
                            return new DcProgrammingStrategy(new ProductSummary(), insertMessage, insertMultiMessage);
                        default:
                            // The GEN, Registers and SDOPDO branches all throw ProtocolException
                            // for an unlisted series.
                            throw new ProtocolException();
                    }
                // Modbus and EtherCAT accept only GenesysPlusDC and NONE (the start-up). Both series get the
                // same command object.
                case ELanguage.Registers:
                    switch(series)
                    {
                        case ESeries.GenesysPlusDC:
                            return new ModbusDeviceProgrammer(new ModbusCommands(), insertMessage, insertMultiMessage);
                        case ESeries.NONE:
                            return new ModbusDeviceProgrammer(new ModbusCommands(), insertMessage, insertMultiMessage);
                        default:
                            throw new ProtocolException();
                    }
                case ELanguage.SDOPDO:
                    switch(series)
                    {
                        case ESeries.GenesysPlusDC:
                            return new EtherCatDeviceProgramming(new EtherCatDeviceController(), insertMessage, insertMultiMessage);
                        case ESeries.NONE:
                            return new EtherCatDeviceProgramming(new EtherCatDeviceController(), insertMessage, insertMultiMessage);
                        default:
                            throw new ProtocolException();
                    }
                default:
                    // An unlisted language gives null rather than an exception, so callers must
                    // check the result.
                    return null;
            }
        }
    }
}
