/*
 * Shows the connected device's identity (manufacturer, model, series, voltage and current ratings,
 * serial number and firmware) as bindable strings on a tab captioned "Device Properties". Every
 * field starts as N/A when the view model is initialized and goes back to N/A on disconnect. On
 * connect an identity query is sent to the device, and IDNCallback fills the fields from its
 * answer. The answer is parsed as SCPI first, then as GEN. In the GEN case firmware and serial
 * number are fetched by two more queries, whose callbacks set those fields later.
 */
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.QuickBar
{
    internal class QuickBarViewModel : ConstantBaseViewModel
    {
        /// <summary>
        /// Placeholder text shared by every field while no device answer is available.
        /// </summary>
        private const string NotAvailable = "N/A";
        /// <summary>
        /// Becomes the tab caption through TabName in the constructor.
        /// </summary>
        private const string Name = "Device Properties";

        private string manufacture;
        private string series;
        private string model;
        /// <summary>
        /// Volt and Current are set only when the identity answer's rating parses as a double, so a
        /// non-numeric rating leaves whatever text was there before.
        /// </summary>
        private string volt; 
        private string current;
        private string serialNumber;
        private string firmware;

        #region Properties

        public QuickBarViewModel()
        {
            TabName = Name;
        }

        public string Manufacture
        {
            get { return manufacture; }
            set
            {
                manufacture = value;
                OnPropertyChanged(nameof(Manufacture));
            }
        }

        public string Series
        {
            get { return series; }
            set
            {
                series = value;
                OnPropertyChanged(nameof(Series));
            }
        }

        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public string Volt
        {
            get { return volt; }
            set
            {
                volt = value;
                OnPropertyChanged(nameof(Volt));
            }
        }

        public string Current
        {
            get { return current; }
            set
            {
                current = value;
                OnPropertyChanged(nameof(Current));
            }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }

        public string Firmware
        {
            get { return firmware; }
            set
            {
                firmware = value;
                OnPropertyChanged(nameof(Firmware));
            }
        }

        /// <summary>
        /// Only the disconnected branch does anything. Initialization passes false so every field
        /// starts as N/A before any connection event arrives.
        /// </summary>
        private void InitialClass(bool IsConnected)
        {
            if(IsConnected)
            {

            }
            else
            {
                Manufacture = NotAvailable;
                Model = NotAvailable;
                Series = NotAvailable;
                Volt = NotAvailable;
                Current = NotAvailable;
                SerialNumber = NotAvailable;
                Firmware = NotAvailable;
            }    
        }

        /// <summary>
        /// Called with the answer to the serial-number query that IDNCallback sends in the GEN
        /// path. An answer that is not a ReceivedQueryMessage is ignored and leaves the field
        /// unchanged.
        /// </summary>
        private void SerialNumberCallback(IReceivedMessage Answer)
        {
           if (Answer is ReceivedQueryMessage queryMsg)
            {
                SerialNumber = queryMsg.GetAnswer();
            }
        }

        /// <summary>
        /// Called with the answer to the firmware-revision query sent in the GEN path, under the
        /// same rule as SerialNumberCallback.
        /// </summary>
        private void FirmwareCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage queryMsg)
            {
                Firmware = queryMsg.GetAnswer();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Base handling runs first. On connect only the identity query is sent, and the fields
        /// change later when IDNCallback receives the answer. On disconnect all seven fields are
        /// reset at once.
        /// </summary>
        protected sealed override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            if (e.IsConnected)
            {
                Device.Programming.QueryIDN(GetInteractiveMsgOptin(IDNCallback));
            }
            else if (!e.IsConnected)
            {
                Manufacture = NotAvailable;
                Model = NotAvailable;
                Series = NotAvailable;
                Volt = NotAvailable;
                Current = NotAvailable;
                SerialNumber = NotAvailable;
                Firmware = NotAvailable;
            }
        }

        /// <summary>
        /// Fills the fields only when the answer is a query message with non-null text and the
        /// power source is DC. Any other case leaves the fields as they were.
        /// </summary>
        private void IDNCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage queryMsg)
            {
                string idnAnswer = queryMsg.GetAnswer();
                if (idnAnswer != null)
                {
                    var powerSource = GetPowerSourceType();
                    if (powerSource == EPowerSource.DC)
                    {
                        // The SCPI result is read as manufacturer, model, voltage, current, serial
                        // and firmware at indexes 0 to 5. If the array is shorter, indexing
                        // throws, the empty catch swallows it and the GEN format is tried.
                        string[] propeties = ProductResolver.ParsPropertiesFromSCPI(idnAnswer);
                        double num;
                        try
                        {
                            if(propeties != null)
                            {
                                Manufacture = propeties[0];
                                Model = propeties[1];
                                if (double.TryParse(propeties[2], out num)) { Volt = propeties[2]; }
                                if (double.TryParse(propeties[3], out num)) { Current = propeties[3]; }
                                SerialNumber = propeties[4];
                                Firmware = propeties[5];
                                Series = ProductResolver.ResolveSeries(idnAnswer);
                                // Returning here skips the GEN attempt once the SCPI form
                                // succeeded. A null SCPI result or a swallowed exception falls
                                // through to the second try.
                                return;
                            }
                        }
                        catch
                        { }

                        try
                        {
                            // If Programming is not an IDCProgramming, the cast yields null and
                            // the QueryREV call below throws into the fatal-error catch, after the
                            // first four fields were already set.
                            var programmingStrategy = Device.Programming as IDCProgramming;
                            // The GEN form supplies only indexes 0 to 3. Serial number and
                            // firmware come from the two separate queries sent below.
                            propeties = ProductResolver.ParsPropertiesFromGEN(idnAnswer);
                            if (propeties != null)
                            {
                                Manufacture = propeties[0];
                                Model = propeties[1];
                                if (double.TryParse(propeties[2], out num)) { Volt = propeties[2]; }
                                if (double.TryParse(propeties[3], out num)) { Current = propeties[3]; }
                                Series = ProductResolver.ResolveSeries(idnAnswer);
                                programmingStrategy.QueryREV(GetInteractiveMsgOptin(FirmwareCallback));
                                programmingStrategy.QuerySN(GetInteractiveMsgOptin(SerialNumberCallback));
                            }
                            
                        }
                        catch
                        {
                            // Any exception thrown in the GEN path is reported as an
                            // unknown-device fatal error. A null GEN result reports nothing and
                            // leaves the fields unchanged.
                            PublishFatalError(UserDialogMessages.UnknownDeviceFatalError);
                        }
                    }
                }
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Base initialization finishes before the fields are reset to N/A.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            InitialClass(false);
        }

        #endregion
    }
}
