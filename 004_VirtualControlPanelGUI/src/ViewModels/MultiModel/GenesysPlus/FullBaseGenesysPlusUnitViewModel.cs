/*
 * Connects a Genesys Plus unit view to its device for three groups of settings: analog
 * programming, protection, and the tail of the on-connect query batch. Each user action sends a
 * set command through Programming and names a reply callback; most callbacks then send a query
 * whose reply refreshes a bound property. The external-mode commands first drain the device error
 * queue through ClearSystemError, and only send when it ends empty. When the device rejects a
 * mode, a chain of queries looks for a conflicting advanced function, offers to switch it off, and
 * then re-sends the stored mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.CrossPlatform.Delegates;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Models.DeviceTable;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.MultiModel.GenesysPlus
{
    /// <summary>
    /// Builds on the base unit view model: it adds protection delay inputs, analog programming
    /// controls and five more fault labels, and overrides the initialisation hooks. The three
    /// private flags below are shared between ClearSystemError and its reply callback, so the drain
    /// logic depends on them.
    /// </summary>
    internal abstract class FullBaseGenesysPlusUnitViewModel : BaseGenesysPlusUnitViewModel
    {
        #region Constants Definitions

        /// <summary>
        /// Parameters sent to the device for enable polarity. UpdateENAPol also accepts them back,
        /// together with the lowercased text forms below.
        /// </summary>
        private const string ENAPolREVByInt = "0";
        private const string ENAPolNORMByInt = "1";
        private const string ENAPolREVByTxt = "REV";
        private const string ENAPolNORMByTxt = "NORM";
        /// <summary>
        /// Lowercase text that QuerySYSTemERRorCallback looks for anywhere in a lowercased reply to
        /// decide that the error queue is empty.
        /// </summary>
        private const string NoErrorMessage = "no error";

        #endregion

        #region Members Definitions

        /// <summary>
        /// Written by QuerySYSTemERRorCallback and read by the polling loop in ClearSystemError.
        /// SystErrorAnswerd ends the wait for one reply, AbortSystErrorClear makes the drain return
        /// false, and IsErrorQueueEmpty makes it return true.
        /// </summary>
        private bool AbortSystErrorClear;
        private bool SystErrorAnswerd;
        private bool IsErrorQueueEmpty;

        #region Field Registers

        /// <summary>
        /// Inclusive range that Validation enforces for InputUVLDelay, for example 25.6 is rejected
        /// and 25.5 passes.
        /// </summary>
        private readonly double MinUVLDelay = 0.1;

        private readonly double MaxUVLDelay = 25.5;

        #endregion

        /// <summary>
        /// Inclusive range that Validation enforces for InputPSOKDelay, so 0 and 10 both pass.
        /// </summary>
        private readonly double MinPSOKDelay = 0.0;
        private readonly double MaxPSOKDelay = 10.0;

        /// <summary>
        /// Cache behind Faults, built on the first read and reused on every later read.
        /// </summary>
        private IEnumerable<Tuple<int, string>> faults;        

        /// <summary>
        /// Protected index values that pair with the message texts below in the Faults list, next
        /// to the index values the base class supplies.
        /// </summary>
        protected int PACKIndexRegister = 10;
        protected int GERRIndexRegister = 11;
        protected int PERRIndexRegister = 12;
        protected int PWSIndexRegister = 13;
        protected int CWTIndexRegister = 15;

        /// <summary>
        /// Display texts for the five fault entries this class adds to the Faults list.
        /// </summary>
        private string PACKMessageRegister = "Parallel Acknowledge";
        private string GERRMessageRegister = "General Error";
        private string PERRMessageRegister = "Parallel Error";
        private string PWSMessageRegister = "Parallel Wait Slave";
        private string CWTMessageRegister = "Comm. Watchdog Timeout";

        #region Analog Programming Members

        /// <summary>
        /// Mode parameter ("0", "1" or "2") kept between the user's click and the device's
        /// acceptance, so a retry after an advanced function is switched off re-sends the same
        /// value. It is set to null once the device accepts it.
        /// </summary>
        private string TempExternalVoltageModeParmeterState;
        private string TempExternalCurentModeParmeterState;

        private ICommand voltageDIGExternalModeChangedCommand;
        private ICommand voltageVOLExternalModeChangedCommand;
        private ICommand voltageRESExternalModeChangedCommand;

        private ICommand currentDIGExternalModeChangedCommand;
        private ICommand currentVOLExternalModeChangedCommand;
        private ICommand currentRESExternalModeChangedCommand;

        private ICommand eNACommand;
        private ICommand eNAPolREVChangedCommand;
        private ICommand eNAPolNORMChangedCommand;

        private ICommand currentExternalLimitCommand;

        private ICommand setPSOKDelayCommand;

        #endregion

        #region Protection Members             

        private ICommand setUVLDelayCommand;

        private ICommand clearFaultsCommand;

        private string inputUVLDelay;
        private string progUVLDelay;
        private Visibility uVLDelayVisibility;
        private Visibility clearFaultsVisibility;        

        #endregion

        #region Analog Programming Members

        private bool currentExternalLimit;
        private bool currentExternalLimitEnable;
        private Visibility externalLimitVisibility;

        private bool eNA;
        private bool eNAEnable;

        private bool eNAPolREV;
        private bool eNAPolNORM;
        private bool eNAPolEnable;
        private Visibility enableModeVisibility;

        private string inputPSOKDelay;
        private string progPSOKDelay;
        private Visibility pSOKDelayVisibility;

        // Generic Advanced Function Handler

        private EAdvancedFunction SelectedFunction;

        /// <summary>
        /// SelectedFunction is the function the user tried to turn on, and AdvancedFunctionCallback
        /// is the send method to re-run after a conflicting function is switched off. Both are set
        /// by WhichAdvancedFunctionIsOn and read along the query chain. The callback is cleared
        /// only after it runs.
        /// </summary>
        private AdvancedFunctionCallback AdvancedFunctionCallback;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Registers Validation with the base validation, so the binding layer can ask for an error
        /// text by property name.
        /// </summary>
        public FullBaseGenesysPlusUnitViewModel(IDevicePropModel DevicePropertiesExtended)
            : base(DevicePropertiesExtended)
        {
            AddValidationDelegate(Validation);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Extends the base fault list with five entries; each tuple pairs an index with the text
        /// shown for it. The list is handed over as-is, and UpdateFaults in the base class consumes
        /// the pairs.
        /// </summary>
        protected override IEnumerable<Tuple<int, string>> Faults
        {
            get
            {
                // Lazy build: the list is created once. Later changes to the index or message
                // fields do not reach an already built list.
                if (faults == null)
                {
                    faults = new List<Tuple<int, string>>
                        {
                                new Tuple<int, string>(
                                    ACIndexRegister,
                                    ACMessageRegister),
                                new Tuple<int, string>(
                                    OTPIndexRegister,
                                    OTPMessageRegister),
                                new Tuple<int, string>(
                                    FLDIndexRegister,
                                    FLDMessageRegister),
                                new Tuple<int, string>(
                                    OVPIndexRegister,
                                    OVPMessageRegister),
                                new Tuple<int, string>(
                                    SOIndexRegister,
                                    SOMessageRegister),
                                new Tuple<int, string>(
                                    OFFIndexRegister,
                                    OFFMessageRegister),
                                new Tuple<int, string>(
                                    ILCIndexRegister,
                                    ILCMessageRegister),
                                new Tuple<int, string>(
                                    UVPIndexRegister,
                                    UVPMessageRegister),

                                new Tuple<int, string>(
                                    POFFIndexRegister,
                                    POFFMessageRegister),
                                new Tuple<int, string>(
                                    PACKIndexRegister,
                                    PACKMessageRegister),
                                new Tuple<int, string>(
                                    GERRIndexRegister,
                                    GERRMessageRegister),
                                new Tuple<int, string>(
                                    PERRIndexRegister,
                                    PERRMessageRegister),
                                new Tuple<int, string>(
                                    PWSIndexRegister,
                                    PWSMessageRegister),
                                new Tuple<int, string>(
                                    CWTIndexRegister,
                                    CWTMessageRegister)
                        };
                }

                return faults;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Returns a warning text for an invalid input, or null when the input is accepted or the
        /// property is not one of the two delay inputs.
        /// </summary>
        private string Validation(string columnName)
        {
            if (columnName == nameof(InputUVLDelay))
            {
                // An empty box counts as valid, so clearing the field shows no warning.
                if (string.IsNullOrEmpty(InputUVLDelay))
                {
                    return null;
                }
                // In SCPI mode the min and max keywords are accepted as typed, before any number
                // parsing. MaxParameterPrefix and MinParameterPrefix come from the base class and
                // are compared with the lowercased input.
                if ((InputUVLDelay?.ToLower() == MaxParameterPrefix ||
                    InputUVLDelay?.ToLower() == MinParameterPrefix) &&
                    Language == ELanguage.SCPI)
                {
                    return null;
                }
                // For example "30" parses to 30, which is above 25.5, so the range warning is
                // returned; "abc" fails to parse and gets the numbers-only warning.
                if (double.TryParse(InputUVLDelay, out double s))
                {
                    if ((s < MinUVLDelay) || (s > MaxUVLDelay))
                    {
                        return UserWarnings.UVPDelayRangeOf + MinUVLDelay + " ~ " + MaxUVLDelay;
                    }
                }
                else
                {
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            else if (columnName == nameof(InputPSOKDelay))
            {
                // Same rules as the UVL branch, with the 0 to 10 range.
                if (string.IsNullOrEmpty(InputPSOKDelay))
                {
                    return null;
                }
                // Unlike the UVL branch, the parse is tried first and the SCPI min/max keywords
                // are checked only when parsing fails; the result for those inputs is the same.
                if (double.TryParse(InputPSOKDelay, out double s))
                {
                    if ((s < MinPSOKDelay) || (s > MaxPSOKDelay))
                    {
                        return UserWarnings.PSOKDelayRangeOf + MinPSOKDelay + " ~ " + MaxPSOKDelay;
                    }
                }
                else
                {
                    if ((InputPSOKDelay?.ToLower() == MaxParameterPrefix ||
                        InputPSOKDelay?.ToLower() == MinParameterPrefix) &&
                        Language == ELanguage.SCPI)
                    {
                        return null;
                    }
                    return UserWarnings.NumbersOnlyMessage;
                }
            }
            // Reached by any other property name and by numbers inside the range.
            return null;
        }

        #endregion

        #region Commands Handlers

        #region Analog Programming

        public override ICommand VoltageDIGExternalModeChangedCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same command
                // instance.
                return voltageDIGExternalModeChangedCommand ?? (voltageDIGExternalModeChangedCommand = new RelayCommand(VoltageDIGExternalModeChangedExecute));
            }
        }

        /// <summary>
        /// The digital, voltage and resistance variants all follow the same flow: store "0", "1" or
        /// "2" as the pending voltage mode, then send it through the matching Send method.
        /// </summary>
        private void VoltageDIGExternalModeChangedExecute(object a)
        {
            TempExternalVoltageModeParmeterState = "0";
            SendVoltageModeDigital();
        }

        /// <summary>
        /// Reply handler for the digital voltage mode. On acceptance the pending value is dropped.
        /// On rejection the advanced-function check starts, with SendVoltageModeDigital as the
        /// retry.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEDigitalAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        // The pending value is still held here, so the retry re-sends the mode the
                        // user picked after the conflicting function is switched off.
                        WhichAdvancedFunctionIsOn(SendVoltageModeDigital, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            // Runs for every reply, including null and rejected ones, so the mode selector always
            // returns to what the device actually reports.
            Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
        }

        /// <summary>
        /// async void because it is called from a command and from the advanced-function retry, and
        /// neither waits for it.
        /// </summary>
        private async void SendVoltageModeDigital()
        {
            // The set is sent only after the device error queue has been read down to "no error".
            // If the drain aborts, nothing is sent and no mode query follows.
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEDigitalAccepted));
            }
        }

        public override ICommand VoltageVOLExternalModeChangedCommand
        {
            get
            {
                return voltageVOLExternalModeChangedCommand ?? (voltageVOLExternalModeChangedCommand = new RelayCommand(VoltageVOLExternalModeChangedExecute));
            }
        }

        private void VoltageVOLExternalModeChangedExecute(object a)
        {
            // Voltage-controlled variant: the pending value becomes "1".
            TempExternalVoltageModeParmeterState = "1";
            SendVoltageModeVoltage();
        }

        /// <summary>
        /// Same acceptance, retry and re-query flow as the digital handler, with
        /// SendVoltageModeVoltage as the retry.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEVoltageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendVoltageModeVoltage, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
        }

        /// <summary>
        /// Drains the error queue before sending the pending voltage mode, like
        /// SendVoltageModeDigital.
        /// </summary>
        private async void SendVoltageModeVoltage()
        {
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEVoltageAccepted));
            }
        }

        public override ICommand VoltageRESExternalModeChangedCommand
        {
            get
            {
                return voltageRESExternalModeChangedCommand ?? (voltageRESExternalModeChangedCommand = new RelayCommand(VoltageRESExternalModeChangedExecute));
            }
        }

        private void VoltageRESExternalModeChangedExecute(object a)
        {
            // Resistance-controlled variant: the pending value becomes "2".
            TempExternalVoltageModeParmeterState = "2";
            SendVoltageModeResistance();
        }

        /// <summary>
        /// Same flow again, with SendVoltageModeResistance as the retry.
        /// </summary>
        private void IsSetVOLTageEXTernalMODEResistanceAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalVoltageModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendVoltageModeResistance, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(UpdateVoltageExternalMode));
        }

        private async void SendVoltageModeResistance()
        {
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetVOLTageEXTernalMODE(TempExternalVoltageModeParmeterState, GetNonInteractiveMsgOptin(IsSetVOLTageEXTernalMODEResistanceAccepted));
            }
        }        

        public override ICommand CurrentDIGExternalModeChangedCommand
        {
            get
            {
                return currentDIGExternalModeChangedCommand ?? (currentDIGExternalModeChangedCommand = new RelayCommand(CurrentDIGExternalModeChangedExecute));
            }
        }

        /// <summary>
        /// Current-mode counterpart of the voltage commands. It uses
        /// TempExternalCurentModeParmeterState and the CURRent set and query commands, with "0" as
        /// the digital mode.
        /// </summary>
        private void CurrentDIGExternalModeChangedExecute(object a)
        {
            TempExternalCurentModeParmeterState = "0";
            SendCurrentModeDigital();
        }

        /// <summary>
        /// On rejection the same advanced-function chain runs, with SendCurrentModeDigital as the
        /// retry. Every reply ends with a current-mode re-query.
        /// </summary>
        private void IsSetCURRentEXTernalMODEDigitalAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeDigital, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
        }

        /// <summary>
        /// Sends the pending current mode only once the error queue drain reports empty.
        /// </summary>
        private async void SendCurrentModeDigital()
        {
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);       
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEDigitalAccepted));
            }
        }

        public override ICommand CurrentVOLExternalModeChangedCommand
        {
            get
            {
                return currentVOLExternalModeChangedCommand ?? (currentVOLExternalModeChangedCommand = new RelayCommand(CurrentVOLExternalModeChangedExecute));
            }
        }

        private void CurrentVOLExternalModeChangedExecute(object a)
        {
            // The pending current mode becomes "1".
            TempExternalCurentModeParmeterState = "1";
            SendCurrentModeVoltage();
        }

        /// <summary>
        /// Accept, retry and re-query flow for the voltage-controlled current mode.
        /// </summary>
        private void IsSetCURRentEXTernalMODEVoltageAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeVoltage, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
        }

        private async void SendCurrentModeVoltage()
        {
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEVoltageAccepted));
            }
        }

        public override ICommand CurrentRESExternalModeChangedCommand
        {
            get
            {
                return currentRESExternalModeChangedCommand ?? (currentRESExternalModeChangedCommand = new RelayCommand(CurrentRESExternalModeChangedExecute));
            }
        }

        private void CurrentRESExternalModeChangedExecute(object a)
        {
            // The pending current mode becomes "2".
            TempExternalCurentModeParmeterState = "2";
            SendCurrentModeResistance();
        }

        /// <summary>
        /// Accept, retry and re-query flow for the resistance-controlled current mode.
        /// </summary>
        private void IsSetCURRentEXTernalMODEResistanceAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        TempExternalCurentModeParmeterState = null;
                    }
                    else
                    {
                        WhichAdvancedFunctionIsOn(SendCurrentModeResistance, EAdvancedFunction.AnalogProgramming);
                    }
                }
            }
            Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(UpdateCurrentExternalMode));
        }

        private async void SendCurrentModeResistance()
        {
            var IsSystemErrorQueueEmpty = await ClearSystemError(null);
            if (IsSystemErrorQueueEmpty)
            {
                Programming.SetCURRentEXTernalMODE(TempExternalCurentModeParmeterState, GetNonInteractiveMsgOptin(IsSetCURRentEXTernalMODEResistanceAccepted));
            }
        }

        #region ENA

        public ICommand ENACommand
        {
            get
            {
                return eNACommand ?? (eNACommand = new RelayCommand(ENAExecute));
            }
        }

        /// <summary>
        /// Toggles the enable input: it sends the opposite of the ENA value the view currently
        /// shows.
        /// </summary>
        private void ENAExecute(object a)
        {
            var opt = GetNonInteractiveMsgOptin(IsSetOUTPutENAAccepted);
            // The toggle is disabled until IsSetOUTPutENAAccepted runs, which blocks a second
            // click while a set is still in flight.
            ENAEnable = false;
            if (!ENA)
            {
                Programming.SetOUTPutENA(On, opt);
            }
            else
            {
                Programming.SetOUTPutENA(Off, opt);
            }
        }

        /// <summary>
        /// Re-queries the enable state whether or not the device accepted the set, so a rejected
        /// toggle snaps back to the device value.
        /// </summary>
        private void IsSetOUTPutENAAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    MessageOptions msgOpt = GetNonInteractiveMsgOptin(UpdateENAState);
                    if (ans.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                    Programming.QueryOUTPutENA(msgOpt);
                }
            }
            // Runs even when the reply is null or is not a set reply, so the toggle never stays
            // disabled after a reply arrives.
            ENAEnable = true;
        }

        public ICommand ENAPolREVChangedCommand
        {
            get
            {
                return eNAPolREVChangedCommand ?? (eNAPolREVChangedCommand = new RelayCommand(ENAPolREVChangedExecute));
            }
        }

        /// <summary>
        /// The command fires when the REV radio button is clicked. It acts only when ENAPolREV is
        /// already true through the binding, so clicking an already selected option sends nothing.
        /// </summary>
        private void ENAPolREVChangedExecute(object a)
        {
            if (ENAPolREV)
            {
                ENAPolEnable = false;
                Programming.SetOUTPutENAPOLarity(ENAPolREVByInt, GetNonInteractiveMsgOptin(IsSetOUTPutENAPOLarityAccepted));
            }
        }       

        public ICommand ENAPolNORMChangedCommand
        {
            get
            {
                return eNAPolNORMChangedCommand ?? (eNAPolNORMChangedCommand = new RelayCommand(ENAPolNORMChangedExecute));
            }
        }

        /// <summary>
        /// NORM counterpart of the REV handler: it sends "1" when ENAPolNORM is true.
        /// </summary>
        private void ENAPolNORMChangedExecute(object a)
        {
            if (ENAPolNORM)
            {
                ENAPolEnable = false;
                Programming.SetOUTPutENAPOLarity(ENAPolNORMByInt, GetNonInteractiveMsgOptin(IsSetOUTPutENAPOLarityAccepted));
            }
        }

        /// <summary>
        /// Shared by both polarity commands. Only an accepted set triggers a polarity re-query; the
        /// polarity controls are enabled again on every reply.
        /// </summary>
        private void IsSetOUTPutENAPOLarityAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutENAPOLarity(GetNonInteractiveMsgOptin(UpdateENAPol));
                    }
                    else
                    {
                    }
                }
            }
            ENAPolEnable = true;
        }

        #endregion

        public ICommand CurrentExternalLimitCommand
        {
            get
            {
                return currentExternalLimitCommand ?? (currentExternalLimitCommand = new RelayCommand(CurrentExternalLimitExecute));
            }
        }

        /// <summary>
        /// Same toggle pattern as ENAExecute: it disables the control, then sends On if the limit
        /// shows off and Off if it shows on.
        /// </summary>
        private void CurrentExternalLimitExecute(object a)
        {
            var opt = GetNonInteractiveMsgOptin(IsSetCURRentEXTernalLIMitAccepted);
            CurrentExternalLimitEnable = false;
            if (!CurrentExternalLimit)
            {
                Programming.SetCURRentEXTernalLIMit(On, opt);
            }
            else
            {
                Programming.SetCURRentEXTernalLIMit(Off, opt);
            }
        }

        /// <summary>
        /// Refreshes CurrentExternalLimit only after an accepted set, then enables the control
        /// again for any reply.
        /// </summary>
        private void IsSetCURRentEXTernalLIMitAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        Programming.QueryCURRentEXTernalLIMit(GetNonInteractiveMsgOptin(UpdateCurrentExternalLimitState));
                    }
                    else
                    {
                    }
                }
            }
            CurrentExternalLimitEnable = true;
        }

        #endregion

        #region Protection

        public ICommand SetPSOKDelayCommand
        {
            get
            {
                return setPSOKDelayCommand ?? (setPSOKDelayCommand = new RelayCommand(SetPSOKDelayExecute));
            }
        }

        /// <summary>
        /// Sends the text exactly as typed; the range check in Validation only drives the warning
        /// shown in the view. An accepted set is followed by a query that refreshes ProgPSOKDelay.
        /// </summary>
        private void SetPSOKDelayExecute(object a)
        {
            Programming.SetSYSTemPSOKDELay(InputPSOKDelay, GetNonInteractiveMsgOptin(IsSetSYSTemPSOKDELayAccepted));
        }

        private void IsSetSYSTemPSOKDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        Programming.QuerySYSTemPSOKDELay(GetNonInteractiveMsgOptin(UpdateProgPSOKDelay));
                    }
                    else
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so a derived unit can supply its own command.
        /// </summary>
        public virtual ICommand SetUVLDelayCommand
        {
            get
            {
                return setUVLDelayCommand ?? (setUVLDelayCommand = new RelayCommand(SetUVLDelayExecute));
            }
        }

        /// <summary>
        /// Sends the typed UVL delay text. The reply handler is protected so an override can reuse
        /// it.
        /// </summary>
        protected virtual void SetUVLDelayExecute(object a)
        {
            Programming.SetVOLTagePROTectionLOWDELay(InputUVLDelay, GetNonInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
        }

        /// <summary>
        /// On acceptance it queries the delay back, so ProgUVLDelay shows the value the device
        /// actually holds.
        /// </summary>
        protected void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                        Programming.QueryVOLTagePROTectionLOWDELay(GetNonInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                    else
                    {
                    }
                }
            }
        }

        public ICommand ClearFaultsCommand
        {
            get
            {
                return clearFaultsCommand ?? (clearFaultsCommand = new RelayCommand(ClearFaultsExecute));
            }
        }

        /// <summary>
        /// Clears latched protection faults on the device. The reply is inspected but starts no
        /// follow-up query.
        /// </summary>
        private void ClearFaultsExecute(object a)
        {
            Programming.SetOUTPutPROTectionCLEar(GetNonInteractiveMsgOptin(IsSetOUTPutPROTectionCLEarAccepted));
        }

        private void IsSetOUTPutPROTectionCLEarAccepted(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedSetMessage ans)
                {
                    if (ans.IsCommandAccepted())
                    {
                    }
                    else
                    {
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Public Binding Properties

        #region Protection

        /// <summary>
        /// Text typed by the user. Validation checks it and SetUVLDelayExecute sends it.
        /// </summary>
        public string InputUVLDelay
        {
            get => inputUVLDelay;
            set
            {
                inputUVLDelay = value;
                OnPropertyChanged(nameof(InputUVLDelay));
            }
        }

        /// <summary>
        /// Last delay value read back from the device, filled by UpdateProgUVLDelay.
        /// </summary>
        public string ProgUVLDelay
        {
            get => progUVLDelay;
            set
            {
                progUVLDelay = value;
                OnPropertyChanged(nameof(ProgUVLDelay));
            }
        }

        public string InputUVLDelayWatermark => "Set UVP delay";

        public Visibility UVLDelayVisibility
        {
            get => uVLDelayVisibility;
            set
            {
                uVLDelayVisibility = value;
                OnPropertyChanged(nameof(UVLDelayVisibility));
            }
        }

        public Visibility ClearFaultsVisibility
        {
            get => clearFaultsVisibility;
            set
            {
                clearFaultsVisibility = value;
                OnPropertyChanged(nameof(ClearFaultsVisibility));
            }
        }

        #endregion

        #region Analog Programming

        public bool CurrentExternalLimit
        {
            get => currentExternalLimit;
            set
            {
                currentExternalLimit = value;
                OnPropertyChanged(nameof(CurrentExternalLimit));
            }
        }

        public bool CurrentExternalLimitEnable
        {
            get => currentExternalLimitEnable;
            set
            {
                currentExternalLimitEnable = value;
                OnPropertyChanged(nameof(CurrentExternalLimitEnable));
            }
        }

        public Visibility ExternalLimitVisibility
        {
            get => externalLimitVisibility;
            set
            {
                externalLimitVisibility = value;
                OnPropertyChanged(nameof(ExternalLimitVisibility));
            }
        }

        /// <summary>
        /// Device enable state as last reported by UpdateENAState; ENAExecute reads it to choose On
        /// or Off.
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
        /// Enables the enable toggle. It stays false from initialisation until the unit connects,
        /// and during each pending set.
        /// </summary>
        public bool ENAEnable
        {
            get => eNAEnable;
            set
            {
                eNAEnable = value;
                OnPropertyChanged(nameof(ENAEnable));
            }
        }

        /// <summary>
        /// Radio-button pair for enable polarity. UpdateENAPol sets only the reported one to true
        /// and leaves the other unchanged.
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
        /// Gates both polarity buttons while a polarity set is pending, and before connection.
        /// </summary>
        public bool ENAPolEnable
        {
            get => eNAPolEnable;
            set
            {
                eNAPolEnable = value;
                OnPropertyChanged(nameof(ENAPolEnable));
            }
        }

        public Visibility EnableModeVisibility
        {
            get => enableModeVisibility;
            set
            {
                enableModeVisibility = value;
                OnPropertyChanged(nameof(EnableModeVisibility));
            }
        }

        /// <summary>
        /// PS_OK delay text typed by the user, checked by Validation against 0 to 10.
        /// </summary>
        public string InputPSOKDelay
        {
            get => inputPSOKDelay;
            set
            {
                inputPSOKDelay = value;
                OnPropertyChanged(nameof(InputPSOKDelay));
            }
        }

        public string ProgPSOKDelay
        {
            get => progPSOKDelay;
            set
            {
                progPSOKDelay = value;
                OnPropertyChanged(nameof(ProgPSOKDelay));
            }
        }

        public string InputPSOKDelayWatermark => "Set PS_OK delay";

        public Visibility PSOKDelayVisibility
        {
            get => pSOKDelayVisibility;
            set
            {
                pSOKDelayVisibility = value;
                OnPropertyChanged(nameof(PSOKDelayVisibility));
            }
        }

        #endregion

        #endregion

        #region Query Callback Implementation

        #region Common Implementation

        /// <summary>
        /// Updates ProgUVLDelay only when the reply parses as a number. It writes when the value
        /// differs numerically from the current one, or when the current text is not a number.
        /// </summary>
        protected virtual void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (double.TryParse(answer, out double msi))
                {
                    // Example: with "1.0" shown and "1.00" received, both parse to 1, so nothing
                    // is written and no change notification fires. With "1.0" shown and "2.0"
                    // received, the raw reply text is stored.
                    if (double.TryParse(ProgUVLDelay, out double msj))
                    {
                        if (msj != msi)
                        {
                            ProgUVLDelay = answer;
                        }
                    }
                    else
                    {
                        ProgUVLDelay = answer;
                    }
                }
            }
        }

        #endregion

        #region Analog Programming

        /// <summary>
        /// Maps the enable query reply to ENA. A blank or unrecognised reply leaves ENA as it was.
        /// </summary>
        protected void UpdateENAState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (!string.IsNullOrWhiteSpace(answer))
                {
                    answer = answer.ToLower();
                    // The reply is lowercased first, so it matches On or Off from the base class
                    // (compared as lowercase) or the numeric forms "1" and "0".
                    if ((answer == On) || (answer == "1"))
                    {
                        ENA = true;
                    }
                    else if ((answer == Off) || (answer == "0"))
                    {
                        ENA = false;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts either the text form or the numeric form of each polarity, for example "REV"
        /// becomes "rev" and matches, and "0" also means REV.
        /// </summary>
        protected void UpdateENAPol(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (answer != null)
                {
                    answer = answer.ToLower();
                    if (answer == ENAPolREVByTxt.ToLower() || answer == ENAPolREVByInt)
                    {
                        ENAPolREV = true;
                    }
                    else if (answer == ENAPolNORMByTxt.ToLower() || answer == ENAPolNORMByInt)
                    {
                        ENAPolNORM = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as UpdateENAState, for the external current limit. A whitespace-only reply
        /// passes the empty check but matches nothing, so the state stays unchanged.
        /// </summary>
        protected void UpdateCurrentExternalLimitState(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (!string.IsNullOrEmpty(answer))
                {
                    answer = answer.ToLower();
                    if ((answer == On) || (answer == "1"))
                    {
                        CurrentExternalLimit = true;
                    }
                    else if ((answer == Off) || (answer == "0"))
                    {
                        CurrentExternalLimit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same change-only rule as UpdateProgUVLDelay, for ProgPSOKDelay.
        /// </summary>
        protected void UpdateProgPSOKDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (double.TryParse(answer, out double msi))
                {
                    if (double.TryParse(ProgPSOKDelay, out double msj))
                    {
                        if (msj != msi)
                        {
                            ProgPSOKDelay = answer;
                        }
                    }
                    else
                    {
                        ProgPSOKDelay = answer;
                    }
                }
            }
        }

        #endregion

        #region Protection / Status / Faults

        /// <summary>
        /// Hands a reply that parses as an integer to UpdateFaults in the base class. Non-numeric
        /// replies are ignored.
        /// </summary>
        protected void UpdateFaultRegister(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage ans)
            {
                string answer = ans.GetAnswer();
                if (answer != null)
                {
                    if (int.TryParse(answer, out int registerValue))
                    {
                        UpdateFaults(registerValue);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Overriden Methods

        #region Initial

        #region Call On Connected

        /// <summary>
        /// Resets the protection inputs and read-backs to empty text and shows the UVL delay and
        /// clear-faults controls.
        /// </summary>
        private void InitialProtection()
        {
            InputUVLDelay = string.Empty;
            ProgUVLDelay = string.Empty;

            UVLDelayVisibility = Visibility.Visible;
            ClearFaultsVisibility = Visibility.Visible;
        }

        #endregion

        #region Clear System Error

        /// <summary>
        /// Reads the device error queue until it reports "no error" (true) or a reply is unusable
        /// (false). Under the register language there is no such queue to read, so it returns true
        /// at once.
        /// </summary>
        protected async Task<bool> ClearSystemError(BackroundOperationCallback callback = null)
        {
            if (Programming.GetLanguage() == ELanguage.Registers)
            {
                return true;
            }

            bool IsSucceeded = false;

            // The polling runs on a thread-pool task, so the caller's thread is not blocked while
            // the method waits for replies.
            await (Task.Run(async () =>
            {
                // Clears the flags left by an earlier drain, so a stale IsErrorQueueEmpty cannot
                // end this one early.
                InitialClearSystemErrorMembers();

                // Each pass queries one more error entry. A reply that holds a real error leaves
                // both result flags false, so the loop queries again.
                while (true)
                {
                    SystErrorAnswerd = false;
                    Programming.QuerySYSTemERRor(GetNonInteractiveMsgOptin(QuerySYSTemERRorCallback));

                    // Checks every 20 ms until QuerySYSTemERRorCallback marks the reply as
                    // answered.
                    while (true)
                    {
                        if (!SystErrorAnswerd)
                        {
                            await Task.Delay(20);
                            continue;
                        }
                        break;
                    }

                    // Abort is checked before empty, so an unusable reply yields false even when
                    // an earlier reply set the empty flag.
                    if (AbortSystErrorClear)
                    {
                        IsSucceeded = false;
                        break;
                    }

                    if (IsErrorQueueEmpty)
                    {
                        IsSucceeded = true;
                        break;
                    }
                }

                // The callback argument is only used as a switch to reset the flags here; it is
                // never invoked.
                if (callback != null)
                {
                    InitialClearSystemErrorMembers();
                }
            }));

            // IsSucceeded is a captured local, written inside the task and read after the await.
            return IsSucceeded;
        }

        /// <summary>
        /// A reply containing "no error" in any letter case marks the queue as empty. An empty,
        /// null-text, null or non-query reply aborts the drain and counts as answered.
        /// </summary>
        private void QuerySYSTemERRorCallback(IReceivedMessage Answer)
        {
            if (Answer != null)
            {
                if (Answer is ReceivedQueryMessage ans)
                {
                    string answer = ans.GetAnswer();
                    if (!string.IsNullOrEmpty(answer))
                    {
                        if (answer.ToLower().Contains(NoErrorMessage))
                        {
                            IsErrorQueueEmpty = true;
                        }
                        else
                        {
                        }

                        SystErrorAnswerd = true;
                    }
                    else
                    {
                        AbortSystErrorClear = true;
                        SystErrorAnswerd = true;
                    }
                }
                else
                {
                    AbortSystErrorClear = true;
                    SystErrorAnswerd = true;
                }
            }
            else
            {
                AbortSystErrorClear = true;
                SystErrorAnswerd = true;
            }

        }

        /// <summary>
        /// Puts the three drain flags back to their starting state. It runs at class initialisation
        /// and at the start of every drain.
        /// </summary>
        private void InitialClearSystemErrorMembers()
        {
            AbortSystErrorClear = false;
            SystErrorAnswerd = false;
            IsErrorQueueEmpty = false;
        }

        #endregion

        #region Advanced Function

        /// <summary>
        /// Shows a yes/no dialog. The title names the function the user tried to use
        /// (SelectedFunction), and the text names the conflicting function that is on
        /// (CurrentFunction). Returns the user's answer.
        /// </summary>
        private async Task<bool> DisplayUserAdvancedFumctionMessage(EAdvancedFunction CurrentFunction)
        {
            string SelectedFunctionName = string.Empty;
            string AdvancedFunctionOnName = string.Empty;

            // Only the five listed functions get a display name; any other value leaves the name
            // empty in the dialog.
            switch (SelectedFunction)
            {
                case EAdvancedFunction.InternalResistance:
                    {
                        SelectedFunctionName = "Internal Resistance";
                        break;
                    }
                case EAdvancedFunction.ConstantPower:
                    {
                        SelectedFunctionName = "Constant Power";
                        break;
                    }
                case EAdvancedFunction.AnalogProgramming:
                    {
                        SelectedFunctionName = "Analog Programming";
                        break;
                    }
                case EAdvancedFunction.SlewRate:
                    {
                        SelectedFunctionName = "Slew Rate";
                        break;
                    }
                case EAdvancedFunction.Sequencer:
                    {
                        SelectedFunctionName = "Sequencer";
                        break;
                    }
                default:
                    break;
            }

            switch (CurrentFunction)
            {
                case EAdvancedFunction.InternalResistance:
                    {
                        AdvancedFunctionOnName = "Internal Resistance";
                        break;
                    }
                case EAdvancedFunction.ConstantPower:
                    {
                        AdvancedFunctionOnName = "Constant Power";
                        break;
                    }
                case EAdvancedFunction.AnalogProgramming:
                    {
                        AdvancedFunctionOnName = "Analog Programming";
                        break;
                    }
                case EAdvancedFunction.SlewRate:
                    {
                        AdvancedFunctionOnName = "Slew Rate";
                        break;
                    }
                case EAdvancedFunction.Sequencer:
                    {
                        AdvancedFunctionOnName = "Sequencer";
                        break;
                    }
                default:
                    break;
            }

            if (await BaseViewModel.NotifyDialogMessageYesNo(string.Format(UserDialogMessages.AdvancedFunctionModeFalidTitle, SelectedFunctionName), string.Format(UserDialogMessages.AdvancedFunctionModeYesNoEnableMessage, SelectedFunctionName, AdvancedFunctionOnName)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts the conflict search by storing the retry and the requested function, then walks
        /// the device settings in a fixed order: slew rate, internal resistance, constant power,
        /// voltage external mode, current external mode, and finally the sequencer.
        /// </summary>
        protected void WhichAdvancedFunctionIsOn(AdvancedFunctionCallback receivedMessageCallback, EAdvancedFunction eAdvancedFunction)
        {
            AdvancedFunctionCallback = receivedMessageCallback;
            SelectedFunction = eAdvancedFunction;

            Programming.QuerySYSTemSLEW(GetNonInteractiveMsgOptin(IsSlewRateOnCallback));
        }

        /// <summary>
        /// First step of the conflict chain. A null reply, or one that is not a query reply, ends
        /// the chain without a dialog.
        /// </summary>
        private async void IsSlewRateOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                var SlewRateState = receivedQuery.GetAnswer();
                if (SlewRateState != null)
                {
                    SlewRateState = SlewRateState.Trim().ToLower();
                    // Any of these lowercased, trimmed replies means slew rate is active, for
                    // example " VOLT " becomes "volt".
                    if ((SlewRateState == "1" || SlewRateState == "2" || SlewRateState == "volt" || SlewRateState == "curr"))
                    {
                        // If the user answers Yes, the function is switched off and the stored
                        // send runs again. If the user answers No, nothing is sent and the stored
                        // retry is kept.
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.SlewRate))
                        {
                            Programming.SetSYSTemSLEW(Off);
                            AdvancedFunctionCallback?.Invoke();
                            // Cleared only after it is invoked, so a declined dialog leaves it in
                            // place until the next WhichAdvancedFunctionIsOn overwrites it.
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        // Slew rate is off, so the chain moves on to internal resistance.
                        Programming.QuerySYSTemRINSTATe(GetNonInteractiveMsgOptin(IsInternalResistanceOnCallback));
                    }
                }
            }
        }

        /// <summary>
        /// Second step: an internal resistance state of On or "1" raises the dialog; otherwise the
        /// chain queries the constant power state.
        /// </summary>
        private async void IsInternalResistanceOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                var InternalResistanceState = receivedQuery.GetAnswer();
                if (InternalResistanceState != null)
                {
                    InternalResistanceState = InternalResistanceState.Trim().ToLower();
                    if (InternalResistanceState == On || InternalResistanceState == "1")
                    {
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.InternalResistance))
                        {
                            Programming.SetSYSTemRINSTATe(Off);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryPOWerSTATe(GetNonInteractiveMsgOptin(IsConstantPowerOnCallback));
                    }
                }
            }
        }

        /// <summary>
        /// Third step: an active constant power state raises the dialog; otherwise the chain goes
        /// on to the voltage external mode.
        /// </summary>
        private async void IsConstantPowerOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                var ConstantPowerState = receivedQuery.GetAnswer();
                if (ConstantPowerState != null)
                {
                    ConstantPowerState = ConstantPowerState.Trim().ToLower();
                    if (ConstantPowerState == On || ConstantPowerState == "1")
                    {
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.ConstantPower))
                        {
                            Programming.SetPOWerSTATe(Off);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryVOLTageEXTernalMODE(GetNonInteractiveMsgOptin(IsAnalogProgramingVoltageModeOnCallback));
                    }
                }
            }
        }

        /// <summary>
        /// Fourth step: any non-digital voltage external mode counts as active analog programming.
        /// </summary>
        private async void IsAnalogProgramingVoltageModeOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                var AnalogProgrammingVoltageModePowerState = receivedQuery.GetAnswer();
                if (AnalogProgrammingVoltageModePowerState != null)
                {
                    AnalogProgrammingVoltageModePowerState = AnalogProgrammingVoltageModePowerState.Trim().ToLower();
                    // Text or numeric forms of the resistance and voltage modes match here; the
                    // digital mode ("0" or its text form) falls through to the current-mode check.
                    if (AnalogProgrammingVoltageModePowerState == "res" || AnalogProgrammingVoltageModePowerState == "vol" || AnalogProgrammingVoltageModePowerState == "1" || AnalogProgrammingVoltageModePowerState == "2")
                    {
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.AnalogProgramming))
                        {
                            // Turning analog programming off puts both the voltage and the current
                            // external modes back to "0" before the retry. These sets name no
                            // reply callback.
                            Programming.SetVOLTageEXTernalMODE("0");
                            Programming.SetCURRentEXTernalMODE("0");
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryCURRentEXTernalMODE(GetNonInteractiveMsgOptin(IsAnalogProgramingCurrentModeOnCallback));
                    }
                }
            }
        }

        /// <summary>
        /// Last step. If the current external mode is also digital, none of the checked functions
        /// was found on, and the sequencer is offered as the conflict.
        /// </summary>
        private async void IsAnalogProgramingCurrentModeOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                var AnalogProgrammingVoltageModePowerState = receivedQuery.GetAnswer();
                if (AnalogProgrammingVoltageModePowerState != null)
                {
                    AnalogProgrammingVoltageModePowerState = AnalogProgrammingVoltageModePowerState.Trim().ToLower();
                    if (AnalogProgrammingVoltageModePowerState == "res" || AnalogProgrammingVoltageModePowerState == "vol" || AnalogProgrammingVoltageModePowerState == "1" || AnalogProgrammingVoltageModePowerState == "2")
                    {
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.AnalogProgramming))
                        {
                            Programming.SetVOLTageEXTernalMODE("0");
                            Programming.SetCURRentEXTernalMODE("0");
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        // Accepting the sequencer dialog sends an abort before the retry.
                        if (await DisplayUserAdvancedFumctionMessage(EAdvancedFunction.Sequencer))
                        {
                            Programming.SetABORT();
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Puts the analog programming section into its starting state: no pending modes, enable
        /// and polarity controls disabled until connection, the external limit control enabled, and
        /// all three sections visible.
        /// </summary>
        private void InitialAnalogProgramming()
        {
            TempExternalVoltageModeParmeterState = null;
            TempExternalCurentModeParmeterState = null;

            ENAPolEnable = false;
            ENAEnable = false;

            CurrentExternalLimitEnable = true;

            ExternalLimitVisibility = Visibility.Visible;
            EnableModeVisibility = Visibility.Visible;
            PSOKDelayVisibility = Visibility.Visible;
        }

        #endregion

        #region Call Once When connected
        /// <summary>
        /// Runs once per connection and enables the controls that InitialAnalogProgramming left
        /// disabled.
        /// </summary>
        private void InitialOnConnectionAnalogProgramming()
        {
            ENAPolEnable = true;
            ENAEnable = true;
        }

        #endregion

        #region Initialize Implementation

        /// <summary>
        /// Calls the base initialisation first, then resets this class's sections and the
        /// error-drain flags.
        /// </summary>
        protected override void InitialClass()
        {
            base.InitialClass();

            InitialAnalogProgramming();

            InitialProtection();

            InitialClearSystemErrorMembers();
        }

        /// <summary>
        /// Chains to the base class first, then enables the enable and polarity controls.
        /// </summary>
        protected override void InitialzeOnceWhenConnected()
        {
            base.InitialzeOnceWhenConnected();
            InitialOnConnectionAnalogProgramming();
        }

        #endregion

        #region Send Once When Connected Implementation

        /// <summary>
        /// Returns the base batch of on-connect messages, extended with OVP and UVL limit queries
        /// unless the interface is RS.
        /// </summary>
        protected override IEnumerable<ISendMessage> SendOnceWhenConnected()
        {
            var communications = base.SendOnceWhenConnected();
            // Over RS (RS232 or RS485 on RJ45) the OVP and UVL limit queries are left out of the
            // connect batch. Other interfaces add them to the base messages.
            if(Manager.Interface != EInterface.RS && Manager.Interface != EInterface.RS)
            {
                // Copies the base sequence into a new list, then appends the four limit queries
                // after the base messages.
                communications = new List<ISendMessage>(communications)
                {
                    // OVP
                    Programming.GetQueryVOLTagePROTectionLEVelMAXMessage(GetNonInteractiveMsgOptin(UpdateOVPMax)),
                    Programming.GetQueryVOLTagePROTectionLEVelMINMessage(GetNonInteractiveMsgOptin(UpdateOVPMin)),

                    // UVL
                    Programming.GetQueryVOLTagePROTectionLOWLEVelMAXMessage(GetNonInteractiveMsgOptin(UpdateUVLMax)),
                    Programming.GetQueryVOLTagePROTectionLOWLEVelMINMessage(GetNonInteractiveMsgOptin(UpdateUVLMin))
                };
            }
            // On RS this is the base sequence unchanged.
            return communications;
        }

        #endregion

        #endregion
    }
}
