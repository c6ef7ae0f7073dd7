/*
 * Base for the connection view models on the initial settings tab. It holds shared constants, such
 * as series names read from product objects, and passes discovered devices to whoever listens on
 * the static add-table-device handler. Connection state and the handler are static, so every
 * derived instance sees the same values.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Products.DC;

namespace VirtualControlPanel.GUI.ViewModels.InitialSettings
{
    internal abstract class BaseConnectionViewModel : ConstantBaseViewModel
    {
        /// <summary>
        /// One value for the whole process, so setting ConnectionMode on any instance changes it
        /// for all of them.
        /// </summary>
        private static EConnectionStatus connectionMode = EConnectionStatus.Disconnected;
        protected const string RSExtension = "232/485";
        protected readonly string GENResponse = "OK";
        protected readonly int MaxPortAddress = 31;
        protected readonly string GenesysPlusName = new GenesysPlusDCProduct().GetSeriesName();
        protected readonly string ZPlusName = new ZPlusProduct().GetSeriesName();
        protected readonly string GenesysName = new GenesysProduct().GetSeriesName();
        protected static AddTableDeviceEventHandler? AddTableDeviceEvent;
        public BaseConnectionViewModel() : base()
        {

        }
        protected EConnectionStatus ConnectionMode
        {
            get => connectionMode;
            set => connectionMode = value;
        }
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void PublishAddTableDeviceEvent(IEnumerable<Tuple<IDeviceProp, string, int>> Devices) => AddTableDeviceEvent?.Invoke(this, new AddTableDeviceEvent(Devices));
    }
}
