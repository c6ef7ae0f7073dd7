// Placeholder for a hidden-string table whose texts are not in the repo: every accessor returns
// its own name. (StringTables.MessageCatalog is a different, encoded table that nothing calls.)
namespace Resources
{
    /// <summary>
    /// The class is static and has no fields, so its accessors share no state. Each accessor is an
    /// expression-bodied method whose result the C# compiler fixes from the nameof operand, so
    /// returning a text needs no lookup at run time.
    /// </summary>
    internal static class MessageCatalog
    {
        /// <summary>
        /// The returned text matches the method's identifier exactly, including case, so renaming a
        /// method also changes the text its callers receive.
        /// </summary>
        public static string AddClientFailed() => nameof(AddClientFailed);
        public static string ClientClosed() => nameof(ClientClosed);
        /// <summary>
        /// The ClientCreated...Failed accessors differ only in the link name inside the identifier,
        /// so each link type gets its own text. Adding a link type here means adding one more
        /// accessor of the same shape.
        /// </summary>
        public static string ClientCreatedEtherCatFailed() => nameof(ClientCreatedEtherCatFailed);
        public static string ClientCreatedModbusFailed() => nameof(ClientCreatedModbusFailed);
        public static string ClientCreatedRS232Failed() => nameof(ClientCreatedRS232Failed);
        public static string ClientCreatedSimulatorFailed() => nameof(ClientCreatedSimulatorFailed);
        public static string ClientCreatedTCPFailed() => nameof(ClientCreatedTCPFailed);
        public static string ClientCreatedUsbFailed() => nameof(ClientCreatedUsbFailed);
        /// <summary>
        /// ClientDellFailMsg() returns "ClientDellFailMsg" as spelled, so a spelling change in the
        /// identifier is also a change in the returned text.
        /// </summary>
        public static string ClientDellFailMsg() => nameof(ClientDellFailMsg);
        public static string ClientNotOpen() => nameof(ClientNotOpen);
        public static string ClientOpen() => nameof(ClientOpen);
        /// <summary>
        /// For the names ending in Function, CloseConnectionFunction() returns
        /// "CloseConnectionFunction". Because the result is the identifier itself, these texts
        /// never contain spaces or punctuation.
        /// </summary>
        public static string CloseConnectionFunction() => nameof(CloseConnectionFunction);
        public static string CommCallFailed() => nameof(CommCallFailed);
        public static string ConnectionState() => nameof(ConnectionState);
        /// <summary>
        /// Each ...ClientName accessor returns a different identifier; for example,
        /// EtherCatClientName() gives "EtherCatClientName". The names therefore stay unique without
        /// a separate table.
        /// </summary>
        public static string EtherCatClientName() => nameof(EtherCatClientName);
        public static string EtherCatOpenFailedFor() => nameof(EtherCatOpenFailedFor);
        /// <summary>
        /// The Ether... accessors come in ErrorMsg and SuccessMsg pairs whose two members return
        /// different texts. A caller that picks the wrong member of a pair gets the other
        /// identifier back, not an error.
        /// </summary>
        public static string EtherGetAvailableSlaveErrorMsg() => nameof(EtherGetAvailableSlaveErrorMsg);
        public static string EtherGetAvailableSlaveSuccessMsg() => nameof(EtherGetAvailableSlaveSuccessMsg);
        public static string EtherGetConfigAddressErrorMsg() => nameof(EtherGetConfigAddressErrorMsg);
        public static string EtherGetConfigAddressSuccessMsg() => nameof(EtherGetConfigAddressSuccessMsg);
        public static string EtherGetDeviceNameErrorMsg() => nameof(EtherGetDeviceNameErrorMsg);
        public static string EtherGetDeviceNameSuccessMsg() => nameof(EtherGetDeviceNameSuccessMsg);
        public static string EtherGetErrorMsg() => nameof(EtherGetErrorMsg);
        public static string EtherGetManufactureIdErrorMsg() => nameof(EtherGetManufactureIdErrorMsg);
        public static string EtherGetManufactureIdSuccessMsg() => nameof(EtherGetManufactureIdSuccessMsg);
        public static string EtherGetSlaveErrorMsg() => nameof(EtherGetSlaveErrorMsg);
        public static string EtherGetSlaveSuccessMsg() => nameof(EtherGetSlaveSuccessMsg);
        public static string EtherGetSuccessMsg() => nameof(EtherGetSuccessMsg);
        public static string EtherReconfigErrorMsg() => nameof(EtherReconfigErrorMsg);
        public static string EtherReconfigSuccessMsg() => nameof(EtherReconfigSuccessMsg);
        public static string EtherSetErrorMsg() => nameof(EtherSetErrorMsg);
        public static string EtherSetSlaveErrorMsg() => nameof(EtherSetSlaveErrorMsg);
        public static string EtherSetSlaveSuccessMsg() => nameof(EtherSetSlaveSuccessMsg);
        public static string EtherSetSuccessMsg() => nameof(EtherSetSuccessMsg);
        public static string FlushDataFunction() => nameof(FlushDataFunction);
        /// <summary>
        /// FunctionConnector() and FunctionEnd() return "FunctionConnector" and "FunctionEnd", so
        /// any text built with them contains those identifiers verbatim.
        /// </summary>
        public static string FunctionConnector() => nameof(FunctionConnector);
        public static string FunctionEnd() => nameof(FunctionEnd);
        public static string GPIBSetFailMsg() => nameof(GPIBSetFailMsg);
        public static string GetBaudErrorMsg() => nameof(GetBaudErrorMsg);
        public static string GetBaudSuccessMsg() => nameof(GetBaudSuccessMsg);
        public static string GetByteToReadFunction() => nameof(GetByteToReadFunction);
        public static string GetConnectionFunction() => nameof(GetConnectionFunction);
        public static string GpibOpenFailedFor() => nameof(GpibOpenFailedFor);
        public static string IeeeClientName() => nameof(IeeeClientName);
        public static string IsOpenFunction() => nameof(IsOpenFunction);
        public static string KeepAliveFunction() => nameof(KeepAliveFunction);
        public static string ModbusClientName() => nameof(ModbusClientName);
        public static string ModbusOpenFailedFor() => nameof(ModbusOpenFailedFor);
        public static string ReadDataFunction() => nameof(ReadDataFunction);
        public static string RsClientName() => nameof(RsClientName);
        /// <summary>
        /// RsOpenFailedBaud and RsOpenFailedPort return separate texts, so the baud case and the
        /// port case can be told apart by their text alone.
        /// </summary>
        public static string RsOpenFailedBaud() => nameof(RsOpenFailedBaud);
        public static string RsOpenFailedPort() => nameof(RsOpenFailedPort);
        public static string SetBaudErrorMsg() => nameof(SetBaudErrorMsg);
        public static string SetBaudRateFunction() => nameof(SetBaudRateFunction);
        public static string SetBaudSuccessMsg() => nameof(SetBaudSuccessMsg);
        public static string SetEtherCatAddressFunction() => nameof(SetEtherCatAddressFunction);
        public static string SimulatorClientName() => nameof(SimulatorClientName);
        public static string TcpClientName() => nameof(TcpClientName);
        public static string TcpOpenFailedFor() => nameof(TcpOpenFailedFor);
        public static string UsbClientName() => nameof(UsbClientName);
        public static string UsbOpenFailedFor() => nameof(UsbOpenFailedFor);
        /// <summary>
        /// The accessors are in alphabetical order, which makes a missing name easy to spot. A
        /// duplicate name would not compile, because every accessor takes no parameters.
        /// </summary>
        public static string WriteDataFunction() => nameof(WriteDataFunction);
    }
}
