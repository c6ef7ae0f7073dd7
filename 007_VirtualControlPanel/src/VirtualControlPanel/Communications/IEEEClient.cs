using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.Communications
{
    /// <summary>
    /// IEEE client for GPIB communication
    /// </summary>
    /// <remarks>
    /// creates  communications IEEE Client 
    /// <para>client key need to be close at distructor</para>
    /// </remarks>
    public class IEEEClient : BaseClient
    {
        #region Properties
        public string Resource { get; private set; }

        /// <summary>
        /// EOL should be on/off 
        /// </summary>
        public bool EOLFlag { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// create  communications IEEE Client 
        /// client key need to be close at distructor
        /// </summary>
        public IEEEClient(string Resource)
        {
            this.Resource = Resource;
            // A null key means the session could not be stored in the registry; errors while
            // opening are rethrown by the registry and reach the caller as they are.
            ClientKey = ClientRegistry.OpenIeee(Resource);
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.IeeeClientName()));
            }
        }

        /// <summary>
        /// release the client key and its resource
        /// </summary>
        ~IEEEClient()
        {
            // Only removes the registry entry; the link itself stays open unless CloseConnection
            // was called.
            ClientRegistry.ReleaseClient(ClientKey);
        }

        #endregion
    }
}
