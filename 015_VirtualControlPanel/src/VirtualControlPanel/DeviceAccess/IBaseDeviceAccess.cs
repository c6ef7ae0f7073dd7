/*
 * Device connection contract: one Open method per connection kind, each taking string settings and
 * returning a bool, plus IsOpen, Discconect, an IIOAccess and a Guid Key.
 */
using System;

namespace VirtualControlPanel.DeviceAccess
{
    public interface IBaseDeviceAccess
    {
        IIOAccess IOAccess { get; }
        Guid Key { get; }


        bool Discconect();

        bool IsOpen();
        bool OpenLANConnection(string IP);
        bool OpenModbusConnection(string IP);

        bool OpenEtherCATConnection(string InterfaceName);

        bool OpenRSConnection(string BaudRate, string COMPort);
        bool OpenUSBConnection(string COMPort);
        bool OpenIEEEConnection(string COMPort);

        bool OpenSimulatorConnection(string iDN);
    }
}
