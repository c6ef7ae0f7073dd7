/*
 * Specialises the base protection view model for the SCPI-language variant, where delays are sent
 * as typed text and answers are shown as received. Both the UVL-delay and foldback-delay set paths
 * send the foldback-delay command and confirm through UpdateProgUVLDelay. That method forwards to
 * UpdateProgFoldbackDelay, so the two delay fields are written together. Each polling round reads
 * UVL level, the UVP/UVL mode word, UVL delay, foldback delay, foldback mode and OVP. InitialClass
 * also requests the OVP and UVL maximum and minimum once, and it shows a clear-faults button that
 * sends the protection-clear command.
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

namespace VirtualControlPanel.GUI.ViewModels.DC.Protection.ZPlus
{
    internal class ZPlusSCPIProtectionViewModel : BaseZPlusProtectionViewModel
    {
        #region Constants

        /// <summary>
        /// Lowercase mode words that UpdateUVP compares against the lowercased LOWSTATe answer.
        /// </summary>
        const string UVLParameter = "uvl";
        const string UVPParameter = "uvp";

        /// <summary>
        /// Inclusive limits handed to the base constructor; this class reads them nowhere else.
        /// </summary>
        const double MinUVLDelay = 0.1;
        const double MaxUVLDelay = 25.5;

        const double MinFoldbackDelay = 0.1;
        const double MaxFoldbackDelay = 25.5;

        #endregion

        #region ViewModel initialization

        public ZPlusSCPIProtectionViewModel() : base(MinFoldbackDelay, MaxFoldbackDelay, MinUVLDelay, MaxUVLDelay)
        {
            OnTimerElapsed = TimerFunction;
        }

        #endregion

        #region Set UVL Delay Logic
        protected override void SetUVLDelayExecute(object a)
        {
            // The typed UVL delay goes out as is through the foldback-delay command, with no
            // parsing here.
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputUVLDelay, GetInteractiveMsgOptin(IsSetVOLTagePROTectionLOWDELayAccepted));
        }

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
            // Sends the typed foldback delay unchanged, with no scaling.
            Programming.SetOUTPutPROTectionFOLDbackDELay(InputFoldbackDelay, GetInteractiveMsgOptin(IsSetOUTPutPROTectionFOLDbackDELayAccepted));
        }

        protected override void IsSetOUTPutPROTectionFOLDbackDELayAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {
                        // Confirmation goes through UpdateProgUVLDelay, which forwards to
                        // UpdateProgFoldbackDelay, so the answer refreshes both delay fields.
                        Programming.QueryOUTPutPROTectionFOLDbackDELay(GetInteractiveMsgOptin(UpdateProgUVLDelay));
                    }
                    else { }
                }
            }
        }

        #endregion

        #region Clear Faults Logic
        ICommand clearFaultsCommand;

        public ICommand ClearFaultsCommand
        {
            get
            {
                if (clearFaultsCommand is null)
                {
                    clearFaultsCommand = new RelayCommand(ClearFaultsExecute);
                }
                return clearFaultsCommand;
            }
        }
        #endregion

        #region Local Logic
        /// <summary>
        /// Bound through ClearFaultsCommand; sends the protection-clear command with the
        /// interactive option.
        /// </summary>
        private void ClearFaultsExecute(object a)
        {
            Programming.SetOUTPutPROTectionCLEar(GetInteractiveMsgOptin(IsSetOUTPutPROTectionCLEarAccepted));
        }

        private void IsSetOUTPutPROTectionCLEarAccepted(IReceivedMessage Answer)
        {
            if (null != Answer)
            {
                if (Answer is ReceivedSetMessage teleAnswer)
                {
                    if (teleAnswer.IsCommandAccepted())
                    {

                    }
                    else
                    {

                    }
                }
            }
        }

        Visibility clearFaultsVisibility;
        /// <summary>
        /// Set to Visible in InitialClass, so the clear-faults button shows for this variant.
        /// </summary>
        public Visibility ClearFaultsVisibility
        {
            get
            {
                return clearFaultsVisibility;
            }

            set
            {
                clearFaultsVisibility = value;
                OnPropertyChanged(nameof(ClearFaultsVisibility));
            }
        }

        /// <summary>
        /// Six queries per round, sent only after the previous round's answers have all arrived.
        /// UVL delay and foldback delay are queried separately, but both answers reach
        /// UpdateProgFoldbackDelay.
        /// </summary>
        private void TimerFunction(object a)
        {
            if(HasAllQueriesReceived)
            {
                //to prevent miss in read at the beginning
                HasAllQueriesReceived = false;

                Programming.QueryVOLTagePROTectionLOWLEVel(GetNonInteractiveMsgOptin(UpdateProgUVL));
                Programming.QueryVOLTagePROTectionLOWSTATe(GetNonInteractiveMsgOptin(UpdateUVP));
                Programming.QueryVOLTagePROTectionLOWDELay(GetNonInteractiveMsgOptin(UpdateProgUVLDelay));
                Programming.QueryOUTPutPROTectionFOLDbackDELay(GetNonInteractiveMsgOptin(UpdateProgFoldbackDelay));
                Programming.QueryOUTPutPROTectionFOLDback(GetNonInteractiveMsgOptin(UpdateProgFoldbackMode));
                Programming.QueryVOLTagePROTectionLEVel(GetNonInteractiveMsgOptin(UpdateProgOVP));
            }
        }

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
                    // Both fields change only when the new number differs from the shown foldback
                    // delay, or when that field is empty or non-numeric. For example, a shown
                    // "2.5" with an answer of "2.50" changes nothing, while an answer of "3" sets
                    // both fields to "3". ProgUVLDelay is never compared on its own.
                    if (double.TryParse(ProgFoldbackDelay, out var currentProgFoldback))
                    {
                        if(currentProgFoldback != currentFoldbackDelay)
                        {
                            ProgFoldbackDelay = waitFoldbackDelay;
                            ProgUVLDelay = waitFoldbackDelay;
                        }
                    }
                    else 
                    {
                        ProgUVLDelay = waitFoldbackDelay;
                        ProgFoldbackDelay = waitFoldbackDelay;
                    }
                }
            }
        }

        protected override void UpdateUVP(IReceivedMessage Answer)
        {
            if (Answer is ReceivedQueryMessage teleAnswer)
            {
                string waitUVP = teleAnswer.GetAnswer();
                // A null answer is ignored. Otherwise the word is lowercased, so "UVP" sets UVP
                // true and "UVL" sets it false, and any other word leaves UVP as it was.
                if(waitUVP != null)
                {
                    waitUVP = waitUVP.ToLower();

                    if (waitUVP == UVPParameter)
                    {
                        UVP = true;
                    }
                    else if (waitUVP == UVLParameter)
                    {
                        UVP = false;
                    }
                    else
                    { }
                }
            }
        }

        protected override void InitialClass()
        {
            base.InitialClass();
            ClearFaultsVisibility = Visibility.Visible;

            // Four one-off interactive queries for the OVP and UVL limits, sent after base
            // initialisation. Their answers go to UpdateOVPMax, UpdateOVPMin, UpdateUVLMax and
            // UpdateUVLMin.
            Programming.QueryVOLTagePROTectionLEVelMAX(GetInteractiveMsgOptin(UpdateOVPMax));
            Programming.QueryVOLTagePROTectionLEVelMIN(GetInteractiveMsgOptin(UpdateOVPMin));
            Programming.QueryVOLTagePROTectionLOWLEVelMAX(GetInteractiveMsgOptin(UpdateUVLMax));
            Programming.QueryVOLTagePROTectionLOWLEVelMIN(GetInteractiveMsgOptin(UpdateUVLMin));
        }
        #endregion
    }
}
