/*
 * Holds one communication channel to a device, the IOAccess wrapper built over that channel, and
 * the kind of interface in use. Each Open...Connection method sets Interface, swaps Channel for a
 * new client of that transport, rebuilds IOAccess over it and returns the client's GetConnection
 * result. Disconnecting and the open check go to whichever channel was set last.
 */
using System;
using VirtualControlPanel.Communications;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.DeviceAccess
{
    public class BaseAccess : IBaseDeviceAccess
    {
        private Products.Enums.EInterface _interface;

        protected IClient Channel;
        /// <summary>
        /// Created once per instance, so Key stays the same across reconnects and differs between
        /// instances.
        /// </summary>
        private readonly Guid _key = Guid.NewGuid();

        /// <summary>
        /// Wraps the given channel in IOAccess right away; Interface keeps its default value here.
        /// </summary>
        public BaseAccess(IClient channel)
        {
            Channel = channel;
            IOAccess = new IOAccess(Channel);
        }

        /// <summary>
        /// Channel and IOAccess stay unset until one of the Open methods runs.
        /// </summary>
        public BaseAccess()
        {
        }

        public Products.Enums.EInterface Interface
        {
            get => _interface;
            protected set => _interface = value;
        }

        public IIOAccess IOAccess { get; protected set; }
        public Guid Key => _key;

        public bool OpenLANConnection(string IP)
        {
            Interface = Products.Enums.EInterface.LAN;
            Channel = new TCPClient(IP);

            // IOAccess must be rebuilt after Channel is replaced, or reads and writes would still
            // go to the previous client.
            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        public bool OpenModbusConnection(string IP)
        {
            Interface = Products.Enums.EInterface.Modbus;
            Channel = new ModbusClient(IP);

            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }
        public bool OpenEtherCATConnection(string InterfaceName)
        {
            Interface = Products.Enums.EInterface.EtherCAT;
            Channel = new EtherCATClient(InterfaceName);

            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        /// <summary>
        /// Takes the baud rate first, while RSClient receives the COM port first.
        /// </summary>
        public bool OpenRSConnection(string BaudRate, string COMPort)
        {
            Interface = Products.Enums.EInterface.RS;
            Channel = new RSClient(COMPort, BaudRate);

            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        public bool OpenUSBConnection(string COMPort)
        {
            Interface = Products.Enums.EInterface.USB;
            Channel = new USBClient(COMPort);

            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        public bool OpenIEEEConnection(string COMPort)
        {
            Interface = Products.Enums.EInterface.GPIB;
            Channel = new IEEEClient(COMPort);

            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        public bool OpenSimulatorConnection(string iDN)
        {
            Interface = Products.Enums.EInterface.Simulator;
            Channel = new SimulatorClient(iDN);
            IOAccess = new IOAccess(Channel);
            return Channel.GetConnection();
        }

        /// <summary>
        /// Closes the channel most recently set by a constructor or an Open method.
        /// </summary>
        public bool Discconect() => Channel.CloseConnection();
        public bool IsOpen() => Channel.IsOpen();
    }
}
