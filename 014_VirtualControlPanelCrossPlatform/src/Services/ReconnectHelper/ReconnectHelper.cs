/*
 * Retries a device connection every two seconds until it succeeds or a CancelReconnectEvent
 * arrives, then reports through ReconnectCompleteEvent with the access object, or with null after
 * a cancel. StartReconnect arms a one-shot timer whose handler tries one connection and, on
 * failure, calls StartReconnect again, so attempts never overlap. Cancelling only sets a flag that
 * is checked before and after each attempt, so an attempt already running finishes first.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
using VirtualControlPanel.DeviceAccess;
using T = System.Timers;

namespace VirtualControlPanel.CrossPlatform.Services.ReconnectHelper
{
    public class ReconnectHelper
    {
        public delegate void ReconnectCompleteEventHandler(object sender, ReconnectCompleteEventArgs args);
        private const int ReconnectInterval = 2000;
        private readonly IDevicePropModel DeviceToConnect;
        private T.Timer ReconnectTimer;
        /// <summary>
        /// Set once by the cancel handler and never cleared, so after a cancel any later
        /// StartReconnect reports null on its first tick.
        /// </summary>
        private bool UserStopedReconnection;

        /// <summary>
        /// Public delegate field. It is invoked at most once per reconnect cycle; failed attempts
        /// that are retried do not raise it.
        /// </summary>
        public ReconnectCompleteEventHandler ReconnectCompleteEvent;

        public ReconnectHelper(IDevicePropModel deviceProperties)
        {
            EventsManager.Instance.eventHanlder.GetEvent<CancelReconnectEvent>().Subscribe(FireOnStopReconnectEvent);
            this.UserStopedReconnection = false;
            this.DeviceToConnect = deviceProperties;
        }

        /// <summary>
        /// AutoReset false makes the timer fire once; a new Timer is created for every attempt
        /// instead of restarting the previous one.
        /// </summary>
        public void StartReconnect()
        {
            this.ReconnectTimer = new T.Timer
            {
                AutoReset = false,
                Interval = ReconnectInterval,
                Enabled = true
            };
            this.ReconnectTimer.Elapsed += this.ReconnectTimeElapsed;
        }

        /// <summary>
        /// Try to connect to device
        /// </summary>
        /// <param name="devicePropertiesExtended"></param>
        /// <returns>Access interface instance in successful case. Null otherwise</returns>
        private async Task<IDeviceAccess> ConnectAsync(IDevicePropModel devicePropertiesExtended)
        {
            return await AccessHelper.GetDeviceAccess(devicePropertiesExtended.Address, devicePropertiesExtended.DeviceProperties, true);
        }

        /// <summary>
        /// Check if reconnect procedure is canceled;
        /// </summary>
        /// <returns></returns>
        private bool IsUserStopReconnection()
        {
            return this.UserStopedReconnection;
        }        

        /// <summary>
        /// The second cancel check after a failed attempt ends the retry loop when the cancel
        /// arrived while the connection was being tried.
        /// </summary>
        private async void ReconnectTimeElapsed(object e, T.ElapsedEventArgs _)
        {         
            if (IsUserStopReconnection())
            {
                this.FireReconnectCompleteEvent(new ReconnectCompleteEventArgs(null, this.DeviceToConnect));
            }
            else
            {
                IDeviceAccess accessLayer = await this.ConnectAsync(this.DeviceToConnect);
                if(accessLayer != null)
                {
                    this.FireReconnectCompleteEvent(new ReconnectCompleteEventArgs(accessLayer, this.DeviceToConnect));
                }
                else
                {
                    if (this.IsUserStopReconnection())
                    {
                        this.FireReconnectCompleteEvent(new ReconnectCompleteEventArgs(null, this.DeviceToConnect));
                    }
                    else
                    {
                        this.StartReconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself, so only the first cancel after construction is handled by this
        /// helper.
        /// </summary>
        private void FireOnStopReconnectEvent(bool e)
        {
            EventsManager.Instance.eventHanlder.GetEvent<CancelReconnectEvent>().Unsubscribe(FireOnStopReconnectEvent);
            this.UserStopedReconnection = true;
        }

        private void FireReconnectCompleteEvent(ReconnectCompleteEventArgs e)
        {
            ReconnectCompleteEvent?.Invoke(this, e);
        }
    }
}
