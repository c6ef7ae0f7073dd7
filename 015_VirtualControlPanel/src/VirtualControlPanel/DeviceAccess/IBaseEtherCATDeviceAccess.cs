/*
 * EtherCAT operations: set or read the address, set or read the slave state, Reconfig, and query a
 * slave's name, manufacturer ID or configuration address.
 */
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

namespace VirtualControlPanel.DeviceAccess
{
    public interface IBaseEtherCATDeviceAccess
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
