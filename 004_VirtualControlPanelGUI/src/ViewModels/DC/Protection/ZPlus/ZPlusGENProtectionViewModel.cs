/*
 * Specialises the base protection view model for the GEN-language variant. It passes its delay
 * limits to the base constructor and overrides the set, accept and update steps for UVL delay,
 * foldback delay, UVP state and UVL level. Delays are typed as decimals, multiplied by ten and
 * truncated before sending, and answers are divided by ten for display. Both the UVL-delay and
 * foldback-delay paths send the foldback-delay command and read through UpdateProgFoldbackDelay,
 * which fills ProgFoldbackDelay and ProgUVLDelay together. The UVP flag follows whichever answer
 * is processed last: a LOWSTATe answer sets it true, a LOWLEVel answer sets it false, and both
 * store their number in ProgUVL.
 */
using System.Windows;
using System.Windows.Input;
using FenleVik.CoreHelpers.UI;
using FenleVik.WindowsHelpers;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.ZPlus
{
    internal class ZPlusGENProtectionViewModel : BaseZPlusProtectionViewModel
    {

        #region Constants

        /// <summary>
        /// A typed 1.5 goes out as 15, and an answer of 15 displays as 1.5.
        /// </summary>
        const int ConverFromGENToSCPIScale = 10;

        /// <summary>
        /// In this class these four limits are used only as arguments to the base constructor.
        /// </summary>
        const int MinFoldbackDelay = 0;       //GEN
        const double MaxFoldbackDelay = 25.5;   //GEN
        const int MinUVLDelay = 0;
        const double MaxUVLDelay = 25.5;        //GEN

        #endregion

        #region ViewModel initialization

        public ZPlusGENProtectionViewModel() : base(MinFoldbackDelay, MaxFoldbackDelay, MinUVLDelay, MaxUVLDelay)
        {
            OnTimerElapsed = TimerFunction;
        }

        #endregion

        #region Set UVL Delay Logic

        /// <summary>
        /// Backing field for the lazily built UVPCommand override.
        /// </summary>
        ICommand uVPCommand;

        protected override void SetUVLDelayExecute(object a)
        {
            // The cast truncates after scaling, so 0.25 goes out as 2; unparseable text sends
            // nothing.
            if (double.TryParse(InputUVLDelay, out var ans))
            {
                int input = (int)(ans * ConverFromGENToSCPIScale);
                Programming.SetOUTPutPROTectionFOLDbackDELay(input.ToString(), GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
            }
        }
        /// <summary>
        /// An accepted set is followed by a foldback-delay query answered through
        /// UpdateProgUVLDelay, which forwards to UpdateProgFoldbackDelay and so refreshes both
        /// displayed delays.
        /// </summary>
        protected override void IsSetVOLTagePROTectionLOWDELayAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                    else { }
                }
            }
        }

        #endregion

        #region Set Foldback Delay Logic

        protected override void SetFoldbackDelayExecute(object a)
        {
            if (double.TryParse(InputFoldbackDelay, out var ans))
            {
                int input = (int)(ans * ConverFromGENToSCPIScale);
                Programming.SetOUTPutPROTectionFOLDbackDELay(input.ToString(), GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
            }
        }
        /// <summary>
        /// An accepted set is confirmed by re-querying the delay with the interactive option; any
        /// other answer is dropped.
        /// </summary>
        protected override void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetInteractiveMsgOptin(UpdateProgFoldbackDelay));
                    }
                    else { }
                }
            }
        }

        #endregion

        #region Set UVP Logic
        /// <summary>
        /// Built once on first access and bound to this class's UVPExecute.
        /// </summary>
        public override ICommand UVPCommand
        {
            get
            {
                if (uVPCommand is null)
                {
                    uVPCommand = new RelayCommand(UVPExecute);
                }
                return uVPCommand;
            }
        }

        /// <summary>
        /// Clears UVPEnable before sending, so the control stays disabled until
        /// IsSetVOLTagePROTectionLOWSTATeAccepted re-enables it. When UVP is off, the current
        /// ProgUVL is sent as a LOWSTATe value; when on, it is sent as a LOWLEVel value. The mode
        /// therefore switches while the number stays the same.
        /// </summary>
        protected override void UVPExecute(object a)
        {
            UVPEnable = false;
            var msgOption = GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWSTATeAccepted);
            if (!UVP)
            {
                Programming.SetVOLTagePROTectionLOWSTATe(ProgUVL, msgOption);
            }
            else
            {
                Programming.SetVOLTagePROTectionLOWLEVel(ProgUVL, msgOption);
            }
        }

        protected override void IsSetVOLTagePROTectionLOWSTATeAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        // Both queries are sent, and whichever update runs last decides UVP,
                        // because UpdateUVL sets it false and UpdateUVP sets it true.
                        Programming.QueryVOLTagePROTectionLOWLEVel(GetInteractiveMsgOptin(UpdateUVL));
                        Programming.QueryVOLTagePROTectionLOWSTATe(GetInteractiveMsgOptin(UpdateUVP));
                    }
                }
            }
            // Runs after every answer, including null and rejected ones, so the control is
            // re-enabled after each reply.
            UVPEnable = true;
        }
        #endregion

        #region Set UVL Logic
        ICommand setUVLCommand;

        public override ICommand SetUVLCommand
        {
            get
            {
                if (setUVLCommand is null)
                {
                    setUVLCommand = new RelayCommand(SetUVLExecute);
                }
                return setUVLCommand;
            }
        }

        /// <summary>
        /// Sends the typed UVL through the command matching the current mode: LOWLEVel when UVP is
        /// off and LOWSTATe when it is on, so changing the number keeps the mode. InputUVL goes out
        /// unparsed and unscaled.
        /// </summary>
        protected override void SetUVLExecute(object a)
        {
            var msgOption = GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWLEVelAccepted);
            if (!UVP)
            {
                Programming.SetVOLTagePROTectionLOWLEVel(InputUVL, msgOption);
            }
            else
            {
                Programming.SetVOLTagePROTectionLOWSTATe(InputUVL, msgOption);
            }
        }
        #endregion

        #region Local Logic
        protected override void IsSetVOLTagePROTectionLOWLEVelAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        Programming.QueryVOLTagePROTectionLOWLEVel(GetInteractiveMsgOptin(UpdateUVL));
                        Programming.QueryVOLTagePROTectionLOWSTATe(GetInteractiveMsgOptin(UpdateUVP));
                    }
                    else
                    {}
                }
            }
        }
        /// <summary>
        /// Each round sends five queries in a fixed order, including both LOWLEVel and LOWSTATe, so
        /// UVP reflects whichever of those two answers is processed later.
        /// </summary>
        private void TimerFunction(object a)
        {
            if (HasAllQueriesReceived)
            {
                //to prevent miss in read at the beginning
                HasAllQueriesReceived = false;

                Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateUVL));
                Programming.QueryVOLTagePROTectionLOWSTATe(GetNonInteractiveMsgOptin(UpdateUVP));
                Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                Programming.QueryOUTPutPROTectionFOLDback(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode));
                Programming.QueryVOLTagePROTectionLEVel(GetNonInteractiveMsgOptin(UpdateProgOVP));
            }
        }

        protected override void UpdateUVP(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitUVP = teleAnswer.GetAnswer();
                // The parsed number is discarded; parsing only decides whether the answer is
                // stored in ProgUVL and UVP is set.
                if (double.TryParse(waitUVP, out var currentUVL))
                {
                    ProgUVL = waitUVP;
                    UVP = true;
                }
            }
        }

        private void UpdateUVL(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitUVL = teleAnswer.GetAnswer();
                if (double.TryParse(waitUVL, out var currentUVL))
                {
                    ProgUVL = waitUVL;
                    UVP = false;
                }
            }
        }

        /// <summary>
        /// UVL delay has no separate read path here; it is refreshed from the foldback-delay
        /// answer.
        /// </summary>
        protected override void UpdateProgUVLDelay(IReceivedMessage Answer)
        {
            UpdateProgFoldbackDelay(Answer);
        }

        protected override void UpdateProgFoldbackDelay(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitFoldbackDelay = teleAnswer.GetAnswer();
                if (double.TryParse(waitFoldbackDelay, out var currentFoldbackDelay))
                {
                    // An answer of 255 shows as 25.5 in both delay fields, and a non-numeric
                    // answer leaves both unchanged.
                    ProgFoldbackDelay = (currentFoldbackDelay / ConverFromGENToSCPIScale).ToString();
                    ProgUVLDelay = (currentFoldbackDelay / ConverFromGENToSCPIScale).ToString(); ;
                }
            }
        }

        #endregion
    }
}
