/*
 * Declares EtherCAT operations: setting and reading the slave address, setting and reading the
 * slave state, and reconfiguring. It also gets the available slave addresses as an int and, for a
 * given address, returns the slave's device name, manufacturer id and config address as strings.
 */
namespace VirtualControlPanel.Communications.Interfaces
{
    /// <summary>
    /// Defines the contract for EtherCAT-capable clients.
    /// </summary>
    public interface IEtherCATClient
    {
        bool SetEtherCATAddress(uint address);
        uint GetEtherCATAddress();
        void SetEtherCATSlaveState(ushort state);
        int GetEtherCATSlaveState();
        int Reconfig();
        int GetAvailableEtherCATSlaveAddresses();
    	string GetEtherCATSlaveDeviceName(uint EtherCATAddress);
        string GetEtherCATSlaveManufacturerId(uint EtherCATAddress);
        string GetEtherCATSlaveConfigAddress(uint EtherCATAddress);
    }
}
