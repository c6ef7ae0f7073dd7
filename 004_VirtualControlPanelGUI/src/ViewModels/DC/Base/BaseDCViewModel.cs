/*
 * Base view model for DC power supply screens: it holds the connected device's product, interface
 * and programming objects and provides two device routines. For non-SCPI languages,
 * ClearSystemError queries the error queue again and again on a background task until the device
 * reports "no error" or gives an unusable answer. The loop and its query callback share three
 * flags. WhichAdvancedFunctionIsOn runs a chain of queries: each callback either finds its
 * function active and offers to turn it off, or sends the next query. If none is active, the
 * sequencer is assumed.
 */
using System.Threading.Tasks;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Delegates;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.Products.Enums;
using static VirtualControlPanel.CrossPlatform.Enums.EAdvancedFunction;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Base
{
    internal abstract class BaseDCViewModel : DynamicBaseViewModel
    {
        #region Constructor
        public BaseDCViewModel()
        {
            // Product and Interface are static, so each construction of any derived view model
            // overwrites the values every instance sees; Programming is per instance. The as-casts
            // leave Product or Programming null when the device objects are not of the DC types.
            Product = Device.Product as IDCSeries;
            Interface = Device.Interface;
            Programming = Device.Programming as IDCProgramming;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Compared against the lowercased error-queue answer with Contains, so it must stay
        /// lowercase to match.
        /// </summary>
        private const string NoErrorMessage = "no error";
        protected IDCProgramming Programming { get; }

        protected static IDCSeries Product { get; set; }

        protected static EInterface Interface { get; set; }

        protected const string InfinityParameter = "INFINITY";
        protected const string InfParameter = "INF";
        #endregion

        #region Clear System Error
        /// <summary>
        /// Shared by the ClearSystemError loop and QuerySYSTemERRorCallback. The callback sets
        /// SystErrorAnswerd only after the abort or queue-empty flag, so when the loop sees an
        /// answer, the outcome flags are already in place.
        /// </summary>
        private bool AbortSystErrorClear;
        private bool SystErrorAnswerd;
        private bool IsErrorQueueEmpty;

        /// <summary>
        /// Set by WhichAdvancedFunctionIsOn and read along the callback chain; a later call
        /// overwrites both, replacing a callback that was never invoked.
        /// </summary>
        private EAdvancedFunction SelectedFunction;
        private AdvancedFunctionCallback AdvancedFunctionCallback;
        private void InitialClearSystemErrorMembers()
        {
            AbortSystErrorClear = false;
            SystErrorAnswerd = false;
            IsErrorQueueEmpty = false;
        }
        protected async Task<bool> ClearSystemError(BackroundOperationCallback callback = null)
        {
            // Only non-SCPI languages run the clear loop; for SCPI this returns true at once
            // without sending any query.
            if (((IProgramming)Programming).GetLanguage() != ELanguage.SCPI)
            {
                bool IsSucceeded = false;
                // The polling runs on a pool thread, so the 20 ms waits do not block the caller's
                // thread; IsSucceeded is read only after this task completes.
                await Task.Run(async () =>
                {
                    InitialClearSystemErrorMembers();
                    while (true)
                    {
                        // Cleared before each query so the wait below ends only on this query's
                        // answer. Each round reads one queue entry; e.g. two queued errors
                        // followed by "no error" take three rounds and return true.
                        SystErrorAnswerd = false;
                        ((IProgramming)Programming).QuerySYSTemERRor(GetNonInteractiveMsgOptin(QuerySYSTemERRorCallback));

                        while (!SystErrorAnswerd)
                        {
                            await Task.Delay(20);
                        }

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

                    // The flags are reset here only when a callback was passed. Otherwise they
                    // keep their end state until the next clear or InitializeViewModel runs.
                    if (callback is not null)
                    {
                        InitialClearSystemErrorMembers();
                    }
                });
                return IsSucceeded;
            }
            return true;
        }
        /// <summary>
        /// A null or non-query answer, or an empty query answer, aborts the clear. A non-empty
        /// answer ends the wait, and it marks the queue empty only if it contains "no error" in any
        /// letter case.
        /// </summary>
        private void QuerySYSTemERRorCallback(IReceivedMessage Answer)
        {
            if (Answer is not ReceivedQueryMessage)
            {
                AbortSystErrorClear = true;
                SystErrorAnswerd = true;
            }
            if (Answer is not null)
            {
                if (Answer is ReceivedQueryMessage receivedQuery)
                {
                    string answer = receivedQuery.GetAnswer();
                    if (string.IsNullOrEmpty(answer) is false)
                    {
                        if (answer.ToLower().Contains(NoErrorMessage))
                        {
                            IsErrorQueueEmpty = true;
                        }

                        SystErrorAnswerd = true;
                    }
                    else
                    {
                        AbortSystErrorClear = true;
                        SystErrorAnswerd = true;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the function the user asked for (SelectedFunction) and the function found active
        /// (CurrentFunction) to display names; None or unknown values give an empty name. The title
        /// is formatted with the selected name, the message with both names, and the user's Yes or
        /// No is returned.
        /// </summary>
        private async Task<bool> DisplayUserAdvancedFunctionMessage(EAdvancedFunction CurrentFunction)
        {
            string SelectedFunctionName = string.Empty;
            string AdvancedFunctionOnName = string.Empty;
            switch (SelectedFunction)
            {
                case EAdvancedFunction.InternalResistance:
                    SelectedFunctionName = "Internal Resistance";
                    break;

                case EAdvancedFunction.ConstantPower:
                    SelectedFunctionName = "Constant Power";
                    break;

                case EAdvancedFunction.AnalogProgramming:
                    SelectedFunctionName = "Analog Programing";
                    break;

                case EAdvancedFunction.SlewRate:
                    SelectedFunctionName = "Slew Rate";
                    break;

                case EAdvancedFunction.Sequencer:
                    SelectedFunctionName = "Sequencer";
                    break;

                case EAdvancedFunction.None:
                    break;

                default:
                    break;
            }

            switch (CurrentFunction)
            {
                case EAdvancedFunction.InternalResistance:
                    AdvancedFunctionOnName = "Internal Resistance";
                    break;

                case EAdvancedFunction.ConstantPower:
                    AdvancedFunctionOnName = "Constant Power";
                    break;

                case EAdvancedFunction.AnalogProgramming:
                    AdvancedFunctionOnName = "Analog Programing";
                    break;

                case EAdvancedFunction.SlewRate:
                    AdvancedFunctionOnName = "Slew Rate";
                    break;

                case EAdvancedFunction.Sequencer:
                    AdvancedFunctionOnName = "Sequencer";
                    break;

                case EAdvancedFunction.None:
                    break;

                default:
                    break;
            }
            if (await NotifyDialogMessageYesNo(string.Format(UserDialogMessages.AdvancedFunctionModeFalidTitle, SelectedFunctionName),
                string.Format(UserDialogMessages.AdvancedFunctionModeYesNoEnableMessage, SelectedFunctionName, AdvancedFunctionOnName)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts the chain with the slew-rate query. The results arrive later in the callbacks
        /// below, so this returns before any check or dialog has happened.
        /// </summary>
        protected void WhichAdvancedFunctionIsOn(AdvancedFunctionCallback receivedMessageCallback, EAdvancedFunction eAdvancedFunction)
        {
            AdvancedFunctionCallback = receivedMessageCallback;
            SelectedFunction = eAdvancedFunction;
            Programming.QuerySYSTemSLEW(GetInteractiveMsgOptin(IsSlewRateOnCallback));
        }
        /// <summary>
        /// A trimmed, lowercased answer of 1, 2, volt or curr counts as slew rate on. On Yes, slew
        /// is set Off and the stored callback runs once and is cleared; on No, nothing is sent and
        /// the callback stays stored. Any other answer moves on to the internal-resistance query. A
        /// null or non-query answer ends the chain without invoking the callback.
        /// </summary>
        private async void IsSlewRateOnCallback(IReceivedMessage Answer)
        {
            if(Answer is ReceivedQueryMessage receivedQuery)
            {
                string SlewRateState = receivedQuery.GetAnswer();
                if(SlewRateState is not null)
                {
                    SlewRateState = SlewRateState.Trim().ToLower();
                    if (SlewRateState is "1" or "2" or "volt" or "curr")
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.SlewRate))
                        {
                            // Sent with no answer handler, so the callback runs without waiting
                            // for the device to confirm the change.
                            Programming.SetSYSTemSLEW(Off, null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else 
                    {
                        Programming.QuerySYSTemRINSTATe(GetInteractiveMsgOptin(IsInternalResistanceOnCallback));
                    }
                }
            }

        }
        /// <summary>
        /// Same pattern as the slew-rate step: active when the answer equals On or "1"; otherwise
        /// the constant-power query follows.
        /// </summary>
        private async void IsInternalResistanceOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                string InternalResistanceState = receivedQuery.GetAnswer();
                if(InternalResistanceState is not null)
                {
                    InternalResistanceState = InternalResistanceState.Trim().ToLower();
                    if (InternalResistanceState == On || InternalResistanceState == "1")
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.InternalResistance))
                        {
                            Programming.SetSYSTemRINSTATe(Off, null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryPOWerSTATe(GetInteractiveMsgOptin(IsConstantPowerOnCallback));
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern: active on On or "1"; otherwise the chain continues with the external
        /// voltage-mode query.
        /// </summary>
        private async void IsConstantPowerOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                string ConstantPowerState = receivedQuery.GetAnswer();
                if(ConstantPowerState is not null)
                {
                    ConstantPowerState = ConstantPowerState.Trim().ToLower();
                    if (ConstantPowerState == On || ConstantPowerState == "1")
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.ConstantPower))
                        {
                            Programming.SetPOWerSTATe(Off, null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryVOLTageEXTernalMODE(GetInteractiveMsgOptin(IsAnalogProgramingVoltageModeOnCallback));
                    }
                }
            }
        }
        /// <summary>
        /// res, vol, 1 or 2 marks analog programming active. Turning it off writes "0" to both the
        /// voltage and the current external modes, not just the one queried here.
        /// </summary>
        private async void IsAnalogProgramingVoltageModeOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                string AnalogProgramingVoltageModePowerState = receivedQuery.GetAnswer();
                if(AnalogProgramingVoltageModePowerState is not null)
                {
                    AnalogProgramingVoltageModePowerState = AnalogProgramingVoltageModePowerState.Trim().ToLower();
                    if (AnalogProgramingVoltageModePowerState == "res" || AnalogProgramingVoltageModePowerState == "vol" || AnalogProgramingVoltageModePowerState == "1" || AnalogProgramingVoltageModePowerState == "2")
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.AnalogProgramming))
                        {
                            Programming.SetVOLTageEXTernalMODE("0", null);
                            Programming.SetCURRentEXTernalMODE("0", null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        Programming.QueryCURRentEXTernalMODE(GetInteractiveMsgOptin(IsAnalogProgramingCurrentModeOnCallback));
                    }
                }
            }
        }
        /// <summary>
        /// Last query in the chain. If the current external mode is also inactive, nothing more is
        /// queried: the sequencer is treated as the active function, and a Yes sends an abort.
        /// </summary>
        private async void IsAnalogProgramingCurrentModeOnCallback(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage receivedQuery)
            {
                string AnalogProgramingVoltageModePowerState = receivedQuery.GetAnswer();
                if(AnalogProgramingVoltageModePowerState is not null)
                {
                    AnalogProgramingVoltageModePowerState = AnalogProgramingVoltageModePowerState.Trim().ToLower();
                    if (AnalogProgramingVoltageModePowerState == "res" || AnalogProgramingVoltageModePowerState == "vol" || AnalogProgramingVoltageModePowerState == "1" || AnalogProgramingVoltageModePowerState == "2")
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.AnalogProgramming))
                        {
                            Programming.SetVOLTageEXTernalMODE("0", null);
                            Programming.SetCURRentEXTernalMODE("0", null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                    else
                    {
                        if (await DisplayUserAdvancedFunctionMessage(EAdvancedFunction.Sequencer))
                        {
                            Programming.SetABORT(null);
                            AdvancedFunctionCallback?.Invoke();
                            AdvancedFunctionCallback = null;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Case-insensitive match of the whole parameter; e.g. "Inf" or "infinity" gives true,
        /// "infin" gives false.
        /// </summary>
        protected bool IsInfParameter(string parameter)
        {
            return parameter.ToLower() == InfinityParameter.ToLower() || parameter.ToLower() == InfParameter.ToLower();
        }
        /// <summary>
        /// Resets the error-clear flags before base initialization, so flags left by an earlier
        /// clear run without a callback start from false again.
        /// </summary>
        public override Task InitializeViewModel()
        {
            InitialClearSystemErrorMembers();
            return base.InitializeViewModel();
        }
    }
}
