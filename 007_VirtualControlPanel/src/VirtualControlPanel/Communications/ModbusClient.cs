using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// Modbus client for modbus communication
    /// </summary>
    /// <remarks>
    /// creates  communications modbus Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class ModbusClient : BaseClient
    {

        #region Properties
        public string IP { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// create  communications Modbus Client 
        /// client key need to be close at distructor
        /// </summary>
        public ModbusClient(string IP)
        {
            this.IP = IP;
            // A null key means registry insertion failed; open errors are logged by the registry
            // and then rethrown.
            ClientKey = ClientRegistry.OpenModbus(IP);
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.ModbusClientName()));
            }
        }

        /// <summary>
        /// release the client key and its resource
        /// </summary>
        ~ModbusClient()
        {
            // Only removes the registry entry, and does so on the finalizer thread; close the
            // connection explicitly beforehand.
            ClientRegistry.ReleaseClient(ClientKey);
        }
        #endregion
    }
}
