/*
 * Abstract base for one device row. The constructor turns the IDeviceProp's interface, series and
 * language into display strings, stores the IDN, address, number and group, and starts with the
 * multi-model flags and connection state false. It then subscribes to the shared
 * ConnectionChangedEvent. That subscription can only clear ConnectionState, so setting it true is
 * done by other code through the public setter. Subclass constructors run after this one and may
 * overwrite Address or IDN.
 */
using System;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;
using VirtualControlPanel.CrossPlatform.Models.Base;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable
{
    public abstract class BasePropertiesModel : BaseModel, IDevicePropModel
    {
        public BasePropertiesModel(IDeviceProp deviceProperties, string IDN, int Address, GroupInfo Info, int Number)
        {
            DeviceProperties = deviceProperties;
            // Enum.GetName returns null for a value with no named member, so Interface can be
            // null.
            Interface = Enum.GetName(typeof(EInterface), DeviceProperties.Interface);
            this.IDN = IDN;
            this.Address = Address;
            SeriesType = GetSeriesName(DeviceProperties.SeriesType);
            // Assigning through the private setter raises a Language property change during
            // construction.
            Language = GetRepresentialLanguaeName(DeviceProperties.Language);
            this.Number = Number;
            this.Info = Info;
            Add2MultiModel = false;
            Add2MultiModelEnable = false;
            ConnectionState = false;
            // The subscription is made while the base constructor runs, before any subclass
            // constructor, so even a row whose subclass then throws has already subscribed.
            SubscribeConnectionStateEvent();
        }

        #region IDevicePropModel

        private string iDN;

        private string language;

        private int number;

        private bool connectionState;

        private bool add2MultiModel;

        private bool add2MultiModelEnable;

        /// <summary>
        /// Display labels that GetSeriesName returns for the four known series.
        /// </summary>
        private const string GenesysSeriesName = "GENESYS";

        private const string GenesysPlusDCSeriesName = "GENESYS+ DC";

        private const string GenesysPlusACSeriesName = "GENESYS+ AC";

        private const string ZPlusSeriesName = "Z+";

        private ICommand selectAllCommand;

        /// <summary>
        /// The command is created on first read and cached in the field, so every later read
        /// returns the same instance.
        /// </summary>
        public ICommand SelectAllCommand => selectAllCommand ?? (selectAllCommand = new RelayCommand(SelectAllExecute));

        private void SelectAllExecute()
        {
            
        }

        /// <summary>
        /// GEN, SCPI and Registers are shown by their enum names. Any value not listed gives an
        /// empty string.
        /// </summary>
        private string GetRepresentialLanguaeName(ELanguage language)
        {
            switch (language)
            {
                case ELanguage.GEN:
                case ELanguage.SCPI:
                case ELanguage.Registers:
                    return Enum.GetName(typeof(ELanguage), language);

                case ELanguage.SDOPDO:
                    // SDO/PDO devices are shown with this fixed label rather than the enum name.
                    return "SDO/PDO";

                default:
                    return string.Empty;
            }
        }

        public IDeviceProp DeviceProperties { get; private set; }

        public GroupInfo Info { get; private set; }

        public string Interface { get; private set; }

        public string IDN
        {
            get => iDN;
            set
            {
                iDN = value;
                OnPropertyChanged(nameof(IDN));
            }
        }

        public string SeriesType { get; private set; }

        public string Language
        {
            get => language;
            private set
            {
                language = value;
                OnPropertyChanged(nameof(Language));
            }
        }

        /// <summary>
        /// The protected setter lets a subclass replace the constructor's address, as the EtherCAT
        /// row does with its parsed address.
        /// </summary>
        public int Address { get; protected set; }

        public int Number
        {
            get => number;
            set
            {
                number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        public bool ConnectionState
        {
            get => connectionState;
            set
            {
                connectionState = value;
                OnPropertyChanged(nameof(ConnectionState));
            }
        }

        public bool Add2MultiModel
        {
            get => add2MultiModel;
            set
            {
                add2MultiModel = value;
                OnPropertyChanged(nameof(Add2MultiModel));

                // Fires after the property change, on every assignment. The constructor's
                // assignment finds no callback attached yet, so the null-conditional skips it.
                MultiModelStateChange?.Invoke();
            }
        }

        public bool Add2MultiModelEnable
        {
            get => add2MultiModelEnable;
            set
            {
                add2MultiModelEnable = value;
                OnPropertyChanged(nameof(Add2MultiModelEnable));
            }
        }

        /// <summary>
        /// Set from outside; it is invoked with no arguments whenever Add2MultiModel is assigned.
        /// </summary>
        public Action MultiModelStateChange { get; set; }

        public ICommand ChangeConnectionStateCommand { get; set; }

        public ICommand UpdateMultiModelCommand { get; set; }

        /// <summary>
        /// ESeries.NONE and any value not listed give an empty series name.
        /// </summary>
        private string GetSeriesName(ESeries series)
        {
            switch (series)
            {
                case ESeries.Genesys:
                    return GenesysSeriesName;

                case ESeries.GenesysPlusDC:
                    return GenesysPlusDCSeriesName;

                case ESeries.GenesysPlusAC:
                    return GenesysPlusACSeriesName;

                case ESeries.ZPlus:
                    return ZPlusSeriesName;

                case ESeries.NONE:
                default:
                    return string.Empty;
            }
        }

        public int GetAddress()
        {
            return Address;
        }

        public string GetIDN()
        {
            return IDN;
        }

        public string GetInterface()
        {
            return Interface;
        }

        public string GetLanguage()
        {
            return Language;
        }

        /// <summary>
        /// Updates both the underlying device properties and the display string. The Language
        /// setter alone would leave DeviceProperties unchanged.
        /// </summary>
        public void SetLanguage(ELanguage language)
        {
            DeviceProperties.Language = language;
            Language = GetRepresentialLanguaeName(language);
        }

        public string GetSeriesType()
        {
            return SeriesType;
        }

        public int GetNumber()
        {
            return Number;
        }

        public bool GetConnectionState()
        {
            return ConnectionState;
        }

        private void SubscribeConnectionStateEvent()
        {
            EventsManager.Instance.eventHanlder.GetEvent<ConnectionChangedEvent>().Subscribe(FireOnConnectionChangedEvent);
        }

        /// <summary>
        /// Acts only on a disconnect while this row shows connected. A connect event is ignored,
        /// and so is a disconnect when the row is already false, which avoids a redundant property
        /// change. Only IsConnected is checked, so any disconnect event clears every connected row.
        /// </summary>
        private void FireOnConnectionChangedEvent(ConnectionStatusEventArgs e)
        {
            if (ConnectionState && !e.IsConnected)
            {
                ConnectionState = e.IsConnected;
            }
        }

        #endregion
    }
}
