/*
 * Backs a WPF analog programming panel for a power supply. Bindable properties hold the displayed
 * device state plus enable and visibility flags, and relay commands send set commands through
 * Programming. Each set command passes a callback built by GetInteractiveMsgOptin; the callback
 * inspects the ReceivedSetMessage and, depending on the feature, issues a query whose Update
 * method writes the answer back into the bound properties. External voltage and current mode
 * changes first await ClearSystemError, and the requested mode code stays in a field until the
 * device accepts it. InitialClass sets the starting enable and visibility state, and
 * InitializeViewModel registers the range check for the PS_OK delay input.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.AnalogPrograming.GenesysPlus
{
    /// <summary>
    /// Extends the base Genesys+ analog programming view model with ENA, ENA polarity, external
    /// current limit and PS_OK delay controls, and overrides the six external mode commands.
    /// </summary>
    internal abstract class FullBaseGenesysPlusAnalogProgramingViewModel : BaseGenesysPlusAnalogProgramingViewModel
    {
        private bool currentExternalLimit;
        /// <summary>
        /// Like every property in this class, the setter raises OnPropertyChanged on each
        /// assignment, even when the value has not changed. UpdateCurrentExternalLimitState writes
        /// it from query answers.
        /// </summary>
        public bool CurrentExternalLimit
        {
            get => currentExternalLimit;
            set
            {
                currentExternalLimit = value;
                OnPropertyChanged(nameof(CurrentExternalLimit));
            }
        }

        /// <summary>
        /// Gates the external limit toggle: CurrentExternalLimitExecute clears it before sending,
        /// and the set callback restores it when an answer arrives.
        /// </summary>
        private bool currentExternalLimitEnable;
        public bool CurrentExternalLimitEnable
        {
            get => currentExternalLimitEnable;
            set
            {
                currentExternalLimitEnable = value;
                OnPropertyChanged(nameof(CurrentExternalLimitEnable));
            }
        }

        private Visibility externalLimitVisibility;
        public Visibility ExternalLimitVisibility
        {
            get => externalLimitVisibility;
            set
            {
                externalLimitVisibility = value;
                OnPropertyChanged(nameof(ExternalLimitVisibility));
            }
        }

        private bool eNA;     // QueryOUTPutENA
        /// <summary>
        /// ENAExecute reads this to choose the value it sends, and UpdateENAState writes it from
        /// query answers.
        /// </summary>
        public bool ENA
        {
            get => eNA;
            set
            {
                eNA = value;
                OnPropertyChanged(nameof(ENA));
            }
        }
        /// <summary>
        /// Cleared while an ENA set request is outstanding; InitialClass starts it at the
        /// connection state.
        /// </summary>
        private bool eNAEnable;
        public bool ENAEnable
        {
            get => eNAEnable;
            set
            {
                eNAEnable = value;
                OnPropertyChanged(nameof(ENAEnable));
            }
        }

        // ENA polarity
        private bool eNAPolREV;
        /// <summary>
        /// REV and NORM are two separate flags, one per choice; UpdateENAPol sets whichever one
        /// matches the device answer to true.
        /// </summary>
        public bool ENAPolREV
        {
            get => eNAPolREV;
            set
            {
                eNAPolREV = value;
                OnPropertyChanged(nameof(ENAPolREV));
            }
        }
        private bool eNAPolNORM;
        public bool ENAPolNORM
        {
            get => eNAPolNORM;
            set
            {
                eNAPolNORM = value;
                OnPropertyChanged(nameof(ENAPolNORM));
            }
        }

        /// <summary>
        /// Cleared by either polarity command before sending, and restored in
        /// IsSetOUTPutENAPOLarityAccepted.
        /// </summary>
        private bool eNAPolEnable;
        public bool ENAPolEnable
        {
            get => eNAPolEnable;
            set
            {
                eNAPolEnable = value;
                OnPropertyChanged(nameof(ENAPolEnable));
            }
        }

        private Visibility enableModeVisibility;
        public Visibility EnableModeVisibility
        {
            get => enableModeVisibility;
            set
            {
                enableModeVisibility = value;
                OnPropertyChanged(nameof(EnableModeVisibility));
            }
        }

        /* PSOK delay */
        private string inputPSOKDelay; // Used by the NumericTextBox to receive the input from the user.
        public string InputPSOKDelay
        {
            get => inputPSOKDelay;
            set
            {
                inputPSOKDelay = value;
                OnPropertyChanged(nameof(InputPSOKDelay));
            }
        }
        private string progPSOKDelay; // Used by the NumericTextBox to show the values received from the programing.
        public string ProgPSOKDelay
        {
            get => progPSOKDelay;
            set
            {
                progPSOKDelay = value;
                OnPropertyChanged(nameof(ProgPSOKDelay));
            }
        }

        /// <summary>
        /// Inclusive bounds used by Validation: 0.0 and 10.0 pass, while 10.5 returns the range
        /// warning.
        /// </summary>
        private readonly double MinPSOKDelay = 0.0;
        private readonly double MaxPSOKDelay = 10.0;

        public string InputPSOKDelayWatermark => "Set PS_OK delay";

        private Visibility pSOKDelayVisibility;
        public Visibility PSOKDelayVisibility
        {
            get => pSOKDelayVisibility;
            set
            {
                pSOKDelayVisibility = value;
                OnPropertyChanged(nameof(PSOKDelayVisibility));
            }
        }


        /// <summary>
        /// Pending code shared by the three voltage mode commands. An Execute method sets it to
        /// "0", "1" or "2", the matching Send method reads it, and it is cleared to null only after
        /// the device accepts the set.
        /// </summary>
        private string TempExternalVoltageModeParmeterState = null;
        private ICommand voltageDIGExternalModeChangedCommand;
        /// <summary>
        /// Created on first read and reused afterwards, as every command in this class is.
        /// </summary>
        public override ICommand VoltageDIGExternalModeChangedCommand
        {
            get
            {
                if (voltageDIGExternalModeChangedCommand == null)
                {
                    voltageDIGExternalModeChangedCommand = new RelayCommand(VoltageDIGExternalModeChangedExecute);
                }
                return voltageDIGExternalModeChangedCommand;
            }
        }
        private void VoltageDIGExternalModeChangedExecute(object a)
        {
            
            // The send method takes no argument and reads the code from this field, which lets the
            // set callback pass the same method to WhichAdvancedFunctionIsOn.
            TempExternalVoltageModeParmeterState = "0";
            SendVoltageModeDigital();
        }
        /// <summary>
        /// Acceptance clears the pending code. A rejected ReceivedSetMessage hands
        /// SendVoltageModeDigital to WhichAdvancedFunctionIsOn with AnalogProgramming, while the
        /// code is still held. A null answer or any other message type skips both branches.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEDigitalAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendVoltageModeDigital, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            // Runs for every outcome, including a null answer, so the displayed voltage mode is
            // refreshed from the device whether or not the change took effect.
            Programming.QueryVOLTageEXTernalMODE(GetInteractiveMsgOptin(UpdateVoltageExternalMode));
        }
        /// <summary>
        /// Declared async void, so callers do not wait for it. The set is sent only when the
        /// awaited ClearSystemError result is true; otherwise nothing goes out and the pending code
        /// stays set.
        /// </summary>
        private async void SendVoltageModeDigital()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEDigitalAccepted));
            }
        }


        private ICommand voltageVOLExternalModeChangedCommand;
        public override ICommand VoltageVOLExternalModeChangedCommand
        {
            get
            {
                if (voltageVOLExternalModeChangedCommand == null)
                {
                    voltageVOLExternalModeChangedCommand = new RelayCommand(VoltageVOLExternalModeChangedExecute);
                }
                return voltageVOLExternalModeChangedCommand;
            }
        }
        private void VoltageVOLExternalModeChangedExecute(object a)
        {
            // Code "1" follows the same send, accept and requery path as the digital command.
            TempExternalVoltageModeParmeterState = "1";
            SendVoltageModeVoltage();
        }
        /// <summary>
        /// Same handling as the digital case, except that SendVoltageModeVoltage is the method
        /// passed on rejection.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEVoltageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendVoltageModeVoltage, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryVOLTageEXTernalMODE(GetInteractiveMsgOptin(UpdateVoltageExternalMode));
        }
        private async void SendVoltageModeVoltage()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEVoltageAccepted));
            }
        }


        private ICommand voltageRESExternalModeChangedCommand;
        public override ICommand VoltageRESExternalModeChangedCommand
        {
            get
            {
                if (voltageRESExternalModeChangedCommand == null)
                {
                    voltageRESExternalModeChangedCommand = new RelayCommand(VoltageRESExternalModeChangedExecute);
                }
                return voltageRESExternalModeChangedCommand;
            }
        }
        private void VoltageRESExternalModeChangedExecute(object a)
        {
            // Code "2" follows the same path, using the resistance send method and callback.
            TempExternalVoltageModeParmeterState = "2";
            SendVoltageModeResistance();
        }
        /// <summary>
        /// Same handling as the digital case, except that SendVoltageModeResistance is the method
        /// passed on rejection.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEResistanceAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendVoltageModeResistance, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }   
            Programming.QueryVOLTageEXTernalMODE(GetInteractiveMsgOptin(UpdateVoltageExternalMode));
        }
        private async void SendVoltageModeResistance()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetInteractiveMsgOptin(IsSetVOLTageEXTernalMODEResistanceAccepted));
            }
        }

        /// <summary>
        /// Pending code for the three current mode commands. It is separate from the voltage field,
        /// so a pending voltage code and a pending current code are held independently.
        /// </summary>
        private string TempExternalCurentModeParmeterState = null;
        private ICommand currentDIGExternalModeChangedCommand;
        public override ICommand CurrentDIGExternalModeChangedCommand
        {
            get
            {
                if (currentDIGExternalModeChangedCommand == null)
                {
                    currentDIGExternalModeChangedCommand = new RelayCommand(CurrentDIGExternalModeChangedExecute);
                }
                return currentDIGExternalModeChangedCommand;
            }
        }
        private void CurrentDIGExternalModeChangedExecute(object a)
        {
            
            TempExternalCurentModeParmeterState = "0";
            SendCurrentModeDigital();
        }
        /// <summary>
        /// Mirrors the voltage handling. Acceptance clears the current mode code, rejection hands
        /// SendCurrentModeDigital to WhichAdvancedFunctionIsOn, and the current external mode is
        /// queried in every case.
        /// </summary>
        private void IsSetCURRentEXTernalMODEDigitalAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeDigital, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetInteractiveMsgOptin(UpdateCurrentExternalMode));
        }
        /// <summary>
        /// Sends only when the awaited ClearSystemError result is true.
        /// </summary>
        private async void SendCurrentModeDigital()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEDigitalAccepted));
            }
        }


        private ICommand currentVOLExternalModeChangedCommand;
        public override ICommand CurrentVOLExternalModeChangedCommand
        {
            get
            {
                if (currentVOLExternalModeChangedCommand == null)
                {
                    currentVOLExternalModeChangedCommand = new RelayCommand(CurrentVOLExternalModeChangedExecute);
                }
                return currentVOLExternalModeChangedCommand;
            }
        }
        private void CurrentVOLExternalModeChangedExecute(object a)
        {
            TempExternalCurentModeParmeterState = "1";
            SendCurrentModeVoltage();
        }
        /// <summary>
        /// Same handling as the digital current case, with SendCurrentModeVoltage passed on
        /// rejection.
        /// </summary>
        private void IsSetCURRentEXTernalMODEVoltageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeVoltage, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetInteractiveMsgOptin(UpdateCurrentExternalMode));
        }
        private async void SendCurrentModeVoltage()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEVoltageAccepted));
            }
        }


        private ICommand currentRESExternalModeChangedCommand;
        public override ICommand CurrentRESExternalModeChangedCommand
        {
            get
            {
                if (currentRESExternalModeChangedCommand == null)
                {
                    currentRESExternalModeChangedCommand = new RelayCommand(CurrentRESExternalModeChangedExecute);
                }
                return currentRESExternalModeChangedCommand;
            }
        }
        private void CurrentRESExternalModeChangedExecute(object a)
        {
            TempExternalCurentModeParmeterState = "2";
            SendCurrentModeResistance();
        }
        /// <summary>
        /// Same handling as the digital current case, with SendCurrentModeResistance passed on
        /// rejection.
        /// </summary>
        private void IsSetCURRentEXTernalMODEResistanceAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeResistance, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetInteractiveMsgOptin(UpdateCurrentExternalMode));
        }
        private async void SendCurrentModeResistance()
        {
            bool IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetInteractiveMsgOptin(IsSetCURRentEXTernalMODEResistanceAccepted));
            }
        }


        /* Enable */

        private ICommand eNACommand;
        public ICommand ENACommand
        {
            get
            {
                if (eNACommand == null)
                {
                    eNACommand = new RelayCommand(ENAExecute);
                }
                return eNACommand;
            }
        }
        /// <summary>
        /// Sends the opposite of the displayed ENA state: false sends On and true sends Off.
        /// ENAEnable is cleared before the send and restored in IsSetOUTPutENAAccepted.
        /// </summary>
        private void ENAExecute(object a)
        {
            MessageOptions options = GetInteractiveMsgOptin(IsSetOUTPutENAAccepted);
            ENAEnable = false;
            if (ENA == false)
            {
                Programming.SetOUTPutENA(On, options);
            }
            else
            {
                Programming.SetOUTPutENA(Off, options);
            }
        }
        /// <summary>
        /// Any ReceivedSetMessage, accepted or not, triggers a requery of ENA so the toggle shows
        /// the device state. ENAEnable is restored even for a null answer or another message type.
        /// </summary>
        private void IsSetOUTPutENAAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                    }
                    Programming.QueryOUTPutENA(GetInteractiveMsgOptin(UpdateENAState));
                }
            }
            ENAEnable = true;
        }


        private ICommand eNAPolREVChangedCommand;
        public ICommand ENAPolREVChangedCommand
        {
            get
            {
                if (eNAPolREVChangedCommand == null)
                {
                    eNAPolREVChangedCommand = new RelayCommand(ENAPolREVChangedExecute);
                }
                return eNAPolREVChangedCommand;
            }
        }
        /// <summary>
        /// Acts only when ENAPolREV is already true, so nothing is sent while the flag is false. It
        /// sends the integer form "0" and disables the polarity controls until the answer arrives.
        /// </summary>
        private void ENAPolREVChangedExecute(object a)
        {
            if (ENAPolREV == true)
            {
                ENAPolEnable = false;
                Programming.SetOUTPutENAPOLarity(ENAPolREVByInt, GetInteractiveMsgOptin(IsSetOUTPutENAPOLarityAccepted));
            }
        }

        private ICommand eNAPolNORMChangedCommand;
        public ICommand ENAPolNORMChangedCommand
        {
            get
            {
                if (eNAPolNORMChangedCommand == null)
                {
                    eNAPolNORMChangedCommand = new RelayCommand(ENAPolNORMChangedExecute);
                }
                return eNAPolNORMChangedCommand;
            }
        }
        /// <summary>
        /// Same as the REV case, but sends ENAPolNORMByInt, "1".
        /// </summary>
        private void ENAPolNORMChangedExecute(object a)
        {
            if (ENAPolNORM == true)
            {
                ENAPolEnable = false;
                Programming.SetOUTPutENAPOLarity(ENAPolNORMByInt, GetInteractiveMsgOptin(IsSetOUTPutENAPOLarityAccepted));
            }
        }

        /// <summary>
        /// Polarity is requeried only when the set is accepted; ENAPolEnable is restored whatever
        /// the answer.
        /// </summary>
        private void IsSetOUTPutENAPOLarityAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutENAPOLarity(GetInteractiveMsgOptin(UpdateENAPol));
                    }
                }
            }
            ENAPolEnable = true;
        }


        private ICommand currentExternalLimitCommand;
        public ICommand CurrentExternalLimitCommand
        {
            get
            {
                if (currentExternalLimitCommand == null)
                {
                    currentExternalLimitCommand = new RelayCommand(CurrentExternalLimitExecute);
                }
                return currentExternalLimitCommand;
            }
        }
        /// <summary>
        /// Same toggle rule as ENAExecute: a false CurrentExternalLimit sends On and a true one
        /// sends Off. The control is disabled before the request is built.
        /// </summary>
        private void CurrentExternalLimitExecute(object a)
        {
            CurrentExternalLimitEnable = false;
            MessageOptions options = GetInteractiveMsgOptin(IsSetCURRentEXTernalLIMitAccepted);
            if (CurrentExternalLimit == false)
            {
                Programming.SetCURRentEXTernalLIMit(On, options);
            }
            else
            {
                Programming.SetCURRentEXTernalLIMit(Off, options);
            }
        }
        /// <summary>
        /// Unlike the ENA callback, this requeries the limit state only when the set is accepted.
        /// The control is re-enabled in all cases.
        /// </summary>
        private void IsSetCURRentEXTernalLIMitAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        Programming.QueryCURRentEXTernalLIMit(GetInteractiveMsgOptin(UpdateCurrentExternalLimitState));
                    }
                }
            }
            CurrentExternalLimitEnable = true;
        }

        /* PSOK delay */
        private ICommand setPSOKDelayCommand;
        public ICommand SetPSOKDelayCommand
        {
            get
            {
                if (setPSOKDelayCommand == null)
                {
                    setPSOKDelayCommand = new RelayCommand(SetPSOKDelayExecute);
                }
                return setPSOKDelayCommand;
            }
        }
        /// <summary>
        /// Sends the input text as typed, so a MAX or MIN token that Validation allows reaches the
        /// device unchanged.
        /// </summary>
        private void SetPSOKDelayExecute(object a)
        {
            Programming.SetSYSTemPSOKDELay(InputPSOKDelay, GetInteractiveMsgOptin(IsSetSYSTemPSOKDELayAccepted));
        }
        /// <summary>
        /// Queries the delay back into ProgPSOKDelay only after an accepted set. Unlike the other
        /// callbacks, this one touches no enable flag.
        /// </summary>
        private void IsSetSYSTemPSOKDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage msg)
                {
                    if (msg.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemPSOKDELay(GetInteractiveMsgOptin(UpdateProgPSOKDelay));
                    }
                }
            }
        }

        #region Update functions
        /// <summary>
        /// Lowercases the answer, then maps On or "1" to true and Off or "0" to false. Only the
        /// answer is lowercased, so On and Off match only if they are already lowercase. Blank
        /// answers and any other text leave ENA unchanged.
        /// </summary>
        protected void UpdateENAState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage msg)
            {
                string s = msg.GetAnswer();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    s = s.ToLower();
                    if ((s == On) || (s == "1"))
                    {
                        ENA = true;
                    }
                    else if ((s == Off) || (s == "0"))
                    {
                        ENA = false;
                    }
                }

            }
        }
        /// <summary>
        /// Compares the lowercased answer with the lowercased text forms or the integer forms:
        /// "rev" or "0" sets ENAPolREV, and "norm" or "1" sets ENAPolNORM. Only the matching flag
        /// is written; a null answer or unmatched text changes nothing.
        /// </summary>
        protected void UpdateENAPol(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage msg)
            {
                string s = msg.GetAnswer();
                if (s != null)
                {
                    s = s.ToLower();
                    if (s == ENAPolREVByTxt.ToLower() || s == ENAPolREVByInt)
                    {
                        ENAPolREV = true;
                    }
                    else if (s == ENAPolNORMByTxt.ToLower() || s == ENAPolNORMByInt)
                    {
                        ENAPolNORM = true;
                    }
                }
            }
        }
        /// <summary>
        /// Same mapping as UpdateENAState, applied to the external current limit. Empty answers are
        /// ignored, while a whitespace-only answer is lowercased and matches nothing.
        /// </summary>
        protected void UpdateCurrentExternalLimitState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage msg)
            {
                string s = msg.GetAnswer();
                if (!String.IsNullOrEmpty(s))
                {
                    s = s.ToLower();
                    if ((s == On) || (s == "1"))
                    {
                        CurrentExternalLimit = true;
                    }
                    else if ((s == Off) || (s == "0"))
                    {
                        CurrentExternalLimit = false;
                    }
                }
            }
        }
        /// <summary>
        /// Updates the shown delay only when the answer parses and differs numerically from the
        /// current text. For example, shown "2.5" and answer "2.50" parse equal, so no assignment
        /// and no change notification follow. An unparseable ProgPSOKDelay, such as null at the
        /// start, is always replaced.
        /// </summary>
        protected void UpdateProgPSOKDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage msg)
            {
                string s = msg.GetAnswer();
                double d;

                if (Double.TryParse(s, out d))
                {
                    double old;
                    if (Double.TryParse(ProgPSOKDelay, out old))
                    {
                        if (old != d)
                        {
                            ProgPSOKDelay = s;
                        }
                    }
                    else
                    {
                        ProgPSOKDelay = s;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The integer forms are sent by the polarity commands and also accepted in answers; the
        /// text forms below are used only to match answers.
        /// </summary>
        const string ENAPolREVByInt = "0";
        const string ENAPolNORMByInt = "1";

        const string ENAPolREVByTxt = "REV";
        const string ENAPolNORMByTxt = "NORM";


        /// <summary>
        /// Base setup runs first. The ENA and polarity controls follow the connection state, the
        /// external limit control starts enabled regardless, and all three sections are made
        /// visible.
        /// </summary>
        protected override void InitialClass(bool ConnectionState)
        {
            base.InitialClass(ConnectionState);

            ENAPolEnable = ConnectionState;
            ENAEnable = ConnectionState;
            CurrentExternalLimitEnable = true;

            ExternalLimitVisibility = Visibility.Visible;
            EnableModeVisibility = Visibility.Visible;
            PSOKDelayVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Registers Validation only after base initialization has completed.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            AddValidationDelegate(Validation);
        }

        /// <summary>
        /// Returns an error text for InputPSOKDelay, and null for other columns or valid input.
        /// Empty input passes, and a number outside 0 to 10, such as "12", gets the range warning.
        /// Non-numeric text passes only if it lowercases to MaxParameterPrefix or
        /// MinParameterPrefix while the language is SCPI; otherwise it gets the numbers-only
        /// warning.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputPSOKDelay))
            {
                if (string.IsNullOrEmpty(InputPSOKDelay))
                {
                    return null;
                }
                double input;
                if (Double.TryParse(InputPSOKDelay, out input))
                {
                    if (input < MinPSOKDelay || input > MaxPSOKDelay)
                    {
                        return UserWarnings.PSOKDelayRangeOf + MinPSOKDelay.ToString() + " ~ " + MaxPSOKDelay.ToString();
                    }
                }
                else
                {
                    if (((InputPSOKDelay?.ToLower() == MaxParameterPrefix)
                        || (InputPSOKDelay?.ToLower() == MinParameterPrefix)) 
                        && Programming.GetLanguage() == ELanguage.SCPI)
                    {
                        return null;
                    }
                    else
                    {
                        return UserWarnings.NumbersOnlyMessage;
                    }
                }
            }
            return null;
        }

    }
}
