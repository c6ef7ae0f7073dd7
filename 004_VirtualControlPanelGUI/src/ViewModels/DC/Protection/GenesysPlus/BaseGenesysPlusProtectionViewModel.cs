/*
 * Provides an abstract protection view model for the variants in this folder, adding a
 * foldback-delay row to BaseProtectionViewModel. The typed delay is validated against 0.1–25.5,
 * and the min/max keywords are also accepted when the device language is GEN. The text is sent to
 * the device unchanged. An accepted set triggers a delay query, and UpdateProgFoldbackDelay writes
 * the answer to ProgFoldbackDelay only when it differs numerically. InitialClass clears both delay
 * strings and shows the row, while InitializeViewModel registers the validation delegate after the
 * base has finished. SetFoldbackDelayCommand and UpdateProgFoldbackDelay are virtual, so
 * subclasses can change how the delay is sent or shown.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.GenesysPlus
{
    internal abstract class BaseGenesysPlusProtectionViewModel : BaseProtectionViewModel
    {
        #region Constants

        /// <summary>
        /// Inclusive limits applied by Validation to numeric input only; accepted keywords bypass
        /// them.
        /// </summary>
        const double MinFoldbackDelay = 0.1;
        const double MaxFoldbackDelay = 25.5;

        #endregion

        public BaseGenesysPlusProtectionViewModel() : base()
        {

        }

        #region Parameter Properties

        Visibility foldbackDelayVisibility;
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

        /// <summary>
        /// Typed text, which SetFoldbackDelayExecute passes to the device verbatim with no scaling.
        /// </summary>
        string inputFoldbackDelay;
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

        /// <summary>
        /// Device answer stored exactly as received; it stays empty until the first answer parses
        /// as a number.
        /// </summary>
        string progFoldbackDelay;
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
        #endregion

        #region Validation

        /// <summary>
        /// Method for validation for all properties in ViewModel that base on  IDataErrorInfo.
        /// </summary>
        /// <param name="columnName">String type. Name of property that want to validate.</param>
        /// <returns>String type. null if input is valid. string error if input is not valid.</returns>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputFoldbackDelay))
            {
                // Checks run in this order. Empty input is valid. The MaxParameterPrefix or
                // MinParameterPrefix keyword, compared case-insensitively, is valid only when
                // Programming.GetLanguage() reports GEN; under any other language it falls through
                // to TryParse and gets the numbers-only message. Numbers outside 0.1–25.5 get the
                // range warning.
                if (string.IsNullOrEmpty(InputFoldbackDelay))
                {
                    return null;
                }
                else if ( ((InputFoldbackDelay?.ToLower() == MaxParameterPrefix) || (InputFoldbackDelay?.ToLower() == MinParameterPrefix)) 
                    && Programming.GetLanguage() == ELanguage.GEN)
                {
                    return null;
                }
                else if (double.TryParse(InputFoldbackDelay, out var ans))
                {
                    //Driver Validation
                    if ((ans < MinFoldbackDelay) || (ans > MaxFoldbackDelay))
                    {
                        return UserWarnings.FoldbackDelayRangeOf + MinFoldbackDelay.ToString() + " ~ " + MaxFoldbackDelay.ToString();
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            return null;
        }
        #endregion

        ICommand setFoldbackDelayCommand;

        public virtual ICommand SetFoldbackDelayCommand
        {
            get
            {
                if (setFoldbackDelayCommand is null)
                {
                    setFoldbackDelayCommand = new RelayCommand(SetFoldbackDelayExecute);
                }
                return setFoldbackDelayCommand;
            }
        }

        private void SetFoldbackDelayExecute(object a)
        {
            // No parse or range check happens here; whatever the box holds, including a keyword,
            // is sent as it is.
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputFoldbackDelay, GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
        }
        /// <summary>
        /// Only an accepted set leads to the interactive delay query; a null answer, a non-set
        /// message or a rejected set is dropped.
        /// </summary>
        protected void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                }
            }
        }
        protected virtual void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitFoldbackDelay = teleAnswer.GetAnswer();
                if (double.TryParse(waitFoldbackDelay, out var currentFoldbackDelay))
                {
                    // Compares numerically, so an answer such as "2.50" against a shown "2.5"
                    // raises no property change. When the current value is empty or non-numeric,
                    // the answer is taken directly.
                    if (double.TryParse(ProgFoldbackDelay, out var currentProgFoldback))
                    {
                        if (currentProgFoldback != currentFoldbackDelay)
                        {
                            ProgFoldbackDelay = waitFoldbackDelay;
                        }
                    }
                    else
                    {
                        ProgFoldbackDelay = waitFoldbackDelay;
                    }
                }
            }
        }

        protected override void InitialClass()
        {
            base.InitialClass();
            // Starting both strings empty means the first parsed answer always takes the else
            // branch of UpdateProgFoldbackDelay.
            InputFoldbackDelay = string.Empty;
            ProgFoldbackDelay = string.Empty;
            FoldbackDelayVisibility = Visibility.Visible;
        }

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // Registered after the awaited base initialisation, so delay validation is active only
            // once InitializeViewModel has completed.
            AddValidationDelegate(Validation);
        }
    }
}
