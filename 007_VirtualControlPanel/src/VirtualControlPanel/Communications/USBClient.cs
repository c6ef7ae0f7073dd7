using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// USB client for USB communication
    /// </summary>
    /// <remarks>
    /// creates  communications USB Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class USBClient : BaseClient
    {
        #region Properties
        public string COMPort { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public USBClient(string COMPort)
        {
            this.COMPort = COMPort;
            // A null key means registry insertion failed; open errors propagate to the caller.
            ClientKey = ClientRegistry.OpenUsb(COMPort);
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.UsbClientName()));
            }
        }

        /// <summary>
        /// destructor
        /// release the client key and its resource
        /// </summary>
        ~USBClient()
        {
            // Only removes the registry entry; the port is not closed here.
            ClientRegistry.ReleaseClient(ClientKey);
        }

        #endregion
    }
}
