using System;
using System.Timers;

using VirtualControlPanel.AccessManager;
using VirtualControlPanel.Communications.Interfaces;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProducerConsumer;

namespace Internal
{
    /// <summary>
    /// Class to define a channel session
    /// </summary>
    internal class ChannelSession
    {
        /// <summary>
        /// Channel ID
        /// </summary>
        private readonly Guid id;

        /// <summary>
        /// Channel communications.
        /// </summary>
        private readonly IClient client;

        /// <summary>
        /// Channel device access.
        /// </summary>
        private readonly IOAccess ioAccess;

        /// <summary>
        /// Channel shut down event handler
        /// </summary>
        private ChannelShutDownEventHandler shutDownHandler;

        /// <summary>
        /// Reference to the engine class.
        /// </summary>
        private IMessagesEngine messagesEngine;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelSession"/> class.
        /// </summary>
        /// <param name="client">Channel communications.</param>
        public ChannelSession(IClient client)
        {
            // The session keeps this client for its whole life; the IOAccess and a later messages
            // engine are both built on it.
            this.client = client;
            // Built eagerly, so GetIoAccess never returns null and the alive check can lock the
            // channel before any engine exists.
            this.ioAccess = new IOAccess(this.GetClient());
            // A fresh Guid per session; it is the key that shut-down listeners receive.
            this.id = Guid.NewGuid();
        }

        /// <summary>
        /// Gets id of the channel
        /// </summary>
        public Guid GetSessionId()
        {
            return this.id;
        }

        /// <summary>
        /// Gets the communication client
        /// </summary>
        public IClient GetClient()
        {
            return this.client;
        }

        /// <summary>
        /// Gets the access to the device
        /// </summary>
        public IOAccess GetIoAccess()
        {
            return this.ioAccess;
        }

        /// <summary>
        /// Adds a shut down event handler
        /// </summary>
        /// <param name="value">The shut down event handler</param>
        public void AddShutDownHandler(ChannelShutDownEventHandler value)
        {
            // Lock-free add in the same way as a compiler-generated event: if another thread
            // changed the field since it was read, CompareExchange returns that newer value and
            // the loop retries, so no handler is lost.
            ChannelShutDownEventHandler handler = this.shutDownHandler;
            ChannelShutDownEventHandler comparedHandler;
            do
            {
                comparedHandler = handler;
                // Delegate.Combine with a null current value yields just the new handler.
                ChannelShutDownEventHandler newHandler = (ChannelShutDownEventHandler)Delegate.Combine(comparedHandler, value);
                handler = System.Threading.Interlocked.CompareExchange(ref this.shutDownHandler, newHandler, comparedHandler);
            } while (handler != comparedHandler);
        }

        /// <summary>
        /// Removes a shut down event handler
        /// </summary>
        /// <param name="value">The shut down event handler</param>
        public void RemoveShutDownHandler(ChannelShutDownEventHandler value)
        {
            // Same compare-and-swap loop as the add; Delegate.Remove drops the last matching
            // entry, and removing an absent handler leaves the list unchanged.
            ChannelShutDownEventHandler handler = this.shutDownHandler;
            ChannelShutDownEventHandler comparedHandler;
            do
            {
                comparedHandler = handler;
                ChannelShutDownEventHandler newHandler = (ChannelShutDownEventHandler)Delegate.Remove(comparedHandler, value);
                handler = System.Threading.Interlocked.CompareExchange(ref this.shutDownHandler, newHandler, comparedHandler);
            } while (handler != comparedHandler);
        }

        /// <summary>
        /// Raises the channel shut down event
        /// </summary>
        public void RaiseShutDown()
        {
            // The field is read once here, so a handler removed on another thread at the same time
            // cannot cause a null call; listeners get the session Guid, not the session.
            this.shutDownHandler?.Invoke(this, new ChannelShutDownEventArgs(this.GetSessionId()));
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public bool Disconnect()
        {
            // The engine exists only after GetMessagesEngine has been called, so a session that
            // never used it only closes the client.
            if (this.messagesEngine != null)
            {
                this.messagesEngine.StopEngine();
            }

            // The engine is stopped first so it no longer uses the client once the connection is
            // closed.
            return this.GetClient().CloseConnection();
        }

        /// <summary>
        /// Gets the Engine.
        /// </summary>
        public IMessagesEngine GetMessagesEngine()
        {
            // Created lazily and started on first request; later calls return the same running
            // engine.
            if (this.messagesEngine == null)
            {
                this.messagesEngine = new MessagesEngine(this.GetIoAccess(), this.GetClient());

                this.messagesEngine.StartEngine();
            }

            return this.messagesEngine;
        }
    }
}
