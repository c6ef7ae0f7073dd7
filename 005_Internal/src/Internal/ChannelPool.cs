using System.Collections.Generic;
using System.Linq;

using Timer = System.Timers.Timer;

using VirtualControlPanel.Communications;

namespace Internal
{
    /// <summary>
    /// Helper class to handle <see cref="ChannelSession"/>
    /// </summary>
    internal class ChannelPool
    {
        /// <summary>
        /// Milliseconds after which the communication can check for alive device.
        /// </summary>
        private const int KeepAliveInterval = 10000;

        /// <summary>
        /// Channels list
        /// </summary>
        private readonly List<ChannelSession> activeSessions;

        /// <summary>
        /// Reserved channels list
        /// </summary>
        private readonly List<ChannelSession> standbySessions;

        /// <summary>
        /// Tells which channels are skipped by the alive check
        /// </summary>
        private SessionPredicate skipFilter;

        /// <summary>
        /// Alive communication checker.
        /// </summary>
        private Timer aliveTimer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelPool"/> class.
        /// </summary>
        public ChannelPool()
        {
            // Both lists must exist before the timer starts, since its first tick reads the active
            // list.
            this.activeSessions = new List<ChannelSession>();
            this.standbySessions = new List<ChannelSession>();

            // The timer starts with the pool, so checks begin about ten seconds after
            // construction.
            this.StartAliveTimer();
        }

        /// <summary>
        /// The <see cref="ChannelPool"/> class finalizer/destructor.
        /// </summary>
        ~ChannelPool()
        {
            // Stops only the pending tick; a tick already running will still call StartAliveTimer
            // and create a new timer.
            this.StopAliveTimer();
        }

        /// <summary>
        /// Decides whether a channel is skipped by the alive check.
        /// </summary>
        /// <param name="session">Channel</param>
        public delegate bool SessionPredicate(ChannelSession session);

        /// <summary>
        /// Checks if has any channel
        /// </summary>
        public bool HasActiveSessions()
        {
            lock (this.activeSessions)
            {
                return this.activeSessions.Any();
            }
        }

        /// <summary>
        /// Checks if has any channel
        /// </summary>
        public bool HasSessions()
        {
            // Reads only the active list, so it gives the same answer as HasActiveSessions;
            // standby sessions are not counted.
            lock (this.activeSessions)
            {
                return this.activeSessions.Any();
            }
        }

        /// <summary>
        /// Sees if channel exists
        /// </summary>
        /// <param name="channel">Channel</param>
        public bool ContainsActiveSession(ChannelSession channel)
        {
            lock (this.activeSessions)
            {
                return this.activeSessions.Contains(channel);
            }
        }

        /// <summary>
        /// Sees if reserved channel exists.
        /// </summary>
        /// <param name="channel">Reserved Channel</param>
        public bool ContainsStandbySession(ChannelSession channel)
        {
            return this.standbySessions.Contains(channel);
        }

        /// <summary>
        /// Removes a channel
        /// </summary>
        /// <param name="channel">Channel</param>
        public bool RemoveActiveSession(ChannelSession channel)
        {
            bool removed = false;

            lock (this.activeSessions)
            {
                if (this.activeSessions.Contains(channel))
                {
                    // Removes the first matching entry only; a session added twice stays in the list
                    // once.
                    removed = this.activeSessions.Remove(channel);
                }
            }
            
            return removed;
        }

        /// <summary>
        /// Removes a reserved channel
        /// </summary>
        /// <param name="channel">Reserved Channel</param>
        public bool RemoveStandbySession(ChannelSession channel)
        {
            bool removed = false;

            if (this.standbySessions.Contains(channel))
            {
                removed = this.standbySessions.Remove(channel);
            }

            return removed;
        }

        /// <summary>
        /// Adds a channel
        /// </summary>
        /// <param name="channel">Channel</param>
        public void AddActiveSession(ChannelSession channel) 
        {
            // No duplicate check; adding the same session twice makes the alive check visit it
            // twice.
            lock (this.activeSessions)
            {
                this.activeSessions.Add(channel);
            }
        }
        
        /// <summary>
        /// Adds a reserved channel
        /// </summary>
        /// <param name="channel">Reserved Channel</param>
        public void AddStandbySession(ChannelSession channel)
        {
            this.standbySessions.Add(channel);
        }

        /// <summary>
        /// Retrieves a channel
        /// </summary>
        /// <param name="channelIdx">Channel index</param>
        public ChannelSession GetActiveSession(int channelIdx){
            lock (this.activeSessions)
            {
                return this.activeSessions[channelIdx];
            }
        }

        /// <summary>
        /// Retrieves a reserved channel
        /// </summary>
        /// <param name="reservedChannelIdx">Channel index</param>
        public ChannelSession GetStandbySession(int reservedChannelIdx)
        {
            return this.standbySessions[reservedChannelIdx];
        }

        /// <summary>
        /// Gets channels enumeration not dynamic
        /// </summary>
        public IEnumerable<ChannelSession> ListActiveSessions()
        {
            // Returns a copy, so callers can enumerate while the timer removes shut-down sessions.
            lock (this.activeSessions)
            {
                return this.activeSessions.ToList();
            }
        }

        /// <summary>
        /// Gets reserved channels enumeration not dynamic
        /// </summary>
        public IEnumerable<ChannelSession> ListStandbySessions()
        {
            return this.standbySessions.ToList();
        }

        /// <summary>
        /// Gets channels number
        /// </summary>
        public int CountActiveSessions()
        {
            lock (this.activeSessions)
            {
                return this.activeSessions.Count();
            }
        }

        /// <summary>
        /// Gets reserved channels number
        /// </summary>
        public int CountStandbySessions()
        {
            return this.standbySessions.Count();
        }

        /// <summary>
        /// Gets or sets the delegate that tells which channels the alive check skips
        /// </summary>
        public SessionPredicate SkipFilter
        {
            get
            {
                return this.skipFilter;
            }

            set
            {
                this.skipFilter = value;
            }
        }

        /// <summary>
        /// Stops the <see cref="Timer"/>
        /// </summary>
        private void StopAliveTimer()
        {
            this.aliveTimer?.Stop();
        }
        
        /// <summary>
        /// Initializes the alive device monitoring.
        /// </summary>
        private void StartAliveTimer()
        {
            // AutoReset is false so each tick fires once; the handler restarts the timer when
            // done, and ticks never overlap even if a check takes longer than the interval.
            this.aliveTimer = new Timer()
            {
                AutoReset = false,
                Interval = KeepAliveInterval,
                Enabled = true
            };

            // A new Timer is created on every restart, and each one gets this handler attached.
            this.aliveTimer.Elapsed += this.OnAliveTimerElapsed;

            this.aliveTimer.Start();
        }
        
        /// <summary>
        /// Checks if can check device alive.
        /// </summary>
        /// <param name="client">Communication client.</param>
        private bool SupportsKeepAlive(VirtualControlPanel.Communications.Interfaces.IClient client)
        {
            // Lists the client types that get a keep-alive; any other client is never checked or
            // shut down by the timer.
            if (client is TCPClient)
            {
                return true;
            }
            else if (client is USBClient)
            {
                return true;
            }
            else if (client is RSClient)
            {
                return true;
            }
            else if (client is ModbusClient)
            {
                return true;
            }
            else if (client is EtherCATClient)
            {
                return true;
            }
            else if (client is IEEEClient)
            {
                return true;
            }
            else if (client is SimulatorClient)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the status of the channels
        /// </summary>
        private void OnAliveTimerElapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            if (this.HasActiveSessions())
            {
                // Walks a copy of the list, so ShutDownSession and callers can change the pool
                // while the check runs.
                List<ChannelSession> snapshot = this.ListActiveSessions().ToList();
                for (int i = snapshot.Count - 1; i >= 0; i--)
                {
                    ChannelSession channel = snapshot[i];

                    // SkipFilter must be set before the first tick; a null filter makes Invoke
                    // throw here, outside the try block.
                    if (!this.skipFilter.Invoke(channel))
                    {
                        if (this.SupportsKeepAlive(channel.GetClient()))
                        {
                            bool sendError = false;

                            // Holds device access for the whole check and reconnect, so no other
                            // traffic runs on the channel while it is closed and reopened.
                            channel.GetIoAccess().AcquireAccess();
                            try
                            {
                                //Send keep alive
                                if (!this.SendKeepAlive(channel.GetClient()))
                                {
                                    //Then something went wrong
                                    //close and open the connection
                                    if (this.Reconnect(channel.GetClient()))
                                    {
                                        //Check if able to send KeepAlive
                                        if (!this.SendKeepAlive(channel.GetClient()))
                                        {
                                            //Something went wrong close the connection
                                            sendError = true;
                                        }
                                    }
                                    else
                                    {
                                        sendError = true;
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception from the keep-alive or reconnect counts as a dead
                                // channel.
                                sendError = true;
                            }
                            // Access is released before the shut-down so Disconnect and the
                            // listeners run without holding it.
                            channel.GetIoAccess().LossAccess();

                            //Close everything
                            if (sendError)
                            {
                                // Runs only after one keep-alive, a reconnect and a second
                                // keep-alive, or when the reconnect itself fails.
                                this.ShutDownSession(channel);
                            }
                        }
                    }
                }
            }

            //Timer restart
            this.StartAliveTimer();
        }

        /// <summary>
        /// Executes the keep alive
        /// </summary>
        /// <param name="client">Communication client.</param>
        /// <returns>True if succeed, false if failed.</returns>
        private bool SendKeepAlive(VirtualControlPanel.Communications.Interfaces.IClient client)
        {
            if (client is TCPClient)
            {
                // TCP, IEEE and simulator clients send the same text query as ASCII bytes.
                return client.KeepAlive(System.Text.Encoding.ASCII.GetBytes(Messages.ar.ad()));
            }
            else if (client is USBClient)
            {
                // A null payload leaves the probe up to the client itself.
                return client.KeepAlive(null);
            }
            else if (client is RSClient)
            {
                return client.KeepAlive(null);
            }
            else if (client is ModbusClient)
            {
                string modbusAddress = Messages.ar.aE();

                // Modbus turns an address string into a read request before ASCII encoding.
                var inputRegistersStructure = VirtualControlPanel.Communications.Modbus.ModbusHelper.CreateReadMessageStructure(modbusAddress);

                return client.KeepAlive(System.Text.Encoding.ASCII.GetBytes(inputRegistersStructure));
            }
            else if (client is EtherCATClient)
            {
                return client.KeepAlive(null);
            }
            else if (client is IEEEClient)
            {
                return client.KeepAlive(System.Text.Encoding.ASCII.GetBytes(Messages.ar.ad()));
            }
            else if (client is SimulatorClient)
            {
                return client.KeepAlive(System.Text.Encoding.ASCII.GetBytes(Messages.ar.ad()));
            }

            return false;
        }

        /// <summary>
        /// Closes, then re-opens the communication.
        /// </summary>
        /// <param name="client">Communication</param>
        private bool Reconnect(VirtualControlPanel.Communications.Interfaces.IClient client)
        {
            // The close result is ignored; only whether the connection reopens decides success.
            client.CloseConnection();

            return client.GetConnection(); 
        }

        /// <summary>
        /// Manage shut down channel.
        /// </summary>
        /// <param name="channel">Channel</param>
        private void ShutDownSession(ChannelSession channel)
        {
            // Order matters: disconnect, then remove from the pool, then notify, so listeners see
            // a closed session already out of the active list.
            channel.Disconnect();

            this.RemoveActiveSession(channel);

            channel.RaiseShutDown();
        }
    }
}
