using System;
using App.Connections;
using VirtualControlPanel.Communications.PublicClients;

namespace VirtualControlPanel.Communications
{
    public class SimulatorClient : BaseClient
    {
        #region Properties
        public string IDN { get; private set; }

        #endregion

        #region Constructors
        /// <summary>
        /// create  communications Simulator Client 
        /// client key need to be close at distructor
        /// </summary>
        public SimulatorClient(string iDN)
        {
            IDN = iDN;
            // A null key means the session was not added to the registry; errors while opening are
            // rethrown.
            ClientKey = ClientRegistry.OpenSimulator(IDN);
            if (ClientKey == null)
            {
                throw new Exception(string.Format(MessageText.ExceptionFormat, Resources.MessageCatalog.SimulatorClientName()));
            }
        }

        /// <summary>
        /// release the client key and its resource
        /// </summary>
        ~SimulatorClient()
        {
            // Only removes the registry entry; the connection is not closed here.
            ClientRegistry.ReleaseClient(ClientKey);
        }
        #endregion
    }
}
