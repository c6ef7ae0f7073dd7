/*
 * Backs the terminal/scripting tab for one device: it tracks which of the two sub-tabs is shown,
 * keeps Modbus and RS links busy with a periodic query while the tab is active, and checks the
 * device when the tab is left. On initialization it queries the IDN, and QueryIDNCallback stores
 * the answer in CurrentDeviceIDN. When the tab goes inactive, the scripting view model may refuse
 * the exit; otherwise the keep-alive stops and the IDN is read again and compared with the stored
 * one. A match clears the error queue (except for GEN) and re-enables background queries. A
 * mismatch refuses the exit and fully disconnects the device.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.CrossPlatform.Events.EventAggregator.EventArgs;

namespace VirtualControlPanel.GUI.ViewModels.Terminal
{
    internal class TerminalViewModel : DynamicBaseViewModel
    {
        /// <summary>
        /// ClearSystErrQueue compares trimmed answers to this string exactly; any other text counts
        /// as an error entry.
        /// </summary>
        private const string NoErrorMessageBySCPI = "0,\"No error\"";
        private const string Name = "Terminal / Scripting";
        /// <summary>
        /// Keep-alive period in milliseconds for System.Threading.Timer, so one OUTPut query every
        /// 25 s.
        /// </summary>
        private const int Interval = 25000;
        /// <summary>
        /// Values of Index for the two sub-tabs; DenySimpleTerminalIfScriptingRunning uses them to
        /// force the view back to scripting.
        /// </summary>
        private const int SimpleTerminalIndex = 0;
        private const int ScriptingIndex = 1;
        private EInterface Interface;
        private ELanguage Language;
        private int index;
        /// <summary>
        /// Reference IDN, null until QueryIDNCallback receives an answer; while null,
        /// IsTheSameDevice never matches.
        /// </summary>
        private string CurrentDeviceIDN = null;
        private System.Threading.Timer KeepAliveTimer;
        public TerminalViewModel()
        {
            TabName = TerminalViewModel.Name;
            Interface = Device.Interface;
            Language = Device.Programming.GetLanguage();
        }
        public int Index
        {
            get { return index; }
            // The change is announced before the check runs. When the check sets Index back to
            // scripting, the setter runs again with the scripting index, and the check then does
            // nothing.
            set
            {
                index = value;
                OnPropertyChanged(nameof(Index));
                DenySimpleTerminalIfScriptingRunning();
            }
        }
        /// <summary>
        /// Keeps reading the error queue until the device reports no error, so the queue is empty
        /// when the tab is left. It also stops when the device gives no answer or repeats the
        /// same answer twice in a row.
        /// </summary>
        private async Task ClearSystErrQueue()
        {
            bool isCleared = false;
            string previousSystErr = null;
            // Each pass performs one read; e.g. answers A, B, then the no-error string take three
            // reads, while A followed by A stops after the second read.
            while (!isCleared)
            {
                string receivedSystErr = await ReadSystErrDirectly();
                if (receivedSystErr == NoErrorMessageBySCPI)
                {
                    isCleared = true;
                }
                else if (string.IsNullOrEmpty(receivedSystErr) || receivedSystErr == previousSystErr)
                {
                    // No answer, or the same answer again: the queue is not advancing.
                    isCleared = true;
                }
                // Only the last answer is kept, so the repeat check catches consecutive duplicates
                // only.
                previousSystErr = receivedSystErr;
            }
        }
        private void DenySimpleTerminalIfScriptingRunning()
        {
            // Index is read inside the dispatched callback, so the check uses the value current
            // when the callback runs, not the value that triggered it.
            SynchronizeDispatcher.InvokeDispatcher(async () =>
            {
                if (Index is SimpleTerminalIndex)
                {
                    var scriptingViewModel = BootstrapCore.ContainerManager.Resolve<ScriptingTerminalViewModel>();
                    // A false result from CanExit means scripting may not be left, so the
                    // selection is put back on the scripting sub-tab.
                    bool succeeded = await scriptingViewModel.CanExit();
                    if (!succeeded)
                    {
                        Index = ScriptingIndex;
                    }
                }
            });
        }
        /// <summary>
        /// Stores the raw answer. A null message or a message that is not a query answer leaves the
        /// previous value in place.
        /// </summary>
        private void QueryIDNCallback(IReceivedMessage receivedMessage)
        {
            if (receivedMessage is not null)
            {
                if (receivedMessage is ReceivedQueryMessage resultedMessage)
                {
                    CurrentDeviceIDN = resultedMessage.GetAnswer();
                }
            }
        }
        /// <summary>
        /// Sends the IDN query through Device.HandleRequest inside an action run by
        /// AsyncWapperHelper.WrapAsync. The answer is converted from registers for EtherCAT and
        /// Modbus, then trimmed. The result is empty when no query answer comes back.
        /// </summary>
        private async Task<string> ReadIDNDirectly()
        {
            string receivedIDN = string.Empty;
            Action action = new Action(() =>
            {
                // The result is taken from the value HandleRequest returns, assigned to the
                // captured local.
                var msg = Device.Programming.GetQueryIDNMessage(GetNonInteractiveMsgOptin(QueryIDNCallback));
                var receivedMessage = Device.HandleRequest(msg);
                if (receivedMessage is not null)
                {
                    if (receivedMessage is ReceivedQueryMessage resultedMessage)
                    {
                        receivedIDN = resultedMessage.GetAnswer();
                        if (!string.IsNullOrEmpty(receivedIDN))
                        {
                            if (Device.Interface is EInterface.EtherCAT)
                            {
                                receivedIDN = EtherCATHelper.ConvertRegisterToString(receivedIDN);
                            }
                            else if (Device.Interface is EInterface.Modbus)
                            {
                                receivedIDN = ModbusHelper.ConvertRegisterToString(receivedIDN);
                            }
                            receivedIDN = receivedIDN.Trim();
                        }
                    }
                }
            });
            await AsyncWapperHelper.WrapAsync(action);
            return receivedIDN;
        }
        /// <summary>
        /// Same path as ReadIDNDirectly, but for the SYSTem:ERRor query; an empty result makes
        /// ClearSystErrQueue stop.
        /// </summary>
        private async Task<string> ReadSystErrDirectly()
        {
            string receivedSystErr = string.Empty;
            Action action = new Action(() =>
            {
                var msg = Device.Programming.GetQuerySYSTemERRorMessage(GetNonInteractiveMsgOptin(QueryIDNCallback));
                var receivedMessage = Device.HandleRequest(msg);
                if (receivedMessage is not null)
                {
                    if (receivedMessage is ReceivedQueryMessage resultedMessage)
                    {
                        receivedSystErr = resultedMessage.GetAnswer();
                        if (!string.IsNullOrEmpty(receivedSystErr))
                        {
                            if (Device.Interface is EInterface.EtherCAT)
                            {
                                receivedSystErr = EtherCATHelper.ConvertRegisterToString(receivedSystErr);
                            }
                            else if (Device.Interface is EInterface.Modbus)
                            {
                                receivedSystErr = ModbusHelper.ConvertRegisterToString(receivedSystErr);
                            }
                            receivedSystErr = receivedSystErr.Trim();
                        }
                    }
                }
            });
            await AsyncWapperHelper.WrapAsync(action);
            return receivedSystErr;
        }
        private bool IsTheSameDevice(string receivedIDN)
        {
            // An empty read never counts as the same device, even if the stored IDN is also empty.
            return !string.IsNullOrEmpty(receivedIDN) &&
                   receivedIDN == CurrentDeviceIDN;
        }
        private void StopKeepAlive()
        {
            if (KeepAliveTimer is not null)
            {
                // Disables further callbacks before Dispose. Clearing the field makes repeated
                // calls harmless and lets StartKeepAlive create a fresh timer.
                KeepAliveTimer.Change(-1, -1);
                KeepAliveTimer.Dispose();
                KeepAliveTimer = null;
            }
        }
        private void StartKeepAlive()
        {
            // A due time of 0 fires the first query at once, then one every Interval ms on a
            // thread-pool thread.
            KeepAliveTimer = new System.Threading.Timer(ElapsedKeepAlive, null, 0, TerminalViewModel.Interval);
        }
        private void ElapsedKeepAlive(object a)
        {
            // Runs on a timer thread; the answer to the OUTPut query goes to
            // KeepAliveMessageCAllback, which does nothing with it.
            Device.Programming.QueryOUTPut(GetNonInteractiveMsgOptin(KeepAliveMessageCAllback));
        }
        private void KeepAliveMessageCAllback(IReceivedMessage receivedMessage) { }
        protected sealed override void FireOnShutDown(bool a)
        {
            // Any exception from stopping the timer is discarded, so shutdown carries on.
            try
            {
                StopKeepAlive();
            }
            catch (Exception)
            {
            }
        }
        protected async override Task FireIsActivatedChanged(TabStateEvent e)
        {
            if (e.IsActive)
            {
                // Background queries stay off while the tab is active and are turned back on only
                // after a successful exit check below.
                BackgroundQueriesEnable(false);
                if (Interface is EInterface.Modbus ||
                    Interface is EInterface.RS)
                {
                    StartKeepAlive();
                }
            }
            else
            {
                var scriptingViewModel = BootstrapCore.ContainerManager.Resolve<ScriptingTerminalViewModel>();
                // The scripting view model is asked first. If it sets e.Refuse, this method
                // returns at once, so the keep-alive keeps running and background queries stay
                // off.
                await scriptingViewModel.OnActivatedChanged(null, e);
                if (e.Refuse)
                {
                    return;
                }
                // The timer is stopped before the direct reads, so no keep-alive query is sent
                // while they run.
                if (Interface is EInterface.Modbus ||
                    Interface is EInterface.RS)
                {
                    StopKeepAlive();
                }
                ProgressBarState(EBackgroundStatus.ExitingTerminal);
                string receivedIDN = await ReadIDNDirectly();
                // A different or empty IDN leads to the failure branch.
                if (IsTheSameDevice(receivedIDN))
                {
                    // The error queue is not cleared for GEN language devices.
                    if (Language is not ELanguage.GEN)
                    {
                        await ClearSystErrQueue();
                    }
                    ProgressBarState(EBackgroundStatus.None);
                    BackgroundQueriesEnable(true);
                }
                else
                {
                    ProgressBarState(EBackgroundStatus.None);
                    // On mismatch the exit is marked refused, the device is fully disconnected and
                    // an error is shown; background queries are not re-enabled here.
                    e.Refuse = true;
                    BaseCoreViewModel.FullDisconnection(Device.Key);
                    NotifyErrorMessage(UserDialogMessages.ExitingTerminalFaieldMessage);
                }
            }
        }
        protected override void FireOnConnectionChange(ConnectionStatusEventArgs e)
        {
            base.FireOnConnectionChange(e);
            // A lost connection stops the keep-alive timer; only FireIsActivatedChanged starts it
            // again, when the tab becomes active.
            if (!e.IsConnected)
            {
                StopKeepAlive();
            }
        }
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // This call is not awaited, and CurrentDeviceIDN is set only when QueryIDNCallback
            // receives the answer.
            Device.Programming.QueryIDN(GetInteractiveMsgOptin(QueryIDNCallback));
        }
    }
}
