/*
 * Extends the protection tab with foldback delay and UVL delay entries, and checks each typed
 * value against a minimum and maximum fixed in the constructor. The steps that send these delays,
 * accept the answers and show the read-back values are abstract, so each concrete class decides
 * how they reach the device. This class owns the bound properties, the commands that call those
 * steps, and the range check. InitialClass and InitializeViewModel call their base versions first,
 * so the base setup and validator come before this class's own.
 */
using System;
using System.Threading.Tasks;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;
using System.Windows.Input;
using System.Windows;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.ZPlus
{
    internal abstract class BaseZPlusProtectionViewModel : BaseProtectionViewModel
    {
        /// <summary>
        /// Fixed at construction; both ends of each range are inclusive in Validation.
        /// </summary>
        private readonly double MinFoldbackDelay;
        private readonly double MaxFoldbackDelay;
        private readonly double MinUVLDelay;
        private readonly double MaxUVLDelay;

        private string inputFoldbackDelay;
        private string progFoldbackDelay;
        private Visibility foldbackDelayVisibility;
        private string inputUVLDelay;
        private string progUVLDelay;
        private Visibility uVLDelayVisibility;

        /// <summary>
        /// Concrete classes implement these: the UpdateProg* callbacks fill the Prog* delay
        /// properties, and the Set*Execute methods are bound to the commands below.
        /// </summary>
        protected abstract void UpdateProgFoldbackDelay(IReceivedMessage Answer);

        protected abstract void UpdateProgUVLDelay(IReceivedMessage Answer);

        protected abstract void SetUVLDelayExecute(object p0);

        protected abstract void SetFoldbackDelayExecute(object p0);

        protected abstract void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer);

        protected abstract void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer);

        /// <summary>
        /// The base constructor runs first and sets TabName; these limits are used only by
        /// Validation.
        /// </summary>
        public BaseZPlusProtectionViewModel(double MinFoldbackDelay, double MaxFoldbackDelay, double MinUVLDelay, double MaxUVLDelay)
        {
            this.MinFoldbackDelay = MinFoldbackDelay;
            this.MaxFoldbackDelay = MaxFoldbackDelay;
            this.MinUVLDelay = MinUVLDelay;
            this.MaxUVLDelay = MaxUVLDelay;
        }

        /// <summary>
        /// Checks only the two delay fields and returns a warning or null. Taking limits 0 and 10
        /// as an example, "10" passes because the bounds are inclusive, "10.5" returns the range
        /// warning ending in "0 ~ 10", and "abc" returns the numbers-only warning. Unlike the base
        /// validator, MAX and MIN keywords are not accepted here.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputUVLDelay))
            {
                if (string.IsNullOrEmpty(InputUVLDelay))
                {
                    return null;
                }

                var isNumber = double.TryParse(InputUVLDelay, out double doubleValue);
                if (isNumber)
                {
                    if (doubleValue < MinUVLDelay || doubleValue > MaxUVLDelay)
                    {
                        return UserWarnings.UVLDelayRangeOf + MinUVLDelay.ToString() + " ~ " + MaxUVLDelay.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputFoldbackDelay))
            {
                if (string.IsNullOrEmpty(InputFoldbackDelay))
                {
                    return null;
                }

                var isNumber = double.TryParse(InputFoldbackDelay, out double doubleValue);
                if (isNumber)
                {
                    if (doubleValue < MinFoldbackDelay || doubleValue > MaxFoldbackDelay)
                    {
                        return UserWarnings.FoldbackDelayRangeOf + MinFoldbackDelay.ToString() + " ~ " + MaxFoldbackDelay.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }

            // Other names return null here; the base delegate covers OVP and UVL.
            return null;
        }

        public string InputFoldbackDelay
        {
            get 
            {
                return inputFoldbackDelay;
            }

            set 
            {
                inputFoldbackDelay = value;
                OnPropertyChanged(nameof(InputFoldbackDelay));
            }
        }

        public string ProgFoldbackDelay
        {
            get
            {
                return progFoldbackDelay;
            }

            set
            {
                progFoldbackDelay = value;
                OnPropertyChanged(nameof(ProgFoldbackDelay));
            }
        }

        public string InputFoldbackDelayWatermark
        {
            get
            {
                return "Set delay";
            }
        }

        public Visibility FoldbackDelayVisibility
        {
            get
            {
                return foldbackDelayVisibility;
            }

            set
            {
                foldbackDelayVisibility = value;
                OnPropertyChanged(nameof(FoldbackDelayVisibility));
            }
        }

        public string InputUVLDelay
        {
            get 
            {
                return inputUVLDelay;
            }

            set 
            {
                inputUVLDelay = value;
                OnPropertyChanged(nameof(InputUVLDelay));
            }
        }

        public string ProgUVLDelay
        {
            get 
            {
                return progUVLDelay;
            }

            set 
            {
                progUVLDelay = value;
                OnPropertyChanged(nameof(ProgUVLDelay));
            }
        }

        public string InputUVLDelayWatermark
        {
            get
            {
                return "Set UVP delay";
            }
        }

        public Visibility UVLDelayVisibility
        {
            get
            {
                return uVLDelayVisibility;
            }

            set
            {
                uVLDelayVisibility = value;
                OnPropertyChanged(nameof(UVLDelayVisibility));
            }
        }

        private ICommand setFoldbackDelayCommand;
        /// <summary>
        /// Both delay commands are created on their first get and run the abstract execute methods.
        /// </summary>
        public ICommand SetFoldbackDelayCommand
        {
            get
            {
                if (setFoldbackDelayCommand == null)
                {
                    setFoldbackDelayCommand = new RelayCommand(
                        new Action<object>(SetFoldbackDelayExecute));
                }

                return setFoldbackDelayCommand;
            }
        }

        private ICommand setUVLDelayCommand;
        public ICommand SetUVLDelayCommand
        {
            get
            {
                if (setUVLDelayCommand == null)
                {
                    setUVLDelayCommand = new RelayCommand(
                        new Action<object>(SetUVLDelayExecute));
                }

                return setUVLDelayCommand;
            }
        }

        /// <summary>
        /// The base resets run first; then the delay inputs and read-backs are cleared and both
        /// delay rows are shown.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();

            InputUVLDelay = string.Empty;
            ProgUVLDelay = string.Empty;
            InputFoldbackDelay = string.Empty;
            ProgFoldbackDelay = string.Empty;
            UVLDelayVisibility = Visibility.Visible;
            FoldbackDelayVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Awaiting the base first registers its validator before this one, so both delegates are
        /// added.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel(); //BaseProtectionViewModel
            AddValidationDelegate(Validation);
        }
    }
}
