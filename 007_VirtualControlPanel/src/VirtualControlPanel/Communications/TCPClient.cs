using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// TCP client for TCP communication
    /// </summary>
    /// <remarks>
    /// creates  communications TCP Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class TCPClient : BaseClient
    {
        #region Properties
        public string IP { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// create  communications TCP Client 
        /// client key need to be close at distructor
        /// </summary>
        public TCPClient(string IP)
        {
            this.IP = IP;
            // A null key means registry insertion failed; open errors propagate to the caller.
            ClientKey = ClientRegistry.OpenTcp(this.IP);
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.TcpClientName()));
            }
        }

        /// <summary>
        /// release the client key and its resource
        /// </summary>
        ~TCPClient()
        {
            // Only removes the registry entry; call CloseConnection first.
            ClientRegistry.ReleaseClient(ClientKey);
        }
        #endregion
    }
}
