using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;
using VirtualControlPanel.Communications.Interfaces;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// RS232 client for RS232 communication
    /// </summary>
    /// <remarks>
    /// creates  communications RS232 Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class RSClient : BaseClient, IRSClient
    {
        #region Properties

        public string COMPort { get; private set; }

        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public RSClient(string COMPort, string BaudRate)
        {
            this.COMPort = COMPort;

            // The registry takes the baud rate first and the port second, the reverse of this
            // constructor's parameter order.
            ClientKey = ClientRegistry.OpenRs(BaudRate, COMPort);

            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.RsClientName()));
            }
        }

        /// <summary>
        /// destructor
        /// release the client key and its resource
        /// </summary>
        ~RSClient()
        {
            // Only removes the registry entry; it does not close the port.
            ClientRegistry.ReleaseClient(ClientKey);
        }
        #endregion

        #region public method

        #region RS232

        /// <summary>
        /// Set Port Baud rate with input value
        /// </summary>
        /// <param name="BaudRate"></param>
        public void SetBaudRate(int BaudRate)
        {
            // The registry's bool result is discarded, so a session without IBaudRateDevice
            // support fails silently apart from the log.
            ClientRegistry.SetBaudRate(BaudRate, ClientKey);
        }

        /// <summary>
        /// Get Port Baud rate
        /// </summary>
        public int GetBaudRate()
        {
            // Returns -1 when the session is missing, lacks baud-rate support, or throws.
            return ClientRegistry.GetBaudRate(ClientKey);
        }

        #endregion

        #endregion
    }
}
