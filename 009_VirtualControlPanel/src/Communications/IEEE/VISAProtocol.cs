/*
 * Wraps one VISA message-based session for raw byte and string I/O with an instrument. Open stores
 * the session in a field, and Read, ReadString, Write and GetByteToRead all use it, so Open must
 * run first. Close disposes that session. The device search and the status check take their text
 * patterns from EncodedStringTable.
 */
using NationalInstruments.Visa;
using System;
using System.Collections.Generic;
using VirtualControlPanel.StringStore;

namespace VirtualControlPanel.Communications.IEEE
{
    public class VISAProtocol
    {
        /// <summary>
        /// Timeout in milliseconds, applied to each session that Open creates.
        /// </summary>
        private const int Timeout = 500;
        private static readonly string Query = EncodedStringTable.GetSecondaryString();
        private MessageBasedSession session;

        #region Constructor

        public VISAProtocol()
        {
            
        }

        #endregion

        #region Attributes

        public bool IsDisposed => (session?.IsDisposed).Value;

        #endregion

        #region Methods

        public void Open(string Resource)
        {
            using (var defaultRM = new ResourceManager())
            {
                // The resource manager is disposed when this block ends, but the session it opened
                // stays in the field for later calls.
                session = (MessageBasedSession)defaultRM.Open(Resource);
                if (session != null)
                {
                    session.TimeoutMilliseconds = Timeout;
                }
            }
        }

        public byte[] Read()
        {
            return session.RawIO.Read();
        }

        public string ReadString()
        {
            return session.RawIO.ReadString();
        }

        public void Write(byte[] command)
        {
            session.RawIO.Write(command, 0, command.Length);
        }

        public void Close()
        {
            session?.Dispose();
        }

        public int GetByteToRead()
        {
            var status = session.ReadStatusByte();
            // Returns 1 if the status byte's text contains the table's first string or equals
            // MessageAvailable exactly, otherwise 0.
            if (status.ToString().Contains(EncodedStringTable.GetPrimaryString())) 
                return 1;
            else if (status == Ivi.Visa.StatusByteFlags.MessageAvailable) 
                return 1;
            return 0;
        }

        #endregion

        #region Static Methods

        public static IEnumerable<string> GetAvailableGPIBDevices()
        {
            try
            {
                IEnumerable<string> resources = new List<string>();
                using (var resourceManager = new ResourceManager())
                {
                    // Any exception during the search gives an empty list instead of propagating.
                    resources = resourceManager.Find(Query);
                }
                
                return resources;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        #endregion
    }
}
