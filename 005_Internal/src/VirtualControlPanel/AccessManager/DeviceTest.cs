using System;
using System.Threading;

using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.Events;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.DeviceProperties;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Helpers;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.AccessManager
{
    /// <summary>
    /// Class to verify the IDN response.
    /// </summary>
    public class DeviceTest
    {
        /// <summary>
        /// Latest error message.
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Latest requested device address.
        /// </summary>
        private uint requestedAddress;

        /// <summary>
        /// The device access.
        /// </summary>
        private IDeviceAccess deviceAccess;

        /// <summary>
        /// The device properties.
        /// </summary>
        private IDeviceProp deviceProp;

        /// <summary>
        /// The thread parameters.
        /// </summary>
        private Tuple<IDeviceProp, string, int> result;

        /// <summary>
        /// Manual reset event;
        /// </summary>
        private ManualResetEvent resultReceived;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTest"/> class.
        /// </summary>
        /// <param name="deviceAccess">Device access.</param>
        /// <param name="deviceProp">Device properties.</param>
        public DeviceTest(IDeviceAccess deviceAccess, IDeviceProp deviceProp)
        {
            this.deviceAccess = deviceAccess;
            this.deviceProp = deviceProp;

            this.resultReceived = new ManualResetEvent(false);
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set { this.errorMessage = value; }
        }

        /// <summary>
        /// Tests is a device is available
        /// </summary>
        /// <returns>The test result with the IDN and device properties if the device answered</returns>
        public TestResult TestDeviceAvailable()
        {
            this.result = null;
            // Saved for the callback, which reports this address unless an EtherCAT address
            // replaces it.
            this.requestedAddress = this.deviceAccess != null ? this.deviceAccess.Address : 0;

            if (this.deviceAccess != null)
            {
                // Reset before the query is sent, so an answer or fatal error that comes at once
                // is not cleared.
                this.resultReceived.Reset();

                // The handler is added on every call and never removed, so repeated tests on one
                // access stack up handlers.
                this.deviceAccess.FatalError += this.OnFatalError;

                // The answer arrives in OnIdnReceived; the caller blocks below until it or a fatal
                // error sets the event.
                this.deviceAccess.Programming.QueryIDN(new MessageOptions(this.OnIdnReceived, true));               
            }
            else
            {
                // With no device access the address is -1, so Succeeded is false.
                return new TestResult(null, null, -1, this.ErrorMessage);
            }

            this.resultReceived.WaitOne();

            if (this.result != null)
            {
                // Item1 is the properties, Item2 the IDN answer and Item3 the address.
                return new TestResult(this.result.Item1, this.result.Item2, this.result.Item3);
            }
            else
            {
                // No valid answer gives an address of -1, which TestResult treats as failure.
                return new TestResult(null, null, -1);
            }
        }

        /// <summary>
        /// Resolves device properties.
        /// </summary>
        /// <param name="address">Device address.</param>
        /// <param name="manufacturerModelSerialVersion">Manufacturer Model Serial NUmber and version.</param>
        /// <param name="deviceIp">Device IP if available.</param>
        /// <param name="inter">Device interface.</param>
        /// <param name="language">Device language.</param>
        /// <param name="baudRate">Device baud rate if serial.</param>
        private static IDeviceProp CreateDeviceProperties(int address, string manufacturerModelSerialVersion, string deviceIp, EInterface inter, ELanguage language, int baudRate = 0)
        {
            IDeviceProp deviceProp = null;

            // The series is read from the IDN text; if it cannot be found, no properties are built
            // and null is returned.
            var series = ProductResolver.ResolveSeriesProduct(manufacturerModelSerialVersion);

            if (series != null)
            {
                var eseries = series.GetSeries();

                if (inter == EInterface.LAN)
                {
                    deviceProp = new LANDevice(eseries, deviceIp);
                }
                else if (inter == EInterface.RS)
                {
                    // The baud rate goes int to string to enum; a value with no matching enum
                    // makes .Value throw.
                    var ebaudRate = BaudRateHelper.ConvertStrToEBaudRate(baudRate.ToString()).Value;

                    deviceProp = new RSDevice(eseries, deviceIp, ebaudRate, language);
                }
                else if (inter == EInterface.USB)
                {
                    deviceProp = new USBDevice(eseries, deviceIp, Language: language);
                }
                else if (inter == EInterface.GPIB)
                {
                    deviceProp = new IEEEDevice(eseries, deviceIp);
                }
                else if (inter == EInterface.Modbus)
                {
                    deviceProp = new ModbusDevice(eseries, deviceIp);
                }
                else if (inter == EInterface.EtherCAT)
                {
                    // EtherCAT is the only branch that takes the numeric address, as a string.
                    deviceProp = new EtherCATDevice(eseries, address.ToString(), deviceIp);
                }
                else if (inter == EInterface.Simulator)
                {
                    deviceProp = new SimulatorDevice(eseries, deviceIp);
                }
            }

            return deviceProp;
        }

        /// <summary>
        /// IDN self callback
        /// </summary>
        /// <param name="message">IDN</param>
        private void OnIdnReceived(IReceivedMessage message)
        {
            // Interface and language are read from the device access at callback time.
            var inter = this.deviceAccess.Interface;
            var lang = this.deviceAccess.Programming.GetLanguage();

            int baudRate = 0;
            string deviceIp = string.Empty;
            // Begins with the address saved by TestDeviceAvailable.
            uint address = this.requestedAddress;
            
            if (message != null)
            {
                var IDNRetQuery = message as ReceivedQueryMessage;

                if(IDNRetQuery != null)
                {
                    var IDN = IDNRetQuery.GetAnswer();

                    // Blank or whitespace answers leave result null, so the test reports failure.
                    if (!string.IsNullOrEmpty(IDN) && !string.IsNullOrWhiteSpace(IDN))
                    {
                        //Retrieve IP
                        var lan = this.deviceProp as LANDevice;

                        if (lan != null)
                        {
                            // deviceIp holds whatever locates the device: IP, COM port, VISA
                            // resource, simulator IDN or EtherCAT interface.
                            deviceIp = lan.IP;
                        }
                        else
                        {
                            //Retrieve serial port
                            var rSDevice = this.deviceProp as RSDevice;

                            if (rSDevice != null)
                            {
                                deviceIp = rSDevice.COMPort;

                                // Turns the baud-rate enum value back into an int for
                                // CreateDeviceProperties.
                                int.TryParse(((int)rSDevice.BaudRate).ToString(), out baudRate);
                            }
                            else
                            {
                                var uSBDevice = this.deviceProp as USBDevice;

                                if (uSBDevice != null)
                                {
                                    deviceIp = uSBDevice.COMPort;
                                }
                                else
                                {
                                    var simulator = this.deviceProp as SimulatorDevice;

                                    if (simulator != null) 
                                    {
                                        deviceIp = simulator.IDN;
                                    }
                                    else
                                    {
                                        //Retrieve IEEE
                                        var iEEEDevice = this.deviceProp as IEEEDevice;

                                        if (iEEEDevice != null)
                                        {
                                            deviceIp = iEEEDevice.Resource;
                                        }
                                        else
                                        {
                                            var modbusDevice = this.deviceProp as ModbusDevice;

                                            if (modbusDevice != null)
                                            {
                                                deviceIp = modbusDevice.IP;
                                            }
                                            else
                                            {
                                                //Retrieve EtherCAT
                                                var eCAT = this.deviceProp as EtherCATDevice;

                                                if (eCAT != null)
                                                {
                                                    uint deviceAddress = 0;

                                                    // An EtherCAT address that does not parse leaves the
                                                    // requested address in place.
                                                    if (uint.TryParse(eCAT.EtherCATAddress, out deviceAddress))
                                                    {
                                                        address = deviceAddress;
                                                    }

                                                    deviceIp = eCAT.EtherCATInterface;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //Retrieve device properties from interface.
                        var deviceProp = DeviceTest.CreateDeviceProperties((int)address, IDN, deviceIp, inter, lang, baudRate);

                        //Stores the result for the waiting thread
                        this.result = new Tuple<IDeviceProp, string, int>(deviceProp, IDN, (int)address);
                    }
                }
            }

            //Sets var even if no response is received.
            this.resultReceived.Set();
        }

        /// <summary>
        /// Fatal error event handler
        /// </summary>
        /// <param name="source">event source</param>
        /// <param name="e">event arguments</param>
        private void OnFatalError(object source, FatalErrorEvent e)
        {
            // The message makes TestResult report failure when the constructor receives it.
            this.ErrorMessage = e.Message;

            this.resultReceived.Set();
        }
    }

    public class TestResult
    {
        /// <summary>
        /// Latest operation status information.
        /// Initialized to false
        /// </summary>
        private bool succeeded;

        /// <summary>
        /// Found device properties
        /// </summary>
        private IDeviceProp deviceProperties;

        /// <summary>
        /// Found device IDN.
        /// </summary>
        private string idn;

        /// <summary>
        /// Device address.
        /// </summary>
        private int address;

        /// <summary>
        /// Test error
        /// </summary>
        private string errorMessage;

        public TestResult(IDeviceProp deviceProp, string IDN, int Address, string ErrorMessage = null) 
        {
            this.Address = Address;
            this.DeviceProperties = deviceProp;
            this.IDN = IDN;
            this.ErrorMessage = ErrorMessage;
            // Success needs a non-empty IDN, no error message, resolved properties and an address
            // of zero or more; an error message alone is enough to fail.
            this.Succeeded = !string.IsNullOrEmpty(IDN) && string.IsNullOrEmpty(ErrorMessage) && this.DeviceProperties != null && Address >= 0;
        }

        /// <summary>
        /// Gets if the operation succeeded
        /// </summary>
        public bool Succeeded
        {
            get { return this.succeeded; }
            private set { this.succeeded = value; }
        }

        /// <summary>
        /// Device properties.
        /// </summary>
        public IDeviceProp DeviceProperties
        {
            get { return this.deviceProperties; }
            private set { this.deviceProperties = value; }
        }

        /// <summary>
        /// Gets the operation response.
        /// </summary>
        public string IDN
        {
            get { return this.idn; }
            private set { this.idn = value; }
        }

        /// <summary>
        /// Gets the device address.
        /// </summary>
        public int Address
        {
            get { return this.address; }
            private set { this.address = value; }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set { this.errorMessage = value; }
        }
    }
}
