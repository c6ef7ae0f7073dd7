/*
 * Gives callers an EtherCAT client object that holds only a registry key. The constructor opens an
 * EtherCAT entry through ClientRegistry.OpenEtherCat, each EtherCAT method forwards to the
 * matching ClientRegistry method with that key, and the finalizer releases the key. Registry
 * failure values pass straight through, so callers see 0 for a failed address read, -1 for failed
 * int queries and null for failed string queries.
 */
using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// EtherCat client for EtherCat communication
    /// </summary>
    /// <remarks>
    /// creates  communications EtherCat Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class EtherCATClient : BaseClient, IEtherCATClient
    {
        #region Properties
        public string InterfaceName { get; private set; }

        #endregion
        #region Constructors
        public EtherCATClient(string InterfaceName)
        {
            this.InterfaceName = InterfaceName;
            ClientKey = ClientRegistry.OpenEtherCat(InterfaceName);

            // A null key means the entry could not be stored, and the constructor then throws with
            // the EtherCAT client name in the message; exceptions from OpenEtherCat itself
            // propagate unchanged.
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.EtherCatClientName()));

            }
        }


        /// <summary>
        /// destructor
        /// release the client key and its resource
        /// </summary>
        ~EtherCATClient()
        {
            // This runs at garbage collection, not at a known time, and it only drops the registry
            // entry without closing the connection, so CloseConnection has to be called beforehand
            // for that.
            ClientRegistry.ReleaseClient(ClientKey);
        }

        #endregion

        #region public method

        #region EtherCAT
        public uint GetEtherCATAddress()
        {
            return (ClientRegistry.GetEtherCatAddress(ClientKey));
        }

        public bool SetEtherCATAddress(uint address)
        {
            return (ClientRegistry.SetEtherCatAddress(ClientKey, address));
        }

        /// <summary>
        /// Returns nothing; the registry reports success or failure only in its log.
        /// </summary>
        public void SetEtherCATSlaveState(ushort state)
        {
            ClientRegistry.SetEtherCatSlaveState(ClientKey, state);
        }

        public int GetEtherCATSlaveState()
        {
            return (ClientRegistry.GetEtherCatSlaveState(ClientKey));
        }

        /// <summary>
        /// Routed through ClientRegistry.ReconfigEtherCat, which calls Reconfig on the stored session;
        /// -1 means the session was missing or not EtherCAT-capable.
        /// </summary>
        public int Reconfig()
        {
            return (ClientRegistry.ReconfigEtherCat(ClientKey));
        }

        public int GetAvailableEtherCATSlaveAddresses()
        {
            return ClientRegistry.GetAvailableSlaveAddresses(ClientKey);
        }

        public string GetEtherCATSlaveDeviceName(uint EtherCATAddress)
        {
            return ClientRegistry.GetSlaveDeviceName(ClientKey, EtherCATAddress);
        }

        public string GetEtherCATSlaveManufacturerId(uint EtherCATAddress)
        {
            return ClientRegistry.GetSlaveManufacturerId(ClientKey, EtherCATAddress);
        }

        public string GetEtherCATSlaveConfigAddress(uint EtherCATAddress)
        {
            return ClientRegistry.GetSlaveConfigAddress(ClientKey, EtherCATAddress);
        }

        #endregion
        #endregion
    }
}
