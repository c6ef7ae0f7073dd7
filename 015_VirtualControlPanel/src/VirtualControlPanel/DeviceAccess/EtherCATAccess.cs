/*
 * Adds EtherCAT slave operations on top of BaseAccess by casting Channel to IEtherCATClient and
 * forwarding each call, passing arguments and results through unchanged. It expects the channel
 * given to the constructor to implement IEtherCATClient, since every method relies on that cast.
 */
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
    public class EtherCATAccess : BaseAccess, IBaseEtherCATDeviceAccess
    {
        /// <summary>
        /// The base constructor stores the channel and builds IOAccess over it; Interface is not
        /// set to EtherCAT here.
        /// </summary>
        public EtherCATAccess(IClient channel) : base(channel) { }

        public uint GetEtherCATAddress()
        {
            return (Channel as IEtherCATClient).GetEtherCATAddress();
        }

        public int GetEtherCATSlaveState()
        {
            return (Channel as IEtherCATClient).GetEtherCATSlaveState();
        }

        public int Reconfig()
        {
            return (Channel as IEtherCATClient).Reconfig();
        }

        public bool SetEtherCATAddress(uint address)
        {
            return (Channel as IEtherCATClient).SetEtherCATAddress(address);
        }

        /// <summary>
        /// Unlike SetEtherCATAddress, no success flag comes back from the client.
        /// </summary>
        public void SetEtherCATSlaveState(ushort state)
        {
            (Channel as IEtherCATClient).SetEtherCATSlaveState(state);
        }

        public int GetAvailableEtherCATSlaveAddresses()
        {
            return (Channel as IEtherCATClient).GetAvailableEtherCATSlaveAddresses();
        }

        /// <summary>
        /// The address picks which slave is queried; the name string is returned just as the client
        /// reports it.
        /// </summary>
        public string GetEtherCATSlaveDeviceName(uint EtherCATAddress)
        {
            return (Channel as IEtherCATClient).GetEtherCATSlaveDeviceName(EtherCATAddress);
        }

        public string GetEtherCATSlaveManufacturerId(uint EtherCATAddress)
        {
            return (Channel as IEtherCATClient).GetEtherCATSlaveManufacturerId(EtherCATAddress);
        }

        public string GetEtherCATSlaveConfigAddress(uint EtherCATAddress)
        {
            return (Channel as IEtherCATClient).GetEtherCATSlaveConfigAddress(EtherCATAddress);
        }
    }
}
