/*
 * Shared base for view models that work with a connected device. It holds one static device handle
 * used by every instance, relays application-wide events through EventsManager, and runs an
 * optional polling timer. The constructor subscribes to the connection, fatal-error and
 * stop-queries events, and routes the first two to virtual hooks. Subclasses set OnTimerElapsed,
 * then call SynchronizationWithQueries to start or stop polling. Static FullDisconnection first
 * publishes a disconnected status, then removes the device access for the given Guid.
 */
using Prism.Events;
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Threading;
using FenleVik.WindowsHelpers.Attributes;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.Helpers;
using VirtualControlPanel.Products.Enums;

// Windows Only
using FenleVik.WindowsHelpers.UiFactory;
using FenleVik.CoreHelpers.UI;


namespace VirtualControlPanel.GUI.ViewModels.Base
{
    abstract class BaseCoreViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so SetDeviceManager or the Device setter on any instance replaces the device
        /// seen by all view models deriving from this class.
        /// </summary>
        private static IDeviceAccess deviceManager;

        /// <summary>
        /// Polling period in milliseconds. With TimerDelay at 0, the first callback fires at once
        /// and then every 2000 ms.
        /// </summary>
        private const int TimerInterval = 2000;
        private const int TimerDelay = 0;

        protected new const string On = "on";
        protected new const string Off = "off";
        protected new const string One = "1";
        protected new const string Zero = "0";

        protected string MaxParameterPrefix = "max";
        protected string MinParameterPrefix = "min";

        private System.Threading.Timer RoutineInterval;
        protected delegate void TimerCallBack(Object state);
        /// <summary>
        /// Must be assigned before SynchronizationWithQueries(true), because start and stop
        /// requests are ignored while it is null. The timer calls it on a thread-pool thread, not
        /// the UI thread.
        /// </summary>
        protected TimerCallBack OnTimerElapsed;

        protected bool akf = false;

        public BaseCoreViewModel()
        {
            CommonSubscribers();
        }

        protected IDeviceAccess Device
        {
            get
            { return deviceManager; }
            set
            { deviceManager = value; }
        }

        protected void SetDeviceManager(IDeviceAccess deviceAccess)
        {
            Device = deviceAccess;
        }

        /// <summary>
        /// Differs from GetNonInteractiveMsgOptin only in passing true as the second MessageOptions
        /// argument, and callback may stay null.
        /// </summary>
        protected MessageOptions GetInteractiveMsgOptin(ReceivedMessageCallback callback = null)
        {
            return new MessageOptions(callback, true);
        }

        protected MessageOptions GetNonInteractiveMsgOptin(ReceivedMessageCallback callback = null)
        {
            return new MessageOptions(callback);
        }

        private void CommonSubscribers()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Subscribe(FireOnConnectionChange);
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEvent>().Subscribe(FireOnFatalErrorEvent);
            EventsManager.Instance.eventHanlder.GetEvent<StopQueriesEvent>().Subscribe(FireOnStopQueriesEvent);
        }

        /// <summary>
        /// Only a false state has an effect, which is to stop polling. A true state does not
        /// restart it.
        /// </summary>
        private void FireOnStopQueriesEvent(bool state)
        {
            if (state == false) { SynchronizationWithQueries(false); };
        }

        protected virtual void FireOnFatalErrorEvent(string message) { }
        protected virtual void PublishFatalErrorEvent(string message)
        {
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEventToMain>().Publish(message);
        }

        protected virtual void FireOnConnectionChange(ConnectionStatusEventArgs e) { }

        private static void PublishDisconnectionEvent(bool IsMultiModelMode = false, bool AvoidSwitching = false)
        {
            GUILogger.LogToFile("Perform visual disconnection");
            ConnectionStatusEventArgs arg = new ConnectionStatusEventArgs(false, IsMultiModelMode, AvoidSwitching);
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Publish(arg);
        }

        /// <summary>
        /// A call with only a Guid resolves to this overload. Prism subscribers using the default
        /// thread option run inside Publish, so the connection handlers have finished before the
        /// access is removed.
        /// </summary>
        protected static new void FullDisconnection(Guid guid)
        {
            GUILogger.LogToFile("Starting with Full disconnection");
            PublishDisconnectionEvent();
            RemoveDeviceAccess(guid);
        }

        protected static new void FullDisconnection(Guid guid, bool IsMultiModelMode = false, bool AvoidSwitching = false)
        {
            GUILogger.LogToFile("Starting with Full disconnection");
            PublishDisconnectionEvent(IsMultiModelMode, AvoidSwitching);
            RemoveDeviceAccess(guid);
        }

        private static void RemoveDeviceAccess(Guid guid)
        {
            GUILogger.LogToFile(String.Format("Trying to remove device access {0}", guid));
            AccessHelper.Remove(guid);
        }

        protected new void PublishFatalError(string message)
        {
            EventsManager.Instance.eventHanlder.GetEvent<FatalErrorEventToMain>().Publish(message);
        }

        protected void BackgroundQueriesEnable(bool State)
        {
            EventsManager.Instance.eventHanlder.GetEvent<AskStopQueriesEvent>().Publish(State);
        }

        /// <summary>
        /// Change to Infinite halts further callbacks before Dispose. Nulling the field lets a
        /// later StartSyncData create a fresh timer and makes a repeated stop do nothing.
        /// </summary>
        private void StopSyncData()
        {
            if (RoutineInterval != null)
            {
                RoutineInterval.Change(Timeout.Infinite, Timeout.Infinite);
                RoutineInterval.Dispose();
                RoutineInterval = null;
            }
        }

        private void StartSyncData()
        {
            // OnTimerElapsed.Invoke binds the delegate held at this moment, so reassigning
            // OnTimerElapsed later does not affect the running timer.
            RoutineInterval = new System.Threading.Timer(OnTimerElapsed.Invoke, null, BaseCoreViewModel.TimerDelay, TimerInterval);
        }

        /// <summary>
        /// Example: a subclass sets OnTimerElapsed and tab activation calls this with true, so the
        /// callback runs at 0, 2000 and 4000 ms until a later call with false disposes the timer.
        /// </summary>
        protected void SynchronizationWithQueries(bool ActivatedState)
        {
            if (OnTimerElapsed != null)
            {
                if (ActivatedState) { StartSyncData(); } else { StopSyncData(); };
            }
        }

        /// <summary>
        /// GenesysPlusAC maps to AC; GenesysPlusDC, ZPlus and Genesys map to DC; any other series
        /// throws, and Device must already be set.
        /// </summary>
        protected EPowerSource GetPowerSourceType()
        {
            // A null Device fails here with a NullReferenceException.
            ESeries deviceSeries = Device.Product.GetSeries();
            if (deviceSeries == ESeries.GenesysPlusAC) { return EPowerSource.AC; };
            if (deviceSeries == ESeries.GenesysPlusDC || deviceSeries == ESeries.ZPlus || deviceSeries == ESeries.Genesys)
            { return EPowerSource.DC; };
            throw new Exception();
        }
    }
}
