/*
 * Collects log entries handed to AddEntry. It keeps every raw entry and turns those allowed by the
 * current logger settings into colored rows in a visible list capped at MaxEntries. Almost every
 * change is queued as an action on a producer-consumer wrapper, taken by one background thread and
 * run on the UI dispatcher, so list changes happen in queue order on the UI thread. Pausing
 * diverts new rows to a holding list that is flushed on resume, and a settings change rebuilds the
 * rows from the stored entries. InitializeViewModel must start the queue, and Initialize must
 * create the lists, before AddEntry is used.
 */
namespace VirtualControlPanel.GUI.ViewModels.FriendlyLogger
{
    using MahApps.Metro.Controls;
    using MahApps.Metro.SimpleChildWindow;
    using Microsoft.Win32;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
    using VirtualControlPanel.CrossPlatform.Events.EventAggregator;
    using VirtualControlPanel.CrossPlatform.Helpers;
    using VirtualControlPanel.CrossPlatform.Models.FriendlyLogger;
    using VirtualControlPanel.CrossPlatform.MVVMHelpers;
    using VirtualControlPanel.CrossPlatform.Services;
    using VirtualControlPanel.CrossPlatform.Services.FriendlyLogger;
    using VirtualControlPanel.GUI.Helpers;
    using VirtualControlPanel.GUI.ViewModels.Base;
    using VirtualControlPanel.GUI.Views.FriendlyLogger;
    using VirtualControlPanel.UserMessages;
    using FenleVik.CoreHelpers.BootstrapCore;
    using FenleVik.CoreHelpers.UI;
    using System.Threading;

    internal class FriendlyLoggerViewModel : ConstantBaseViewModel, IFriendlyLogger, IConstant
    {
        private const string BusMonitorConsumerThreadName = "BusMonitorConsumer";
        /// <summary>
        /// Milliseconds KillThreads sleeps between checks of whether the consumer thread has ended.
        /// </summary>
        private const int WaitForThreadToEnd = 50;

        private const string FileFilters = "TXT Files (*.txt)|*.txt";
        private const string TXTExtension = ".txt";

        /// <summary>
        /// Cap on rows in DisplayedEntries only; the history list used for saving is not trimmed.
        /// </summary>
        private const int MaxEntries = 100;

        private Flyout flyout;

        /// <summary>
        /// Loaded from app preferences by UpdateSettings in the constructor and again after the
        /// settings window reports a change; Insert reads every filter flag and color from it.
        /// </summary>
        private FriendlyLoggerSettings Settings;
        /// <summary>
        /// Every entry passed to AddEntry since the last clear, kept unfiltered so FilterEntries
        /// can rebuild the rows under new settings.
        /// </summary>
        private IList<IEntry> AllEntries;
        /// <summary>
        /// Rows produced while paused; LoggerEnable(true) replays them through InsertLoggerEntry
        /// and then empties this list.
        /// </summary>
        private IList<LoggerRowModel> HoldPasuedEntries;

        private bool IsPaused;
        /// <summary>
        /// Taken only by ClearHistory around clearing both row lists.
        /// </summary>
        private object DisplayedEntriesLock;

        /// <summary>
        /// Every row shown since the last clear, in order. Unlike DisplayedEntries it is never
        /// trimmed, so saving writes the full session.
        /// </summary>
        private IList<LoggerRowModel> HistoryDisplayedEntries => historyDisplayedEntries ?? (historyDisplayedEntries = new List<LoggerRowModel>());
        private IList<LoggerRowModel> historyDisplayedEntries;

        #region Start/Stop Terminal Logic
        public Visibility StartTerminalVisibility
        {
            get => startTerminalVisibility;
            // Setting this to Visible collapses the Stop button, so exactly one of the two shows.
            // Setting it to Collapsed leaves the other alone, and there is no endless recursion
            // because the other setter only reacts to Visible.
            set
            {
                startTerminalVisibility = value;
                if (startTerminalVisibility == Visibility.Visible) StopTerminalVisibility = Visibility.Collapsed;
                OnPropertyChanged(nameof(StartTerminalVisibility));
            }
        }
        private Visibility startTerminalVisibility;

        public Visibility StopTerminalVisibility
        {
            get => stopTerminalVisibility;
            // Mirror of StartTerminalVisibility. Visible here means the terminal is running and
            // offers Stop.
            set
            {
                stopTerminalVisibility = value;
                if (stopTerminalVisibility == Visibility.Visible) StartTerminalVisibility = Visibility.Collapsed;
                OnPropertyChanged(nameof(StopTerminalVisibility));
            }
        }
        private Visibility stopTerminalVisibility;
        #endregion

        public ObservableCollection<LoggerRowModel> DisplayedEntries => displayedEntries ?? (displayedEntries = new ObservableCollection<LoggerRowModel>());
        private ObservableCollection<LoggerRowModel> displayedEntries;

        /// <summary>
        /// Set false while the settings window is open and true again afterwards; Initialize also
        /// sets it true once setup succeeds.
        /// </summary>
        public bool LoggenIsEnable
        {
            get => loggenIsEnable;
            set
            {
                loggenIsEnable = value;
                OnPropertyChanged(nameof(LoggenIsEnable));
            }
        }
        private bool loggenIsEnable;

        public int Selected
        {
            get => selected;
            set
            {
                selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }
        private int selected;

        /// <summary>
        /// Font weights handed to LoggerRowModel per row kind: query and response rows use
        /// QueryFont, sampler rows use SamplerFont, and so on.
        /// </summary>
        private string QueryFont = "Bold";
        private string SetFont = "Bold";
        private string ErrorFont = "Bold";
        private string EventFont = "Bold";
        private string SamplerFont = "Bold";

        #region Commands Logic
        public ICommand SaveLoggerCommand => saveLoggerCommand ?? (saveLoggerCommand = new RelayCommand(SaveLoggerExecute));
        private ICommand saveLoggerCommand;

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one. Each string becomes one
        /// line. A failure is logged and not rethrown, so the caller gets no signal.
        /// </summary>
        private void CreateTXTFile(string Path, IEnumerable<string> data)
        {
            try
            {
                FileStream fileStream = new FileStream(Path, FileMode.Create);

                using (StreamWriter stringOfSavedFrames = new StreamWriter(fileStream))
                {
                    foreach (string item in data)
                    {
                        stringOfSavedFrames.WriteLine(item);
                    }
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to create logger file.");
            }
        }

        private void SaveLoggerExecute()
        {
            try
            {
                IList<LoggerRowModel> CurretHistoryDisplayedEntries = HistoryDisplayedEntries;
                // Checks the untrimmed history, not the capped visible list, so a save covers rows
                // that have already scrolled out of view.
                if (CurretHistoryDisplayedEntries.Count() <= 0)
                {
                    NotifyErrorMessage(UserDialogMessages.LoggerContentEmpty);
                    return;
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    Filter = FileFilters,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Title = "Save an Wave File"
                };
                saveFileDialog.ShowDialog();
                // The file name stays empty when the dialog is cancelled, and nothing is written.
                if (saveFileDialog.FileName != string.Empty)
                {
                    string Path = saveFileDialog.FileName;
                    string Extension = System.IO.Path.GetExtension(Path);
                    // The extension check is an exact, case-sensitive match, so "log.txt" is
                    // written while "log.TXT" or any other extension writes nothing.
                    switch (Extension)
                    {
                        case TXTExtension:
                            CreateTXTFile(saveFileDialog.FileName, CreateLoggerContent(CurretHistoryDisplayedEntries));
                            break;
                    }
                }
            }
            catch
            {
                NotifyErrorMessage("");
            }
        }

        public ICommand ClearLoggerCommand => clearLoggerCommand ?? (clearLoggerCommand = new RelayCommand(ClearLoggerExecute));
        private ICommand clearLoggerCommand;

        /// <summary>
        /// Queued like the other actions, so the clear runs after every action already waiting. It
        /// empties the stored entries, so a later settings change cannot bring them back, then
        /// posts the clearing of both row lists.
        /// </summary>
        private void ClearLoggerExecute() => Producer(() => { SynchronizeDispatcher.InvokeDispatcher(() => { AllEntries.Clear(); ClearHistory(); }); });

        public ICommand ChangeLoggerSettings => changeLoggerSettings ?? (changeLoggerSettings = new RelayCommand(ChangeLoggerSettingsCommand));
        private ICommand changeLoggerSettings;

        /// <summary>
        /// LoggenIsEnable is false while the settings window is open and true again after it
        /// closes.
        /// </summary>
        private void ChangeLoggerSettingsCommand()=> Producer(() => { SynchronizeDispatcher.InvokeDispatcher(async () => { LoggenIsEnable = false; await ShowChangeLoggerSettingsWindow(); LoggenIsEnable = true; }); });

        public ICommand StartTerminalCommand => startTerminalCommand ?? (startTerminalCommand = new RelayCommand(StartTerminalExecute));
        private ICommand startTerminalCommand;

        private void StartTerminalExecute() => LoggerEnable(true);

        public ICommand StopTerminalCommand => stopTerminalCommand ?? (stopTerminalCommand = new RelayCommand(StopTerminalExecute));
        private ICommand stopTerminalCommand;
        private void StopTerminalExecute() => LoggerEnable(false);

        #endregion

        #region Producer Consumer

        protected Thread BusMonitorCPThread;
        /// <summary>
        /// Queue shared by all producers in this class and drained by the single thread started in
        /// StartConsume.
        /// </summary>
        private VirtualControlPanel.CrossPlatform.Services.ProducerConsumerWrapper<System.Action> LoggerActions;

        private void Producer(System.Action action) => LoggerActions.Producer(action);
        private System.Action Consume(ProducerConsumerWrapper<System.Action> producerConsumerWrapper)
        {
            return producerConsumerWrapper.Consume();
        }
        private bool IsAnsweringMessagesPCCanceled() => LoggerActions.IsCanceled();
        private void KillThreads()
        {
            // Polls every WaitForThreadToEnd ms until the consumer thread has exited, so StopPCs
            // must run first, as FireOnShutDown does, or this loop does not end.
            try
            {
                while (BusMonitorCPThread.IsAlive) Thread.Sleep(WaitForThreadToEnd);
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to kill all threads in device access");
            }
        }

        public void StartConsume(ProducerConsumerWrapper<System.Action> producerConsumerWrapper)
        {
            // Consume hands back the next queued action. The cancel check runs after Consume
            // returns, so an action taken after StopConsumer is dropped rather than run. An
            // OperationCanceledException, from Consume or an action, ends the loop. Other
            // exceptions are not caught here.
            BusMonitorCPThread = new Thread(() =>
                {
                    while (true)
                    {
                        try
                        {
                            var action = Consume(producerConsumerWrapper);
                            if (IsAnsweringMessagesPCCanceled()) break;
                            action();
                        }
                        catch (OperationCanceledException)
                        {
                            break;
                        }
                    }
                });
            BusMonitorCPThread.Name = BusMonitorConsumerThreadName;
            BusMonitorCPThread.Start();
        }
        private void StopPCs() => LoggerActions.StopConsumer();

        #endregion

        #region Start/Stop Terminal Logic
        private void LoggerEnable(bool state)
        {
            // The state change is queued, so it happens in order with row inserts already waiting.
            // When resuming, each held row is queued again through InsertLoggerEntry and runs
            // later with IsPaused false. Example: pause, three rows are held, resume, three new
            // insert actions are queued and the holding list is emptied at once. The closures keep
            // their own row references.
            Producer(() =>
            {
                SynchronizeDispatcher.InvokeDispatcher(
                delegate ()
                {
                    if (state)
                    {
                        StopTerminalVisibility = Visibility.Visible;
                        IsPaused = false;
                        if (HoldPasuedEntries.Count() > 0)
                        {
                            foreach (var loggerRow in HoldPasuedEntries)
                            {
                                InsertLoggerEntry(loggerRow);
                            }
                            HoldPasuedEntries.Clear();
                        }
                    }
                    else
                    {
                        StartTerminalVisibility = Visibility.Visible;
                        IsPaused = true;
                    }
                });
            });
        }
        #endregion

        public FriendlyLoggerViewModel()
        {
            UpdateSettings();
            // Stop starts visible and Start collapsed, matching IsPaused being false, so the
            // terminal begins running.
            StopTerminalVisibility = Visibility.Visible;
        }

        private async Task ShowChangeLoggerSettingsWindow()
        {
            FriendlyLoggerSettingsView messageBox = new FriendlyLoggerSettingsView() { IsModal = false };

            MetroWindow currentWindow = (MetroWindow)Application.Current.MainWindow;
            // The await completes when the child window closes. Only then is its view model
            // checked for changes.
            await ChildWindowManager.ShowChildWindowAsync(currentWindow, messageBox, ChildWindowManager.OverlayFillBehavior.FullWindow);
            FriendlyLoggerSettingsViewModel VM = messageBox.DataContext as FriendlyLoggerSettingsViewModel;
            if (VM != null)
            {
                if (VM.IsChanged)
                {
                    UpdateSettings();
                    // Rebuilds the rows under the new settings: the row lists are cleared and
                    // every stored entry goes through Insert again.
                    FilterEntries(AllEntries,Settings);
                }
            }
        }

        private void UpdateSettings()
        {
            // Preferences come from the container each time, so each call reads the current stored
            // settings.
            IAppPreferenceXml appPreference = ContainerManager.Resolve<IAppPreferenceXml>();
            FriendlyLoggerSettings settings= appPreference.GetLoggerSettings();
            Settings = settings;
        }

        private void FilterEntries(IEnumerable<IEntry> entries, FriendlyLoggerSettings settings)
        {
            ClearHistory();
            foreach (IEntry entry in entries)
            {
                Insert(entry, settings);
            }
        }

        /// <summary>
        /// Runs on the caller's thread and only queues rows through InsertLoggerEntry. The flags
        /// are bool?, and each is compared with == true, so a missing setting counts as off. The
        /// first branch whose flags and entry type match wins.
        /// </summary>
        private void Insert(IEntry entry, FriendlyLoggerSettings settings)
        {
            bool? AutomaticSamplerEnable = settings.GetBoolValue(settings.AutomaticSamplerEnableKey);
            bool? ShowSamples = settings.GetBoolValue(settings.ShowSamplesKey);
            bool? QueryComand = settings.GetBoolValue(settings.QueryComandEnableKey);
            bool? SetComand = settings.GetBoolValue(settings.SetComandEnableKey);
            bool? ResponseComand = settings.GetBoolValue(settings.ResponseComandEnableKey);
            bool? ErrorComand = settings.GetBoolValue(settings.ErrorComandEnableKey);
            bool? ConnectionEvent = settings.GetBoolValue(settings.ConnectionEventEnableKey);
            bool? DisconnectionEvent = settings.GetBoolValue(settings.DisconnectionEventEnableKey);
            bool? ReconnectionEvent = settings.GetBoolValue(settings.ReconnectionEventEnableKey);
            bool? TimeoutEvent = settings.GetBoolValue(settings.TimeoutEventEnableKey);

            string QueryCommand = settings.GetStringValue(settings.QueryCommandColorKey);
            string SetCommand = settings.GetStringValue(settings.SetCommandColorKey);
            string ResponseCommand = settings.GetStringValue(settings.ResponseCommandColorKey);
            string ErrorCommand = settings.GetStringValue(settings.ErrorCommandColorKey);
            string EventsColor = settings.GetStringValue(settings.EventsColorKey);

            // A query entry can yield two rows: the query with its write time and the answer with
            // its read time. If both flags are off, this branch is skipped and the later type
            // checks decide.
            if ((QueryComand == true || ResponseComand == true) && entry is QueryEntry queryEntry)
            {
                if (QueryComand == true)
                {
                    string Query = queryEntry.QueryMessage;
                    // Internal register syntax is removed from query and set text before display;
                    // answers and other messages are shown as they are.
                    Query = TerminalHelper.StripInternalRegisterSyntax(Query);

                    LoggerRowModel QueryLoggerRow = new LoggerRowModel(Query, QueryCommand, QueryFont, queryEntry.WriteTime);
                    InsertLoggerEntry(QueryLoggerRow);
                }
                if (ResponseComand == true)
                {
                    string Answer = queryEntry.Answer;
                    LoggerRowModel AnswerLoggerRow = new LoggerRowModel(Answer, ResponseCommand, QueryFont, queryEntry.ReadTime);
                    InsertLoggerEntry(AnswerLoggerRow);
                }
            }
            else if (SetComand == true && entry is SetEntry setEntry)
            {
                string Set = setEntry.SetMessage;
                Set = TerminalHelper.StripInternalRegisterSyntax(Set);
                LoggerRowModel SetLoggerRow = new LoggerRowModel(Set, SetCommand, SetFont, setEntry.WriteTime);
                InsertLoggerEntry(SetLoggerRow);
            }
            else if (ErrorComand == true && entry is ErrorEntry errorEntry)
            {
                LoggerRowModel ErrorLoggerRow = new LoggerRowModel(errorEntry.ErrorMessage, ErrorCommand, ErrorFont, errorEntry.Time);
                InsertLoggerEntry(ErrorLoggerRow);
            }
            else if (entry is EventEntry eventEntry)
            {
                // An event yields at most one row. The first kind that is both true on the entry
                // and enabled wins, in the order connection, disconnection, reconnection, timeout.
                if (eventEntry.IsConnection && ConnectionEvent == true)
                {
                    LoggerRowModel ConnectionLoggerRow = new LoggerRowModel(eventEntry.Message, EventsColor, EventFont, eventEntry.Time);
                    InsertLoggerEntry(ConnectionLoggerRow);
                }
                else if (eventEntry.IsDisconnection && DisconnectionEvent == true)
                {
                    LoggerRowModel DisconnectionLoggerRow = new LoggerRowModel(eventEntry.Message, EventsColor, EventFont, eventEntry.Time);
                    InsertLoggerEntry(DisconnectionLoggerRow);
                }
                else if (eventEntry.IsReconnection && ReconnectionEvent == true)
                {
                    LoggerRowModel ReonnectionLoggerRow = new LoggerRowModel(eventEntry.Message, EventsColor, EventFont, eventEntry.Time);
                    InsertLoggerEntry(ReonnectionLoggerRow);
                }
                else if (eventEntry.IsTimeout && TimeoutEvent == true)
                {
                    LoggerRowModel TimeoutLoggerRow = new LoggerRowModel(eventEntry.Message, EventsColor, EventFont, eventEntry.Time);
                    InsertLoggerEntry(TimeoutLoggerRow);
                }
            }
            else if (AutomaticSamplerEnable == true && ShowSamples == true && entry is AutomaticSamplerEntry automaticSamplerEntry)
            {
                if (QueryComand == true)
                {
                    string Query = automaticSamplerEntry.QueryMessage;
                    Query = TerminalHelper.StripInternalRegisterSyntax(Query);

                    LoggerRowModel QueryLoggerRow = new LoggerRowModel(Query, QueryCommand, SamplerFont, automaticSamplerEntry.ReadTime);
                    InsertLoggerEntry(QueryLoggerRow);
                }
                if (ResponseComand == true)
                {
                    LoggerRowModel AnswerLoggerRow = new LoggerRowModel(automaticSamplerEntry.Answer, ResponseCommand, SamplerFont, automaticSamplerEntry.ReadTime);
                    InsertLoggerEntry(AnswerLoggerRow);
                }
            }
            // Reset after every entry, even when no row was added.
            Selected = 0;
        }


        /// <summary>
        /// Queued, so stored entries keep the order in which AddEntry was called.
        /// </summary>
        private void StoreEntries(IEntry entry) => Producer(() => { SynchronizeDispatcher.InvokeDispatcher(() => { AllEntries.Add(entry); }); });

        private void InsertLoggerEntry(LoggerRowModel loggerRow)
        {
            Producer(() =>
            {
                SynchronizeDispatcher.InvokeDispatcher(
                delegate ()
                {
                    // The trim runs on every insert, including while paused, and trims only the
                    // visible list.
                    if (IsPaused) HoldPasuedEntries.Add(loggerRow);
                    else
                    {
                        HistoryDisplayedEntries.Add(loggerRow);
                        DisplayedEntries.Add(loggerRow);
                    }
                    LimitLogger(MaxEntries);
                });
            });
        }

        private void LimitLogger(int maxEntries)
        {
            // Drops the oldest rows from the front. Example: with 101 rows, one removal leaves the
            // newest 100.
            while (DisplayedEntries.Count() > maxEntries)
            {
                DisplayedEntries.RemoveAt(0);
            }
        }

        private static bool IsSampleEntry(IEntry entry) => (entry is AutomaticSamplerEntry);

        /// <summary>
        /// One line per row, taken from FullMessage, in list order.
        /// </summary>
        private static IEnumerable<string> CreateLoggerContent(IEnumerable<LoggerRowModel> displayedEntries)
        {
            IList<string> history = new List<string>();
            foreach (var displayedEntry in displayedEntries)
            {
                history.Add(displayedEntry.FullMessage);
            }
            return history;
        }

        public void AddEntry(IEntry entry)
        {
            // The entry is stored before its rows are queued, so a settings rebuild sees it.
            // Sampler entries leave the notification badge unchanged.
            StoreEntries(entry);
            Insert(entry,Settings);
            if (!IsSampleEntry(entry)) UpdateNotificationButton();
        }

        /// <summary>
        /// Posted directly to the dispatcher with BeginInvoke rather than through the action queue,
        /// and returns before the lists are cleared.
        /// </summary>
        public void ClearHistory() => SynchronizeDispatcher.BeginInvokeDispatcher(() => 
        {
            lock (DisplayedEntriesLock)
            {
                HistoryDisplayedEntries.Clear();
                DisplayedEntries.Clear();
            }
        });

        public void Initialize()
        {
            try
            {
                // Creates the lists that AddEntry, pause and clear rely on. A call to AddEntry
                // before this runs would find them unset.
                AllEntries = new List<IEntry>();
                HoldPasuedEntries = new List<LoggerRowModel>();
                IsPaused = false;
                DisplayedEntriesLock = new object();
                MetroWindow metroWindow = Application.Current.MainWindow as MetroWindow;
                if (metroWindow != null)
                {
                    // Finds the single flyout named "busMonitor"; SingleOrDefault throws if more
                    // than one matches. Any exception here is logged, and LoggenIsEnable then
                    // stays unset.
                    flyout = metroWindow.Flyouts?.Items.Cast<Flyout>().Where(item => item.Name == "busMonitor").SingleOrDefault();
                    flyout.ClosingFinished += FriendlyLoggerClosingFinished;
                    flyout.OpeningFinished += FriendlyLoggerOpeningFinished;
                }
                LoggenIsEnable= true;
            }
            catch (Exception ex)
            {
                GUILogger.LogToFile(ex, "Failed to initialize logger:");
            }
        }

        /// <summary>
        /// A new non-sample entry clears the badge when the logger flyout is open and increments it
        /// when the flyout is closed.
        /// </summary>
        public void UpdateNotificationButton() => SynchronizeDispatcher.InvokeDispatcher(() =>
        {
            if(flyout.IsOpen)
            {
                EventsManager.Instance.eventHanlder.GetEvent<ClearBadgeEvent>().Publish(true);
            }
            else
            {
                EventsManager.Instance.eventHanlder.GetEvent<IncrementBadgeEvent>().Publish(true);
            }
        });

        public void ToggleVisibilityState()
        {
            flyout.IsOpen = !flyout.IsOpen;
        }

        public bool IsOpened()
        {
            return flyout.IsOpen;
        }

        private void FriendlyLoggerOpeningFinished(object sender, RoutedEventArgs e)
        {
            // The badge is cleared when the flyout finishes opening; FriendlyLoggerClosingFinished
            // below does the same after closing.
            SynchronizeDispatcher.BeginInvokeDispatcher(() => { EventsManager.Instance.eventHanlder.GetEvent<ClearBadgeEvent>().Publish(true); } );
        }

        private void FriendlyLoggerClosingFinished(object sender, RoutedEventArgs e)
        {
            SynchronizeDispatcher.BeginInvokeDispatcher(() => { EventsManager.Instance.eventHanlder.GetEvent<ClearBadgeEvent>().Publish(true); });
        }

        /// <summary>
        /// Once the GUI has rendered, the main window and its flyouts exist for Initialize to find.
        /// </summary>
        protected override void FireOnGUIRenderedEvent(bool a) => Initialize();

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            // The queue and its consumer thread start here, before Initialize creates the lists,
            // so queued actions need those lists by the time they run.
            LoggerActions = new ProducerConsumerWrapper<System.Action>();
            StartConsume(LoggerActions);
        }

        protected override void FireOnShutDown(bool a)
        {
            base.FireOnShutDown(a);
            // Stops the consumer first so that KillThreads' wait for the thread to exit can end.
            StopPCs();
            KillThreads();
        }
    }
}
