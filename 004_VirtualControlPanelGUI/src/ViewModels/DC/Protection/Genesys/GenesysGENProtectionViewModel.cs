/*
 * Drives the foldback-delay control for the GEN-language variant, where the device takes the delay
 * as the displayed value multiplied by ten. User input is range-checked by a validation delegate
 * registered in InitialClass. SetFoldbackDelayExecute scales and sends that input, an accepted set
 * triggers a delay query, and UpdateProgFoldbackDelay scales the answer back down for display. A
 * timer callback polls delay, UVL, foldback mode and OVP. It does so only while
 * HasAllQueriesReceived is true, and it clears that flag before sending, so a new round waits
 * until the flag is set again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.Genesys
{
    internal class GenesysGENProtectionViewModel : BaseGenesysProtectionViewModel
    {
        #region Constants

        /// <summary>
        /// Factor between the typed value and the integer sent to the device: 2.5 goes out as 25,
        /// and an answer of 25 displays as 2.5.
        /// </summary>
        const int ConverFromGENToSCPIScale = 10;

        /// <summary>
        /// Inclusive limits checked only by Validation, which supplies the error text to the bound
        /// view.
        /// </summary>
        const double MinFoldbackDelay = 0.1;
        const double MaxFoldbackDelay = 25.5;

        #endregion

        #region ViewModel initialization

        /// <summary>
        /// Assigning OnTimerElapsed hooks this instance's polling into the base timer.
        /// </summary>
        public GenesysGENProtectionViewModel() : base()  
        {
            OnTimerElapsed = TimerFunction;
        }
        #endregion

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
        /// Raw text typed by the user, kept as a string so Validation can report non-numeric input.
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
        /// Delay last read back from the device, already divided by ten for display.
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
            // Empty input counts as valid, so an empty box shows no error. Text that parses but
            // falls outside the limits gets the range message; for example, 30 yields the warning
            // ending in "0.1 ~ 25.5". Unparseable text gets the numbers-only message, and any
            // other property name returns null.
            if (columnName == nameof(InputFoldbackDelay))
            {
                if (string.IsNullOrEmpty(InputFoldbackDelay))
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

        #region Set Foldback Delay Logic

        ICommand setFoldbackDelayCommand;

        public ICommand SetFoldbackDelayCommand
        {
            get
            {
                // The RelayCommand is built on first access and the same instance is returned
                // afterwards.
                if (setFoldbackDelayCommand is null)
                {
                    setFoldbackDelayCommand = new RelayCommand(SetFoldbackDelayExecute);
                }
                return setFoldbackDelayCommand;
            }
        }

        private void SetFoldbackDelayExecute(object a)
        {
            if (double.TryParse(InputFoldbackDelay, out var ans))
            {
                // The cast truncates toward zero after scaling, so 1.27 goes out as 12 and reads
                // back as 1.2. If the text does not parse, nothing is sent.
                int input = (int)(ans * ConverFromGENToSCPIScale);
                Programming.SetOUTPutPROTectionFOLDbackDELay(input.ToString(), GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }

        /// <summary>
        /// A null answer, a non-set message or a rejected set ends here without feedback.
        /// </summary>
        private void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        // Acceptance is confirmed with the foldback delay query, as polling
                        // also uses; both answers feed the same update.
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                    else { }
                }
            }
        }
        #endregion

        #region Local Logic
        private void TimerFunction(object a)
        {
            if (HasAllQueriesReceived)
            {
                HasAllQueriesReceived = false;

                // The four queries go out in this order with non-interactive options, and each
                // answer is routed to its own update method.
                Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateProgUVL));
                Programming.QueryOUTPutPROTectionFOLDback(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode));
                Programming.QueryVOLTagePROTectionLEVel(GetNonInteractiveMsgOptin(UpdateProgOVP));
            }
        }

        protected void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitFoldbackDelay = teleAnswer.GetAnswer();
                if (double.TryParse(waitFoldbackDelay, out var currentFoldbackDelay))
                {
                    // Divides the device integer by ten, so an answer of 255 becomes "25.5"; a
                    // non-numeric answer leaves the previous value showing.
                    ProgFoldbackDelay = (currentFoldbackDelay / ConverFromGENToSCPIScale).ToString();
                }
            }
        }

        protected override void InitialClass()
        {
            base.InitialClass();

            // Hands Validation to the base through AddValidationDelegate and shows the delay row
            // for this variant.
            AddValidationDelegate(Validation);
            FoldbackDelayVisibility = Visibility.Visible;
        }
        #endregion
    }
}
