/*
 * Keeps one process-wide table of communication sessions keyed by short string tokens, and routes
 * every operation through it. An Open method builds a session for a given resource.
 * AddToDictionary stores that session under the next counter value and hands the key back. Later
 * calls pass the key to the read, write, flush, status, RS232 and EtherCAT methods, which look the
 * session up, forward the call and log the outcome through LogHelper. Those methods turn an
 * unknown key, a session of the wrong kind or an exception into a sentinel result (false, 0, -1 or
 * null), while the Open methods log and rethrow. CloseClient shuts a session but keeps its entry;
 * ReleaseClient drops the entry.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.Communications.Interfaces;

namespace App.Connections
{
    /// <summary>
    /// All state is static, so every caller in the process shares one counter and one table, and
    /// there are no instances to create.
    /// </summary>
    internal class ClientRegistry
    {
        #region static members
        //This is the internal incremented value that we use to push our objects into the dictionary
        private static int DictionaryIndex = 0;

        //our actual dictionary holding the Communication objects that we've created up till now
        private static readonly Dictionary<string, ClientSession> Communications = new Dictionary<string, ClientSession>();

        #endregion

        #region Helper functions for internal implementation.
        /// <summary>
        /// function to add the given communication session into our dictionary
        /// and return the dictionary index to us. Used to implement communication sharing and safety
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        private static string AddToDictionary(ClientSession comm)
        {
            // The key is the counter's current value as text, so the first session gets "0", the
            // next "1" and so on; with the counter at 4 the key is "4" and the counter moves to 5.
            string dictionaryIndex = DictionaryIndex.ToString();
            // The counter moves on before Add is tried, so a failed Add still uses up its number,
            // and keys are not handed out again after ReleaseClient removes an entry.
            DictionaryIndex++;
            try
            {
                //try and add the communication to our dictionary
                Communications.Add(dictionaryIndex, comm);

                // The returned key is the caller's only handle to the session; every other public
                // method here needs it to find the session again.
                return dictionaryIndex;
            }
            catch (Exception ex)
            {
                // On failure the error is logged under the key that would have been used, and null
                // comes back; the client wrapper constructors treat a null key as a failed open
                // and throw.
                LogHelper.LogException(ex, PackMessage(dictionaryIndex, Resources.MessageCatalog.AddClientFailed(), null));
                return null;
            }
        }


        /// <summary>
        /// helper function to try and return the communication session in our dictionary
        /// by the given key value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static ClientSession GetCommFromDictionary(string key)
        {
            ClientSession val;

            // An unknown key yields null, which each public caller checks; a null key makes
            // TryGetValue throw ArgumentNullException, which lands in the calling method's catch
            // block instead.
            if (Communications.TryGetValue(key, out val))
                return val;
            return null;
        }


        /// <summary>
        /// The three-argument form joins the MessageText pieces, so PackMessage("2", "Read", null)
        /// gives "MSG: 2 FUNC:  Read Status : ", and a non-empty postscript such as a failure text
        /// is appended after "Status : ".
        /// </summary>
        private static string PackMessage(string preamble, string message, string postscript = null)
        {
            // Null and empty postscripts are treated alike, so passing null explicitly gives the
            // same text as leaving the argument out.
            if (string.IsNullOrEmpty(postscript))
                return MessageText.MsgPreamble + preamble + MessageText.MsgConnector + message + MessageText.MsgEnd;

            else return MessageText.MsgPreamble + preamble + MessageText.MsgConnector + message + MessageText.MsgEnd + postscript;
        }

        /// <summary>
        /// Helper function composes a message to be logged encompassing various pieces of information.
        /// </summary>
        /// <param name="callingFunctionName">string, key of the client (used to establish output message context)</param>
        /// <param name="message">string, content of output message</param>
        /// <returns>string</returns>
        private static string PackMessage(string callingFunctionName, string message)
        {
            // Every call with exactly two arguments binds here rather than to the three-parameter
            // overload with its default, because C# prefers the candidate that needs no default
            // filled in; this form uses the catalog's connector and end texts instead of
            // MessageText's.
            return MessageText.MsgPreamble + callingFunctionName +
                   Resources.MessageCatalog.FunctionConnector() + message + Resources.MessageCatalog.FunctionEnd();
        }

        /// <summary>
        /// The buffer is passed by reference so the session can replace the array; the caller then
        /// sees whatever array ReadData left behind, and the second log entry shows that array.
        /// </summary>
        public static bool ReadPayload(ref byte[] buffer, string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                // A missing session is logged as a failed call with the read function name and
                // reported as false, without touching the buffer.
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ReadDataFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                // Log the buffer before reading only when it holds data.
                if (buffer != null && buffer.Length != 0 && buffer[0] != 0)
                    LogHelper.LogBytes(PackMessage(clientKey, Resources.MessageCatalog.ReadDataFunction()), buffer);

                session.ReadData(ref buffer);

                LogHelper.LogBytes(PackMessage(clientKey, Resources.MessageCatalog.ReadDataFunction()), buffer);

                // True means the session's read completed without throwing.
                return true;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.ReadDataFunction(), null));
                return false;
            }

        }

        /// <summary>
        /// Sends the bytes through the session for the key and reports whether the session accepted
        /// them; an unknown key or an exception gives false.
        /// </summary>
        public static bool WritePayload(byte[] command, string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.WriteDataFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                // A write the session reports as failed is reported as failed here too.
                if (!session.WriteData(command))
                {
                    return false;
                }

                // Only bytes the session reports as written reach the log; a refused write returns
                // false with no log line.
                LogHelper.LogBytes(PackMessage(clientKey, Resources.MessageCatalog.WriteDataFunction()), command);
                return true;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.WriteDataFunction(), null));
                return false;
            }
        }
        /// <summary>
        /// Unlike WritePayload, the buffer is logged whether or not the keep-alive succeeded, and
        /// the session's result is returned as it is.
        /// </summary>
        public static bool SendKeepAlive(byte[] buffer, string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.KeepAliveFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                bool result = session.KeepAlive(buffer);

                LogHelper.LogBytes(PackMessage(clientKey, Resources.MessageCatalog.KeepAliveFunction()), buffer);


                return result;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.KeepAliveFunction(), null));
                return false;
            }
        }

        /// <summary>
        /// BASE Interface:
        ///  call Flush Data, so you can clear the incoming communication data buffers
        /// </summary>
        public static void FlushClient(string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.FlushDataFunction(), Resources.MessageCatalog.CommCallFailed()));
                    // The method returns nothing, so a missing session or a caught exception shows
                    // up only in the log.
                    return;
                }

                session.FlushData();
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.FlushDataFunction(), null));

            }
        }

        /// <summary>
        /// BASE Interface:
        /// get the number of bytes in the incoming communication buffere
        /// </summary>
        /// <returns></returns>
        public static int GetBytesToRead(string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    // Unknown keys return 0 with no log line, so a 0 from this method can mean an
                    // empty buffer, an unknown key or a caught exception.
                    return 0;
                }

                return session.GetByteToRead();
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.GetByteToReadFunction(), null));
            }
            return 0;
        }

        /// <summary>
        ///  BASE Interface:
        ///  close the connection of the client
        /// </summary>
        /// <returns></returns>
        public static bool CloseClient(string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.CloseConnectionFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                // The entry stays in the table after closing, so the key still works for
                // IsClientOpen and the like; ReleaseClient removes it, and releasing first would
                // leave CloseClient with no session to find.
                session.CloseConnection();

                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ClientClosed()));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.CloseConnectionFunction(), null));
                return false;
            }
        }

        /// <summary>
        /// BASE Interface:
        /// call IsOpen to check the interface is actually open or not
        /// </summary>
        /// <returns></returns>
        public static bool IsClientOpen(string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.IsOpenFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                bool result = session.IsOpen();

                // Both outcomes, open and not open, are logged before the session's answer is
                // returned.
                if (result)
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ClientOpen()));
                else
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ClientNotOpen()));

                return result;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.IsOpenFunction(), null));
                return false;
            }
        }

        /// <summary>
        /// ifDUT is connceted to the interface, this returns true 
        /// </summary>
        /// <returns></returns>
        public static bool GetConnectionState(string clientKey)
        {
            try
            {
                ClientSession session = GetCommFromDictionary(clientKey);
                if (session == null)
                {
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.GetConnectionFunction(), Resources.MessageCatalog.CommCallFailed()));
                    return false;
                }

                bool result = session.GetConnection();

                // Both branches log the same catalog text; true goes through the two-argument
                // overload and false through the three-argument one, so the two lines differ only
                // in their connector and end pieces.
                if (result)
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ConnectionState()));
                else
                    LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.ConnectionState(), null));


                return result;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.ConnectionState(), null));
                return false;
            }
        }

        #endregion
        #region Public API RS232

        /// <summary>
        ///  set the baudrate of the interface 
        /// </summary>
        /// <param name="baudRate"></param>
        /// <returns></returns>
        public static bool SetBaudRate(int baudRate, string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                // The session must implement IRSClient; any other kind takes the error branch, as
                // a missing key does, and that branch logs the requested rate and returns false.
                if (comm != null && comm is IRSClient)
                {
                    var rsComm = comm as IRSClient;
                    // The interface call returns nothing, so true here means it completed without
                    // throwing.
                    rsComm.SetBaudRate(baudRate);
                    LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.SetBaudSuccessMsg(), baudRate)));
                    return true;
                }
                else
                {
                    LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.SetBaudErrorMsg(), baudRate), null));
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.SetBaudRateFunction(), null));
            }
            return false;
        }

        /// <summary>
        /// get the buad rate of the interface 
        /// </summary>
        /// <returns></returns>
        public static int GetBaudRate(string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);

                if (comm != null && comm is IRSClient)
                {
                    var rsComm = comm as IRSClient;
                    int result = rsComm.GetBaudRate();
 
                    LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.GetBaudSuccessMsg(), result)));
                    return result;
                }

                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.GetBaudErrorMsg(), null));
                // -1 marks a missing session or one that is not RS232-capable; the catch path
                // below ends at -1 as well.
                return -1;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.GetBaudErrorMsg(), null));
            }
            return -1;
        }

        #endregion

        #region EtherCAT
        /// <summary>
        /// Get the Ethercat address of DUT
        /// </summary>
        /// <param name="clientKey"></param>
        /// <returns></returns>
        public static UInt32 GetEtherCatAddress(string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    // The as cast yields null for a session that does not implement
                    // IEtherCATClient, which then takes the same error path as a missing key.
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        UInt32 result = etherCatComm.GetEtherCATAddress();
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherGetSuccessMsg(), result)));
                        return result;
                    }
                }

                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetErrorMsg(), null));
                // 0 is the failure value here, the same value as a real address of 0, so only the
                // log tells the two cases apart.
                return 0;

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetErrorMsg(), null));
            }
            return 0;
        }

        /// <summary>
        /// Set the Ethercat address of DUT
        /// </summary>
        /// <param name="clientKey"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public static bool SetEtherCatAddress(string clientKey, UInt32 address)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        // The session's own bool is passed back; false also results from a missing
                        // or non-EtherCAT session or from a caught exception.
                        bool result = etherCatComm.SetEtherCATAddress(address);
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherSetSuccessMsg(), address)));
                        return result;

                    }
                }

                LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherSetErrorMsg(), address), null));
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.SetEtherCatAddressFunction(), null));
            }
            return false;
        }

        /// <summary>
        /// No result is returned; whether the state was set shows only as a success line or an
        /// error line in the log.
        /// </summary>
        public static void SetEtherCatSlaveState(string clientKey, UInt16 state)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        etherCatComm.SetEtherCATSlaveState(state);
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherSetSlaveSuccessMsg(), state)));
                        return;
                    }
                }

                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherSetSlaveErrorMsg(), null));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherSetSlaveErrorMsg(), null));
            }
        }

        public static int GetEtherCatSlaveState(string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        int result = etherCatComm.GetEtherCATSlaveState();
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherGetSlaveSuccessMsg(), result)));
                        return result;
                    }
                }

                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetSlaveErrorMsg(), null));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetSlaveErrorMsg(), null));
            }
            // Reached both after the error log for a missing or non-EtherCAT session and after a
            // caught exception, so -1 covers both cases.
            return -1;

        }

        /// <summary>
        /// Calls Reconfig on an EtherCAT session; it does nothing for other sessions.
        /// </summary>
        public static int ReconfigEtherCat(string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        int result = etherCatComm.Reconfig();
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherReconfigSuccessMsg(), result)));
                        return result;

                    }
                }
                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherReconfigErrorMsg(), null));


            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherReconfigErrorMsg(), null));
            }
            return -1;
        }

        /// <summary>
        /// Follows the same pattern as ReconfigEtherCat: the session's count on success and -1 on
        /// any failure.
        /// </summary>
        public static int GetAvailableSlaveAddresses(string clientKey)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        int result = etherCatComm.GetAvailableEtherCATSlaveAddresses();
                        LogHelper.LogInfo(PackMessage(clientKey, string.Format(Resources.MessageCatalog.EtherGetAvailableSlaveSuccessMsg(), result)));
                        return result;
                    }
                }
                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetAvailableSlaveErrorMsg(), null));

            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetAvailableSlaveErrorMsg(), null));
            }
            return -1;
        }

        /// <summary>
        /// The three string queries pass the address to the session unchanged and return null for a
        /// missing or non-EtherCAT session or a caught exception; the success line appends the
        /// result right after the catalog text.
        /// </summary>
        public static string GetSlaveDeviceName(string clientKey, UInt32 EtherCATAddress)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        var result = etherCatComm.GetEtherCATSlaveDeviceName(EtherCATAddress);
                        LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetDeviceNameSuccessMsg() + result));
                        return result;
                    }
                }
                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetDeviceNameErrorMsg(), null));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetDeviceNameErrorMsg(), null));
            }
            return null;
        }

        public static string GetSlaveManufacturerId(string clientKey, UInt32 EtherCATAddress)
        {
            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        var result = etherCatComm.GetEtherCATSlaveManufacturerId(EtherCATAddress);
                        LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetManufactureIdSuccessMsg() + result));
                        return result;

                    }
                }
                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetManufactureIdErrorMsg(), null));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetManufactureIdErrorMsg(), null));
            }
            return null;
        }

        public static string GetSlaveConfigAddress(string clientKey, UInt32 EtherCATAddress)
        {

            try
            {
                var comm = GetCommFromDictionary(clientKey);
                if (comm != null)
                {
                    var etherCatComm = comm as IEtherCATClient;
                    if (etherCatComm != null)
                    {
                        var result = etherCatComm.GetEtherCATSlaveConfigAddress(EtherCATAddress);
                        LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetConfigAddressSuccessMsg() + result));
                        return result;
                    }
                }
                LogHelper.LogInfo(PackMessage(clientKey, Resources.MessageCatalog.EtherGetConfigAddressErrorMsg(), null));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.EtherGetConfigAddressErrorMsg(), null));
            }
            return null;
        }

        #endregion
        #region common functions calls

        /// <summary>
        /// Remove the communication object with the given key from the registry.
        /// </summary>
        /// <returns>true if the key was found and removed</returns>
        public static bool ReleaseClient(string clientKey)
        {
            try
            {
                ClientSession session;

                // Removing the entry does not close or dispose the session; it only drops the
                // table's reference, so a link that must be shut needs CloseClient first. A key
                // not in the table returns false with no log line. A null key throws inside
                // TryGetValue and is logged and reported as false by the catch.
                if (Communications.TryGetValue(clientKey, out session))
                {
                    Communications.Remove(clientKey);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, PackMessage(clientKey, Resources.MessageCatalog.ClientDellFailMsg(), null));

                return false;
            }
        }

        #endregion

        #region IEE

        /// <summary>
        ///Create IEE client 
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static string OpenIeee(string resource)
        {
            try
            {
                // Builds the session for the resource and registers it, returning the new key or
                // null if registration fails; an exception from the session's constructor goes to
                // the catch below.
                return AddToDictionary(new VisaClient(resource));
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(resource))
                    LogHelper.LogException(ex, Resources.MessageCatalog.GpibOpenFailedFor() + resource);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.GPIBSetFailMsg());
                // The exception is logged, naming the resource when one was given, and then thrown
                // again, so the Open methods are the only ones here that let failures reach the
                // caller.
                throw ex;
            }
        }

        #endregion

        #region Modbus

        /// <summary>
        /// create modbus client instance
        /// </summary>
        /// <returns></returns>
        public static string OpenModbus(string ipAddress)
        {
            try
            {
                // Same pattern as OpenIeee, with the address named in the log when it is
                // non-empty.
                return AddToDictionary(new ModbusClient(ipAddress));
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ipAddress))
                    LogHelper.LogException(ex, Resources.MessageCatalog.ModbusOpenFailedFor() + ipAddress);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedModbusFailed());
                throw ex;
            }
        }

        #endregion

        #region EtherCAT client

        /// <summary>
        /// create EtherCAT client instance
        /// </summary>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        public static string OpenEtherCat(string interfaceName)
        {
            try
            {
                // Same pattern as OpenIeee, for a session on the named interface.
                return AddToDictionary(new EtherCATClient(interfaceName));
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(interfaceName))
                    LogHelper.LogException(ex, Resources.MessageCatalog.EtherCatOpenFailedFor() + interfaceName);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedEtherCatFailed());
                throw ex;
            }
        }

        #endregion

        #region RS232

        /// <summary>
        /// create rs232 client instance 
        /// </summary>
        /// <param name="baudRate"></param>
        /// <param name="portName"></param>
        /// <returns></returns>
        public static string OpenRs(string baudRate, string portName)
        {
            try
            {
                // This method receives baud first and port second, but the session constructor
                // takes port first and baud second, so the two strings are passed in swapped
                // order.
                return AddToDictionary(new RsSerialClient(portName, baudRate));
            }
            catch (Exception ex)
            {
                // The detailed message needs both strings; if either is null or empty, the generic
                // RS232 failure text is logged instead.
                if (!string.IsNullOrEmpty(baudRate) && !string.IsNullOrEmpty(portName))
                    LogHelper.LogException(ex, Resources.MessageCatalog.RsOpenFailedPort() + portName + Resources.MessageCatalog.RsOpenFailedBaud() + baudRate);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedRS232Failed());
                throw ex;
            }
        }

        #endregion

        #region TCP

        /// <summary>
        ///  create tcp client instance
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static string OpenTcp(string ipAddress)
        {
            try
            {
                // Same pattern as OpenIeee, with the address named in the log when it is
                // non-empty.
                return AddToDictionary(new TcpLinkClient(ipAddress));
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ipAddress))
                    LogHelper.LogException(ex, Resources.MessageCatalog.TcpOpenFailedFor() + ipAddress);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedTCPFailed());
                throw ex;
            }
        }

        #endregion

        #region USB

        /// <summary>
        ///  create usb client instance
        /// </summary>
        /// <param name="comPort"></param>
        /// <returns></returns>
        public static string OpenUsb(string comPort)
        {
            try
            {
                // Same pattern as OpenIeee, with the port named in the log when it is non-empty.
                return AddToDictionary(new SerialClient(comPort));
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(comPort))
                    LogHelper.LogException(ex, Resources.MessageCatalog.UsbOpenFailedFor() + comPort);
                else
                    LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedUsbFailed());
                throw ex;
            }
        }


        #endregion

        #region SIMULATOR

        /// <summary>
        ///  create Simulator client instance
        /// </summary>
        /// <param name="idn"></param>
        /// <returns></returns>
        public static string OpenSimulator(string idn)
        {
            try
            {
                // Unlike the other Open methods, the failure log never includes the argument.
                return AddToDictionary(new SimulatorClient(idn));
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex, Resources.MessageCatalog.ClientCreatedSimulatorFailed());
                throw ex;
            }
        }

        #endregion
    }
}
