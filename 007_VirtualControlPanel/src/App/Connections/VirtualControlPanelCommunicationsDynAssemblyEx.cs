/*
 * Connection clients that all expose the same operations: connect, check whether open, read,
 * write, flush, count pending bytes, keep alive and close. The EtherCAT and Modbus clients take an
 * ASCII text command of the form address, separator, count, then optional values, and turn it into
 * register reads or writes. They return read results as separator-joined decimal text. The VISA,
 * TCP and serial clients pass byte arrays straight to their transport objects, and the simulator
 * client exchanges text with a simulator model. For the VISA, Modbus, TCP and SerialClient
 * classes, GetConnection creates the transport object, so it has to run before the other calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.Communications.GenericStatic;
using VirtualControlPanel.Communications.IEEE;
using VirtualControlPanel.Communications.Interfaces;
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.Communications.Modbus.Exceptions;
using VirtualControlPanel.Communications.Serial;
using VirtualControlPanel.Communications.Simulator;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Communications.TCP;

namespace App.Connections
{
    #region EtherCAT
    /// <summary>
    /// Drives an EtherCAT slave through EtherCATWrapper on the network adapter chosen at
    /// construction. Every register access is a 2-byte PDO transfer at the slave address stored by
    /// SetEtherCATAddress.
    /// </summary>
    internal class EtherCATClient : ClientSession, IClient, IEtherCATClient
    {
        /// <summary>
        /// The string joins outgoing read results, and the char array below splits incoming
        /// commands.
        /// </summary>
        private readonly string msSeparatorToStr = EtherCATHelper.SeparatorToStr;
        private readonly char[] msSeparatorToChar = EtherCATHelper.SeparatorToChar;
        private EtherCATWrapper wrapper;

        /// <summary>
        /// Both values are passed to wrapper.Connect as its connection and response timeouts.
        /// </summary>
        private const int CONNECTIONTIMEOUT = 2000, RESPONSETIMEOUT = 2000;
        /// <summary>
        /// Slave address used by ReadData, WriteData and the slave-state calls. It stays zero until
        /// SetEtherCATAddress runs.
        /// </summary>
        private uint nEtherCATAddress;
        /// <summary>
        /// Device ID made of ETHERCATGuidPrefix.prefix followed by the adapter's interface Id. It
        /// is resolved once in the constructor and used in every wrapper call.
        /// </summary>
        private readonly string strDeviceName;

        // Constructor to initialise private fields.
        public EtherCATClient(string strAdapterKey)
        {
            // The dictionary is keyed by interface Name with the default case-sensitive comparer,
            // so strAdapterKey must match NetworkInterface.Name exactly.
            Dictionary<string, string> dicAdaptersByName = GetInterfaces();
            if (dicAdaptersByName.ContainsKey(strAdapterKey))
            {
                this.strDeviceName = dicAdaptersByName[strAdapterKey];
            }
            else
            {
                // An adapter that is unknown, down, loopback, receive-only or without multicast is
                // never in the dictionary, so construction fails for it.
                throw new Exception("No device name found for : " + strAdapterKey);
            }
            wrapper = new EtherCATWrapper();
        }

        /// <summary>
        /// Collects a (Name, Id) pair for each adapter that passes the filter below. It returns
        /// null if enumerating the interfaces throws.
        /// </summary>
        private static IEnumerable<Tuple<string, string>> GetAdapters()
        {
            List<Tuple<string, string>> lstInternet = new List<Tuple<string, string>>();
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in networkInterfaces)
                {
                    // Keeps only adapters that can send, support multicast, are up and are not
                    // loopback.
                    if (ni.IsReceiveOnly == false &&
                        ni.SupportsMulticast == true &&
                        ni.OperationalStatus == OperationalStatus.Up &&
                        ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        lstInternet.Add(new Tuple<string, string>(ni.Name, ni.Id));
                    }
                }
            }
            catch
            {
                return null;
            }
            return lstInternet;
        }
        /// <summary>
        /// Maps each adapter Name to its prefixed device ID. Two adapters with the same Name make
        /// Dictionary.Add throw, and a null list from GetAdapters makes the loop throw. Both are
        /// caught, and the method then returns null.
        /// </summary>
        private static Dictionary<string, string> GetInterfaces()
        {
            try
            {
                IEnumerable<Tuple<string, string>> lstInternet = GetAdapters();
                Dictionary<string, string> dicOut = new Dictionary<string, string>();
                foreach (Tuple<string, string> dWork in lstInternet)
                {
                    string strDevID = ETHERCATGuidPrefix.prefix + dWork.Item2;
                    dicOut.Add(dWork.Item1, strDevID);
                }
                return dicOut;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Joins the values with the separator. With separator s, [12, 0, 7] becomes "12" s "0" s
        /// "7". An empty array gives an empty string.
        /// </summary>
        private string FormatToString(int[] array)
        {
            string t = string.Empty;
            if (array.Length > 0)
            {
                foreach (int item in array)
                {
                    t += item.ToString() + msSeparatorToStr;
                }
                // Removes the separator that was appended after the last item.
                t = t.Remove(t.Length - msSeparatorToStr.Length);
            }
            return t;
        }

        /// <summary>
        /// A non-positive result from wrapper.Connect counts as failure: the device is disconnected
        /// and false is returned. A positive result returns true.
        /// </summary>
        public bool GetConnection()
        {
            try
            {
                int Triger = wrapper.Connect(strDeviceName, CONNECTIONTIMEOUT, RESPONSETIMEOUT);
                if (Triger <= 0)
                {
                    wrapper.Disconnect(strDeviceName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Returns true whatever state the wrapper is in.
        /// </summary>
        public bool IsOpen()
        {
            return true;
        }

        /// <summary>
        /// Returns the wrapper's Disconnect result. Any exception from it becomes false.
        /// </summary>
        public bool CloseConnection()
        {
            try
            {
                return wrapper.Disconnect(strDeviceName);
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// The incoming buffer holds the ASCII command "first&lt;sep&gt;count". Registers are read
        /// one at a time from first to first+count-1, and the buffer is replaced by their values as
        /// decimal text. If there are fewer than two fields or the first is not an integer, it
        /// returns false with a null buffer. A non-integer count returns true with a null buffer,
        /// and a count of zero or less returns true with an empty byte array.
        /// </summary>
        public bool ReadData(ref byte[] buffer)
        {
            String strCMD;
            bool flag = true;
            try
            {
                strCMD = Encoding.ASCII.GetString(buffer);
            }
            catch
            {
                strCMD = string.Empty;
            }
            try
            {
                strCMD = strCMD.Trim();
                // The buffer is cleared before parsing, so any path that produces no text hands
                // back null, not the caller's command bytes.
                buffer = null;
                var commands = strCMD.Split(msSeparatorToChar);
                int firstAddress;
                if (commands.Count() > 1 && int.TryParse(commands.ElementAt(0), out firstAddress))
                {
                    int numberOfRegisters;
                    if (int.TryParse(commands.ElementAt(1), out numberOfRegisters))
                    {
                        List<int> dataFromDevice = new List<int>();

                        for (int currentRegister = 0; currentRegister < numberOfRegisters; currentRegister++)
                        {
                            int pdoSize = 2; //2 bytes
                            byte[] valueAsBytes = new byte[pdoSize];
                            // Register addresses advance by one per iteration, starting at
                            // firstAddress.
                            int value = wrapper.Read(strDeviceName, nEtherCATAddress, firstAddress + currentRegister, ref pdoSize, valueAsBytes);
                            // A zero result from the wrapper is turned into an exception. The
                            // caller then gets an exception, not false, and no partial data.
                            if (value == 0)
                            {
                                flag = false;
                                throw new Exception();
                            }
                            // The two bytes are widened to an unsigned value with the first byte
                            // as the low byte on a little-endian host. For example, 0x34 and 0x12
                            // give 4660, so results always fall between 0 and 65535.
                            int data = BitConverter.ToInt32(new byte[] { valueAsBytes[0], valueAsBytes[1], 0, 0 }, 0);
                            dataFromDevice.Add(data);
                        }
                        var text = FormatToString(dataFromDevice.ToArray());
                        if (text != null)
                        {
                            buffer = Encoding.ASCII.GetBytes(text);
                        }
                    }
                    return flag;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return false;
        }

        /// <summary>
        /// The command is "address&lt;sep&gt;nbValues&lt;sep&gt;v1&lt;sep&gt;v2…". The value fields
        /// that do not parse as integers are dropped before the two header fields are stripped. If
        /// neither size rule below matches, nothing is written and true is still returned. A
        /// command with only one field makes commands[1] throw. The results of wrapper.Write are
        /// not checked.
        /// </summary>
        public bool WriteData(byte[] command)
        {
            String strCMD;
            try
            {
                strCMD = Encoding.ASCII.GetString(command);
            }
            catch
            {
                strCMD = string.Empty;
            }
            try
            {
                strCMD = strCMD.Trim();
                var commands = strCMD.Split(msSeparatorToChar);
                int address;
                int nbValues;
                // Writing needs both header fields to be integers and a count above zero.
                // Otherwise the method returns true without writing.
                if (int.TryParse(commands[0], out address) && int.TryParse(commands[1], out nbValues) && nbValues > 0)
                {
                    //pour convertir chaque chaine de caractère en entier
                    int[] values = commands.Where(x => int.TryParse(x, out int i)).Select(x => int.Parse(x)).ToArray();

                    //supprimer les deux premières valeurs
                    values = ArrayHelper.SubArray(values, 2, values.Length - 2);
                    // When nbValues is twice the number of values, each value is treated as a
                    // 32-bit number and written as two 16-bit registers, low word first. For
                    // "10<sep>4<sep>65537<sep>2", register 10 gets 01 00, register 11 gets 01 00,
                    // register 12 gets 02 00 and register 13 gets 00 00.
                    if (values.Length * 2 == nbValues)
                    {
                        int currentAddress = address;
                        for (int index = 0; index < values.Length; index++)
                        {

                            // BitConverter byte order follows the host. On a little-endian host,
                            // array[0..1] is the low word.
                            byte[] array = BitConverter.GetBytes(values[index]);

                            int pdoSize = 2; //2 bytes
                            byte[] firstDword = new byte[] { array[0], array[1] };
                            wrapper.Write(strDeviceName, nEtherCATAddress, currentAddress, pdoSize, firstDword);
                            currentAddress += 1;

                            byte[] secondDword = new byte[] { array[2], array[3] };
                            wrapper.Write(strDeviceName, nEtherCATAddress, currentAddress, pdoSize, secondDword);
                            currentAddress += 1;

                        }
                    }
                    else if (nbValues == values.Length)
                    {
                        // When nbValues equals the number of values, each value's low two bytes go
                        // to one register. For "10<sep>2<sep>5<sep>300", register 10 gets 5 and
                        // register 11 gets 300 as bytes 2C 01. Any higher bytes are dropped.
                        for (int index = 0; index < values.Length; index++)
                        {
                            byte[] array = BitConverter.GetBytes(values[index]);

                            int pdoSize = 2; //2 bytes
                            array = new byte[] { array[0], array[1] };
                            wrapper.Write(strDeviceName, nEtherCATAddress, address + index, pdoSize, array);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// There is no buffered input to discard on this transport.
        /// </summary>
        public void FlushData()
        {

        }



        /// <summary>
        /// Always reports one byte available, so callers that poll this always go on to ReadData.
        /// </summary>
        public int GetByteToRead()
        {
            return 1;
        }




        /// <summary>
        /// Stores the given address minus 1000. Passing 1005 stores 5, which GetEtherCATAddress
        /// then returns as 5, not 1005.
        /// </summary>
        public bool SetEtherCATAddress(uint address)
        {
            nEtherCATAddress = address - 1000u;
            return true;
        }
        public uint GetEtherCATAddress()
        {
            return nEtherCATAddress;
        }

        /// <summary>
        /// Ignores the buffer and reruns Reconfig on the adapter. Any non-negative result counts as
        /// alive.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            int nb = Reconfig();
            return nb >= 0;
        }

        public void SetEtherCATSlaveState(ushort state)
        {
            wrapper.SetEtherCATSlaveState(strDeviceName, nEtherCATAddress, state);
        }
        /// <summary>
        /// The wrapper writes the state as text into a 200-character builder. A non-negative return
        /// code is parsed with int.Parse, which throws if the text is not an integer. A negative
        /// code is returned unchanged.
        /// </summary>
        public int GetEtherCATSlaveState()
        {
            StringBuilder returnString = new StringBuilder(200);
            int res = wrapper.GetEtherCATSlaveState(strDeviceName, nEtherCATAddress, returnString);
            if (res >= 0)
                return int.Parse(returnString.ToString());
            else
                return res;
        }




        /// <summary>
        /// Each call reruns Reconfig. A count of zero or below is reported as 0.
        /// </summary>
        public int GetAvailableEtherCATSlaveAddresses()
        {
            int Output = Reconfig();
            if (Output <= 0)
            { return 0; }
            else
            { return Output; }
        }

        /// <summary>
        /// This lookup and the two below use the address passed in, not nEtherCATAddress, and no
        /// 1000 offset is applied. The wrapper's return code is ignored, so the result is whatever
        /// text it wrote into the 400-character builder.
        /// </summary>
        public string GetEtherCATSlaveDeviceName(uint EtherCATAddress)
        {
            var returnString = new StringBuilder(400);
            wrapper.GetDeviceInformation(strDeviceName, EtherCATAddress, DeviceInfoParam.Name, returnString);
            return returnString.ToString();
        }
        public string GetEtherCATSlaveManufacturerId(uint EtherCATAddress)
        {
            var returnString = new StringBuilder(400);
            wrapper.GetDeviceInformation(strDeviceName, EtherCATAddress, DeviceInfoParam.ManufacturerId, returnString);
            return returnString.ToString();
        }
        public string GetEtherCATSlaveConfigAddress(uint EtherCATAddress)
        {
            var returnString = new StringBuilder(400);
            wrapper.GetDeviceInformation(strDeviceName, EtherCATAddress, DeviceInfoParam.Config_Address, returnString);
            return returnString.ToString();
        }

        /// <summary>
        /// Reconfigures the bus on this adapter. KeepAlive and GetAvailableEtherCATSlaveAddresses
        /// both build on its result.
        /// </summary>
        public int Reconfig()
        {
            return wrapper.Reconfig(strDeviceName);
        }
    }
    #endregion

    /// <summary>
    /// Sends and receives raw bytes through a VISAProtocol session opened on the resource string
    /// given at construction.
    /// </summary>
    internal class VisaClient : ClientSession, IClient
    {
        private VISAProtocol mVisa;
        private const string TRANSPORT_TYPE = "IEEE";
        /// <summary>
        /// If GetByteToRead is called again within this many milliseconds, ManageIntervalRead
        /// pauses first.
        /// </summary>
        private const int INTERVAL_READ = 10; // ms
        private readonly string strDeviceName;
        /// <summary>
        /// Time of the last GetByteToRead query. It starts at construction time.
        /// </summary>
        private DateTime dateTimeLastRead = DateTime.Now;

        // Constructor to initialise private fields.
        public VisaClient(string strAddress)
        {
            try
            {
                strDeviceName = strAddress;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each call creates a new VISAProtocol and opens it on strDeviceName. An error from Open
        /// reaches the caller.
        /// </summary>
        public bool GetConnection()
        {
            try
            {
                //Open HW connection 
                mVisa = new VISAProtocol();
                mVisa.Open(this.strDeviceName);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public bool IsOpen()
        {
            try
            {
                // Before GetConnection or after CloseConnection, mVisa is null, so null == false
                // evaluates to false and the session reports closed.
                return mVisa?.IsDisposed == false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The incoming array's contents and size are ignored. It is replaced by whatever Read
        /// returns.
        /// </summary>
        public bool ReadData(ref byte[] buffer)
        {
            try
            {
                buffer = mVisa.Read();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool WriteData(byte[] command)
        {
            try
            {
                mVisa.Write(command);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Returns false when no session exists. Because mVisa is cleared after closing, a second
        /// close also returns false, and GetConnection must run again before further I/O.
        /// </summary>
        public bool CloseConnection()
        {
            if (mVisa == null)
            {
                return false;
            }
            try
            {
                mVisa.Close();
                mVisa = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads and discards pending input. ReadData replaces the array, so btr only decides
        /// whether a read happens.
        /// </summary>
        public void FlushData()
        {
            int btr = GetByteToRead();

            if (btr > 0)
            {
                byte[] nullarray = new byte[btr];
                ReadData(ref nullarray);
            }
        }

        public int GetByteToRead()
        {
            try
            {
                // The throttle runs first, and the timestamp is refreshed after it, so a later
                // call soon after this one is throttled again.
                ManageIntervalRead();

                dateTimeLastRead = DateTime.Now;
                return mVisa.GetByteToRead();
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool KeepAlive(byte[] buffer)
        {
            try
            {
                return WriteData(buffer);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// If the previous query was less than INTERVAL_READ ago, this sleeps 100 ms, not 10. For
        /// example, two queries 3 ms apart delay the second by 100 ms.
        /// </summary>
        private void ManageIntervalRead()
        {
            if ((DateTime.Now - dateTimeLastRead).TotalMilliseconds < INTERVAL_READ)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
    }


    #region Modbus

    /// <summary>
    /// Reads and writes holding registers over Modbus TCP, using the same text command format as
    /// the EtherCAT client. Requests larger than MaxModbusThresholdValue registers are split into
    /// several requests.
    /// </summary>
    internal class ModbusClient
        : ClientSession, IClient
    {
        /// <summary>
        /// CONNECTION_TIMEOUT is used both for connecting and as the wait in GetByteToRead.
        /// </summary>
        private const int CONNECTION_TIMEOUT = 500, MODBUS_RESPONSE_TIMEOUT = 500;
        /// <summary>
        /// Largest number of registers sent in one read or write request. Larger counts are split
        /// into chunks of this size.
        /// </summary>
        private const int MaxModbusThresholdValue = 63;
        /// <summary>
        /// Fixed Modbus TCP port. The address string supplies only the host.
        /// </summary>
        private const int MODBUS_IP_PORT = 502;
        private readonly char[] msSeparatorToChar = ModbusHelper.SeparatorToChar;
        private readonly string msSeparatorToStr = ModbusHelper.SeparatorToStr;

        private ModbusClientLowLevel mModbusClient;

        private string strDeviceName;

        // Constructor to initialise private fields.
        public ModbusClient(string strAddress)
        {
            this.strDeviceName = strAddress;
        }

        private string FormatToString(int[] array)
        {
            var t = string.Empty;
            if (array.Length > 0)
            {
                foreach (var item in array)
                {
                    t += item.ToString() + msSeparatorToStr;
                }

                t = t.Remove(t.Length - msSeparatorToStr.Length);
            }

            return t;
        }

        /// <summary>
        /// Builds a new low-level client on every call, pointed at strDeviceName on port 502, then
        /// connects. Connection errors reach the caller.
        /// </summary>
        public bool GetConnection()
        {
            try
            {
                mModbusClient = new ModbusClientLowLevel(this.strDeviceName, MODBUS_IP_PORT)
                {
                    ConnectionTimeout = CONNECTION_TIMEOUT
                };
                mModbusClient.Connect();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }


        public bool IsOpen()
        {
            try
            {
                return mModbusClient.Connected;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Disconnects but keeps the client object, so IsOpen still reads its Connected flag. A
        /// later GetConnection replaces the object.
        /// </summary>
        public bool CloseConnection()
        {
            if (mModbusClient == null)
            {
                return false;
            }
            try
            {
                mModbusClient.Disconnect();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// The command is "first&lt;sep&gt;count", and the reply buffer is decimal text as in the
        /// EtherCAT client. The buffer is nulled first. A malformed command returns true with a
        /// null buffer, and so do the four Modbus error replies caught below, whereas the EtherCAT
        /// client returns false for a malformed command.
        /// </summary>
        public bool ReadData(ref byte[] buffer)
        {
            String strCMD;
            try
            {
                strCMD = Encoding.ASCII.GetString(buffer);
            }
            catch
            {
                strCMD = string.Empty;
            }
            try
            {
                strCMD = strCMD.Trim();
                buffer = null;
                var commands = strCMD.Split(msSeparatorToChar);
                int firstAddress;
                int numberOfRegisters;
                if (commands.Count() > 1 && int.TryParse(commands.ElementAt(0), out firstAddress) &&
                    int.TryParse(commands.ElementAt(1), out numberOfRegisters))
                {
                    // Counts up to 63, including zero or negative counts, go out as a single
                    // request.
                    if (numberOfRegisters <= MaxModbusThresholdValue)
                    {
                        var dataFromDevice = mModbusClient.ReadHoldingRegisters(firstAddress, numberOfRegisters);
                        // Passing each value through ushort maps signed register values to
                        // 0–65535. For example, -1 becomes 65535.
                        dataFromDevice = dataFromDevice.Select(x => (int)(ushort)x).ToArray();
                        var text = FormatToString(dataFromDevice);
                        if (text != null)
                        {
                            buffer = Encoding.ASCII.GetBytes(text);
                        }
                    }
                    else
                    {
                        List<int> dataFromDevice = new List<int>();
                        // Splits the read into chunks of 63. Reading 150 registers from 100 sends
                        // (100, 63), (163, 63) and (226, 24), then joins the results in order.
                        while (numberOfRegisters > 0)
                        {
                            int trame;
                            if (numberOfRegisters > MaxModbusThresholdValue)
                            {
                                trame = MaxModbusThresholdValue;
                            }
                            else
                            {
                                trame = numberOfRegisters;
                            }
                            var array = mModbusClient.ReadHoldingRegisters(firstAddress, trame);
                            array = array.Select(x => (int)(ushort)x).ToArray();
                            dataFromDevice.AddRange(array);
                            numberOfRegisters -= trame;
                            firstAddress += trame;
                        }
                        var text = FormatToString(dataFromDevice.ToArray());
                        if (text != null)
                        {
                            buffer = Encoding.ASCII.GetBytes(text);
                        }
                    }
                    return true;
                }
            }
            catch (FunctionCodeNotSupportedException)
            {
                return true;
            }
            catch (QuantityInvalidException)
            {
                return true;
            }
            catch (StartingAddressInvalidException)
            {
                return true;
            }
            catch (CRCCheckFailedException)
            {
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        public void FlushData()
        {
        }

        /// <summary>
        /// The command is "address&lt;sep&gt;count&lt;sep&gt;values...". Writes happen only when at
        /// least one value follows the two header fields. The Modbus error replies caught below are
        /// reported as failure.
        /// </summary>
        public bool WriteData(byte[] command)
        {
            String strCMD;
            try
            {
                strCMD = Encoding.ASCII.GetString(command);
            }
            catch
            {
                strCMD = string.Empty;
            }
            try
            {
                strCMD = strCMD.Trim();
                var commands = strCMD.Split(msSeparatorToChar);
                int address;
                int nbValues;
                // A command with only one field makes commands[1] throw. That exception does not
                // match the Modbus error types below, so it goes to the general catch.
                if (int.TryParse(commands[0], out address)
                    && int.TryParse(commands[1], out nbValues) && nbValues > 0)
                {
                    //pour convertir chaque chaine de caractère en entier
                    var values = commands.Where(x => int.TryParse(x, out int i)).Select(x => int.Parse(x)).ToArray();

                    if (values.Count() > 2)
                    {
                        //supprimer les deux premières valeurs
                        values = ArrayHelper.SubArray(values, 2, values.Length - 2);
                        // Chunking is triggered by the declared count but is applied to the values
                        // actually present. For example, 130 values at address 0 are written as 63
                        // at 0, 63 at 63 and 4 at 126.
                        if (nbValues > MaxModbusThresholdValue)
                        {
                            var result = values.Select((v, i) => new
                            {
                                Number = v,
                                idx = i / MaxModbusThresholdValue
                            }).GroupBy(i => i.idx, i => i.Number).Select(i => i.ToArray()).ToArray();
                            foreach (var value in result)
                            {
                                mModbusClient.WriteMultipleRegisters(address, value);
                                address += value.Length;
                            }
                            return true;
                        }
                        // A declared count above 1 writes all parsed values in one request,
                        // whatever their number. A count of 1 writes only the first value, as a
                        // single register.
                        if (nbValues > 1)
                        {
                            mModbusClient.WriteMultipleRegisters(address, values);
                        }
                        else
                        {
                            mModbusClient.WriteSingleRegister(address, values[0]);
                            return true;
                        }
                    }
                }
                // Also reached when the header does not parse or no values follow it. The caller
                // cannot tell that case apart from a completed write.
                return true;
            }
            catch (FunctionCodeNotSupportedException)
            {
                return false;
            }
            catch (QuantityInvalidException)
            {
                return false;
            }
            catch (StartingAddressInvalidException)
            {
                return false;
            }
            catch (CRCCheckFailedException)
            {
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Returns 1 if the connection reports data within CONNECTION_TIMEOUT and 0 otherwise. This
        /// is a flag, not a byte count.
        /// </summary>
        public int GetByteToRead()
        {
            try
            {
                if (mModbusClient.Available(CONNECTION_TIMEOUT))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Issues a register read using the buffer as the read command. ReadData replaces only this
        /// method's local copy of the reference, so the caller's array is left as it was. Any
        /// exception means not alive.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            try
            {
                return ReadData(ref buffer);
            }
            catch (Exception)
            {

            }
            return false;
        }
    }

    #endregion

    #region TCP

    /// <summary>
    /// Forwards every operation to a Tcp object. GetConnection creates a new Tcp on each call, and
    /// the other members act on the most recent one.
    /// </summary>
    internal class TcpLinkClient : ClientSession, IClient
    {
        private string strDeviceName;
        private Tcp oTcp;
        // Constructor to initialise private fields.
        public TcpLinkClient(string strAddress)
        {
            this.strDeviceName = strAddress;
        }

        public bool GetConnection()
        {
            oTcp = new Tcp(strDeviceName);
            return oTcp.GetConnection();
        }

        public bool IsOpen()
        {
            return oTcp.IsOpen();
        }

        public bool CloseConnection()
        {
            return oTcp.CloseConnection();
        }

        public bool ReadData(ref byte[] buffer)
        {
            return oTcp.ReadData(ref buffer);
        }

        public void FlushData()
        {
            oTcp.FlushData();
        }

        public bool WriteData(byte[] command)
        {
            return oTcp.WriteData(command);
        }

        public int GetByteToRead()
        {
            return oTcp.GetByteToRead();
        }

        /// <summary>
        /// The buffer is sent as an ordinary write, and that write's result is the keep-alive
        /// result.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            try
            {
                return (oTcp.WriteData(buffer));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    #endregion

    #region RS232

    /// <summary>
    /// Raw byte I/O over a serial port. The Serial object is built from the address string and
    /// fixed timeouts, and is opened in GetConnection.
    /// </summary>
    internal class SerialClient : ClientSession, IClient
    {
        private readonly string strDeviceName;
        private Serial mRS232;
        private const int CONNECTION_TIMEOUT = 2000, RESPONSE_TIMEOUT = 2000;

        // Constructor to initialise private fields.
        public SerialClient(string strAddress)
        {
            this.strDeviceName = strAddress;
        }

        public bool GetConnection()
        {
            try
            {
                mRS232 = new Serial(strDeviceName, CONNECTION_TIMEOUT, RESPONSE_TIMEOUT);
                mRS232.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool IsOpen()
        {
            try
            {
                return mRS232.IsOpen();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills the caller's array in place, up to its length, so the caller decides the size of
        /// the read. The result is true whenever Read does not throw.
        /// </summary>
        public bool ReadData(ref byte[] buffer)
        {
            try
            {
                mRS232.Read(buffer, 0, buffer.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool WriteData(byte[] command)
        {
            try
            {
                mRS232.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// The port field is cleared after closing, so a second close returns false and
        /// GetConnection must run again before further I/O.
        /// </summary>
        public bool CloseConnection()
        {
            if (mRS232 == null)
            {
                return false;
            }
            try
            {
                mRS232.Close();
                mRS232 = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sizes the scratch array to the pending byte count so that the read takes exactly what is
        /// queued, then discards it.
        /// </summary>
        public void FlushData()
        {
            int btr = GetByteToRead();

            if (btr > 0)
            {
                byte[] nullarray = new byte[btr];
                ReadData(ref nullarray);
            }
        }

        public int GetByteToRead()
        {
            try
            {
                return mRS232.BytesToRead();
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks only that the port is open. Nothing is sent.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            try
            {
                return IsOpen();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    #region RS232 Implementation

    #region ControlPanel Implementation

    /// <summary>
    /// Serial client whose port and baud rate are set at construction, and whose baud rate can be
    /// changed through BaudRate or SetBaudRate.
    /// </summary>
    internal class RsSerialClient : ClientSession, IClient, IRSClient
    {
        private const int CONNECTION_TIMEOUT = 500, RESPONSE_TIMEOUT = 500;
        private Serial mRS232;

        // Constructor to initialise private fields.
        public RsSerialClient(string strPortNumber, string sBaudrate)
        {
            try
            {
                // A parameterless Serial is assigned first. It is replaced only if sBaudrate
                // parses as an integer, so a non-numeric baud rate leaves an object with no port
                // name.
                mRS232 = new Serial();
                if (int.TryParse(sBaudrate, out int baudrate))
                {
                    mRS232 = new Serial(strPortNumber, baudrate, CONNECTION_TIMEOUT, RESPONSE_TIMEOUT);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The getter reads the rate back from the port. The setter replaces values at or below
        /// zero or above 115200 with 115200, so 230400 becomes 115200 while 9600 is kept.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return GetBaudRate();
            }
            set
            {
                if (value <= 0 || value > 115200)
                {
                    SetBaudRate(115200);
                    return;
                }
                SetBaudRate(value);
            }
        }

        /// <summary>
        /// Passes the rate straight to the port, without the clamping the BaudRate setter applies.
        /// </summary>
        public void SetBaudRate(int BaudRate)
        {
            try
            {
                mRS232.SetBaudRate(BaudRate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the Serial created in the constructor instead of creating a new one, so the port
        /// and baud rate come from construction or later SetBaudRate calls.
        /// </summary>
        public bool GetConnection()
        {
            try
            {
                mRS232.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool IsOpen()
        {
            try
            {
                return mRS232.IsOpen();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// As in SerialClient, the caller's array is filled in place up to its length.
        /// </summary>
        public bool ReadData(ref byte[] buffer)
        {
            try
            {
                mRS232.Read(buffer, 0, buffer.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool WriteData(byte[] command)
        {
            try
            {
                mRS232.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        public bool CloseConnection()
        {
            if (mRS232 == null)
            {
                return false;
            }
            try
            {
                mRS232.Close();
                mRS232 = null;
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Drains and discards exactly the bytes that are pending.
        /// </summary>
        public void FlushData()
        {
            int btr = GetByteToRead();

            if (btr > 0)
            {
                byte[] nullarray = new byte[btr];
                ReadData(ref nullarray);
            }
        }

        public int GetByteToRead()
        {
            try
            {
                return mRS232.BytesToRead();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int GetBaudRate()
        {
            try
            {
                return mRS232.GetBaudRate();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keep-alive is only an open-port check. The buffer is not sent.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            try
            {
                return IsOpen();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    #endregion
    #endregion
    #endregion

    #region Simulator

    /// <summary>
    /// Stands in for a device by passing text messages to an in-process simulator model loaded from
    /// a file.
    /// </summary>
    internal class SimulatorClient : ClientSession, IClient
    {
        #region Members

        private readonly ISimulator Model;

        #endregion

        #region Constructors on Destructors

        public SimulatorClient(string file)
        {
            Model = new SimulatorModel(file);
        }
        #endregion

        public bool GetConnection()
        {
            // Starts the model. The result is always true.
            Model.Start();
            return true;
        }

        public bool IsOpen()
        {
            // Always reports open, even before GetConnection or after CloseConnection.
            return true;
        }

        public bool CloseConnection()
        {
            Model.Stop();
            return true;
        }

        public bool ReadData(ref byte[] buffer)
        {
            try
            {
                // The buffer is replaced with the ASCII bytes of the model's next available
                // answer. The incoming contents are ignored.
                string mess = Model.PollAvailableAnswer();
                buffer = Encoding.ASCII.GetBytes(mess);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void FlushData()
        {
            try
            {
                Model.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool WriteData(byte[] command)
        {
            try
            {
                // The command bytes are decoded as ASCII and queued in the model as a message.
                Model.AddMessage(Encoding.ASCII.GetString(command));
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int GetByteToRead()
        {
            try
            {
                // The pending count comes from the model, not from a transport buffer.
                return Model.GetBytesToRead();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Always alive. The buffer is ignored.
        /// </summary>
        public bool KeepAlive(byte[] buffer)
        {
            return true;
        }

    }

    #endregion
}
