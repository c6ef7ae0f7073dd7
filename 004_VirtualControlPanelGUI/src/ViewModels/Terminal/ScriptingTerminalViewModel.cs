/*
 * Backs the scripting terminal view: it keeps an editable list of script rows, builds a Script
 * from their text, runs it through an IRunner and shows the runner's events on the rows and in a
 * terminal history. Each add, delete, edit or file load rebuilds the whole row list from the rows'
 * OriginalInstruction text and refills IdBinding, so the instruction ids the runner reports can be
 * matched to rows. CurrentState decides which buttons are enabled: SetScriptingState applies a
 * fixed table for each state, and the Update*Enable helpers then also check the row count and the
 * selection. Runner event handlers change rows and history through SynchronizeDispatcher.
 * IdBinding is created only in InitializeViewModel, so that must run before any script is loaded
 * or run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using MahApps.Metro.SimpleChildWindow;
using FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.UI;
using FenleVik.CoreHelpers.Files;
using VirtualControlPanel.GUI.Views.Terminal;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.CrossPlatform.Services.Scripting;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using ScriptingErrors = VirtualControlPanel.CrossPlatform.Services.Scripting.Errors;
using TerminalServices = VirtualControlPanel.CrossPlatform.Services.Terminal;
using VirtualControlPanel.CrossPlatform.Events.Scripting;
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using static VirtualControlPanel.GUI.ViewModels.Base.BaseViewModel;
using VirtualControlPanel.UserMessages;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.GUI.ViewModels.Terminal
{
    /// <summary>
    /// View model behind the scripting terminal tab, with state for the script rows, runner control
    /// and the command history.
    /// </summary>
    internal class ScriptingTerminalViewModel : Base.DynamicBaseViewModel
    {
        #region Members

        /// <summary>
        /// Compared exactly against Path.GetExtension when saving a script, so only a lower-case
        /// ".txt" name is written.
        /// </summary>
        private const string TXTExtension = ".txt";
        private const string FileFilters = "TXT Files (*.txt)|*.txt";

        // Progress bar strings
        private const string PendingTitle = "Pending";
        /// <summary>
        /// Titles and fill levels shown on a row as it moves from pending through initializing and
        /// in progress to done or failed.
        /// </summary>
        private const string InProgressTitle = "In progress";
        private const string Initializing = "Initializing";
        private const string Pausing = "Paused";
        private const string DoneTitle = "Done";
        private const string FailedTitle = "Failed";
        // Progress bar values
        private const int FullProgressBarValue = 100;
        /// <summary>
        /// A step in progress shows half full, since the runner's events give no finer progress.
        /// </summary>
        private const int HalfProgressBarValue = 50;
        /// <summary>
        /// Also used in CanExit as the 10 ms wait between checks for the runner to stop.
        /// </summary>
        private const int InitializeProgressBarValue = 10;
        private const int EmptyProgressBarValue = 0;

        /// <summary>
        /// Cap on the visible history; FullScriptingHistory keeps every entry with no limit.
        /// </summary>
        private const int MaxScriptingHistory = 100;

        /// <summary>
        /// Order matters: "\r\n" comes first so a Windows line break splits once, not into two
        /// lines with an empty one between.
        /// </summary>
        private readonly string[] NewLinesSeparators = new string[] { "\r\n", "\r", "\n" };
        /// <summary>
        /// Runner for the last run started; null until RunScript and set back to null by
        /// ClearScript and Initialize2Idle.
        /// </summary>
        private IRunner CurrentScriptRunner;
        /// <summary>
        /// Last state passed to SetScriptingState; the Start and Step commands, the enable helpers
        /// and CanExit all branch on it.
        /// </summary>
        private EScriptState CurrentState;
        /// <summary>
        /// Maps each built instruction's Id to the row showing it, so runner events that carry only
        /// an instruction can find the row to update.
        /// </summary>
        private IDictionary<Guid, ScriptStepModel> IdBinding;
        private readonly Products.Enums.ELanguage Language;
        protected Products.Enums.EInterface Interface;
        /// <summary>
        /// Turns outgoing and received device messages into terminal entries, chosen by the device
        /// language and interface.
        /// </summary>
        private TerminalServices.ITerminalHandler TerminalHandler;
        /// <summary>
        /// Background thread writing the command history; kept so FireOnShutDown can abort it.
        /// </summary>
        private Thread SaveFileThread;

        /// <summary>
        /// Every entry received during the session; this is what gets saved to file.
        /// </summary>
        private IList<TerminalEntryModel> fullScriptingHistory;
        /// <summary>
        /// Bound copy of the history, trimmed to the newest MaxScriptingHistory entries by
        /// AddEntries.
        /// </summary>
        private ObservableCollection<TerminalEntryModel> scriptingHistory;
        private bool autoRepeatEnable;
        private bool addScriptLineEnable;
        private bool saveScriptToFileEnable;
        private bool deleteScriptLineEnable;
        private bool navigatingEnable;
        private int scriptSelectedIndex;
        private ScriptStepModel scriptSelectedItem;
        private bool autoRepeatChecked;
        private bool rereshScriptEnabled;
        private bool startEnable;
        private bool stepByStepEnable;
        private bool pauseEnable;
        private bool stopEnable;
        private bool loadScriptEnable;
        private ObservableCollection<ScriptStepModel> instructions;
        private Visibility errorsVisibility;
        private ObservableCollection<string> errors;
        private bool clearEnable;
        private bool clearCommandHistoryEnable;
        private bool saveCommandHistoryToFileEnable;

        #endregion

        #region Contructor

        /// <summary>
        /// Wires row list changes before anything else, so every later add, remove or clear
        /// recomputes the enable flags. The terminal handler is set to hide CR/LF markers and show
        /// both commands and responses.
        /// </summary>
        public ScriptingTerminalViewModel() : base()
        {
            Instructions.CollectionChanged += InstructionsChanged;
            this.Language = Device.Programming.GetLanguage();
            this.Interface = Device.Interface;
            this.TerminalHandler = TerminalServices.TerminalHandlerResolver.ResolveHandler(this.Language, this.Interface);
            TerminalHandler.CanShowCRLF = false;
            TerminalHandler.ShowCommandsCheked = true;
            TerminalHandler.ShowResponsesCheked = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first use; cleared only by ClearCommnadHistory.
        /// </summary>
        private IList<TerminalEntryModel> FullScriptingHistory
        {
            get
            {
                if (this.fullScriptingHistory == null)
                {
                    this.fullScriptingHistory = new List<TerminalEntryModel>();
                }
                return this.fullScriptingHistory;
            }
        }

        /// <summary>
        /// Created on first use; the view binds to this collection.
        /// </summary>
        public ObservableCollection<TerminalEntryModel> ScriptingHistory
        {
            get {
                if (this.scriptingHistory == null)
                {
                    this.scriptingHistory = new ObservableCollection<TerminalEntryModel>();
                }

                return this.scriptingHistory;
            }
        }

        public bool AutoRepeatEnable
        {
            get => this.autoRepeatEnable;
            set {
                this.autoRepeatEnable = value;
                OnPropertyChanged(nameof(this.AutoRepeatEnable));
            }
        }

        public bool AddScriptLineEnable
        {
            get => this.addScriptLineEnable;
            set {
                this.addScriptLineEnable = value;
                OnPropertyChanged(nameof(this.AddScriptLineEnable));
            }
        }

        /// <summary>
        /// Setting true enables saving only when there is at least one row; for example, entering
        /// Ready with an empty list leaves it false.
        /// </summary>
        public bool SaveScriptToFileEnable
        {
            get => this.saveScriptToFileEnable;
            set {
                if (value)
                {
                    this.saveScriptToFileEnable = (Instructions.Count() > 0);
                }
                else
                {
                    this.saveScriptToFileEnable = false;
                }
                

                OnPropertyChanged(nameof(this.SaveScriptToFileEnable));
            }
        }

        public bool DeleteScriptLineEnable
        {
            get => this.deleteScriptLineEnable;
            set {
                this.deleteScriptLineEnable = value;
                OnPropertyChanged(nameof(this.DeleteScriptLineEnable));
            }
        }

        public bool NavigatingEnable
        {
            get => this.navigatingEnable;
            set {
                this.navigatingEnable = value;
                OnPropertyChanged(nameof(this.NavigatingEnable));
            }
        }

        /// <summary>
        /// Each change also recomputes the move and delete buttons, which are off when the index is
        /// below zero (no selection).
        /// </summary>
        public int ScriptSelectedIndex
        {
            get => this.scriptSelectedIndex;
            set {
                this.scriptSelectedIndex = value;
                UpdateNavigatingEnable();
                UpdateDeleteScriptLineEnable();

                OnPropertyChanged(nameof(this.ScriptSelectedIndex));
            }
        }

        public ScriptStepModel ScriptSelectedItem
        {
            get => this.scriptSelectedItem;
            set {
                this.scriptSelectedItem = value;
                OnPropertyChanged(nameof(this.ScriptSelectedItem));
            }
        }

        public bool AutoRepeatChecked
        {
            get => this.autoRepeatChecked;
            set
            {
                this.autoRepeatChecked = value;
                OnPropertyChanged(nameof(this.AutoRepeatChecked));
            }
        }

        public bool RereshScriptEnabled
        {
            get => this.rereshScriptEnabled;
            set {
                this.rereshScriptEnabled = value;
                OnPropertyChanged(nameof(this.RereshScriptEnabled));
            }
        }

        public bool StartEnable
        {
            get => this.startEnable;
            set {
                this.startEnable = value;
                OnPropertyChanged(nameof(this.StartEnable));
            }
        }

        public bool StepByStepEnable
        {
            get => this.stepByStepEnable;
            set
            {
                this.stepByStepEnable = value;
                OnPropertyChanged(nameof(this.StepByStepEnable));
            }
        }

        public bool PauseEnable
        {
            get => this.pauseEnable;
            set
            {
                this.pauseEnable = value;
                OnPropertyChanged(nameof(this.PauseEnable));
            }
        }

        public bool StopEnable
        {
            get => this.stopEnable;
            set
            {
                this.stopEnable = value;
                OnPropertyChanged(nameof(this.StopEnable));
            }
        }

        public bool LoadScriptEnable
        {
            get => this.loadScriptEnable;
            set
            {
                this.loadScriptEnable = value;
                OnPropertyChanged(nameof(this.LoadScriptEnable));
            }
        }

        /// <summary>
        /// Created on first use, so the constructor can attach the CollectionChanged handler before
        /// any row exists.
        /// </summary>
        public ObservableCollection<ScriptStepModel> Instructions
        {
            get
            {
                if(this.instructions == null)
                {
                    this.instructions = new ObservableCollection<ScriptStepModel>();
                }

                return this.instructions;
            }
        }

        public Visibility ErrorsVisibility
        {
            get => this.errorsVisibility;
            set {
                this.errorsVisibility = value;
                OnPropertyChanged(nameof(this.ErrorsVisibility));
            }
        }

        public ObservableCollection<string> Errors
        {
            get {
                if (this.errors == null)
                {
                    this.errors = new ObservableCollection<string>();
                }

                return this.errors;
            }
        }

        public bool ClearEnable
        {
            get => this.clearEnable;
            set
            {
                this.clearEnable = value;
                OnPropertyChanged(nameof(this.ClearEnable));
            }
        }

        /// <summary>
        /// Setting true only takes effect when the visible history has entries; with an empty
        /// history it stays false and also turns off saving the history. SetScriptingState sets the
        /// save flag right after this one, so its own rule decides the final value.
        /// </summary>
        public bool ClearCommandHistoryEnable
        {
            get => this.clearCommandHistoryEnable;
            set
            {
                if(ScriptingHistory.Count() > 0)
                {
                    this.clearCommandHistoryEnable = value;
                }
                else
                {
                    this.clearCommandHistoryEnable = false;
                    this.SaveCommandHistoryToFileEnable = false;
                }
                
                OnPropertyChanged(nameof(this.ClearCommandHistoryEnable));
            }
        }

        /// <summary>
        /// Setting true enables saving only when FullScriptingHistory holds entries, so an empty
        /// session cannot be saved from the button.
        /// </summary>
        public bool SaveCommandHistoryToFileEnable
        {
            get => this.saveCommandHistoryToFileEnable;
            set {

                if (value)
                {
                    saveCommandHistoryToFileEnable = (FullScriptingHistory.Count() > 0);
                }
                else
                {
                    saveCommandHistoryToFileEnable = false;
                }


                OnPropertyChanged(nameof(this.SaveCommandHistoryToFileEnable));
            }
        }

        #endregion

        #region Commands

        private ICommand deleteScriptLineCommand;
        /// <summary>
        /// Commands are created on first access and then reused, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand DeleteScriptLineCommand
        {
            get
            {
                if (this.deleteScriptLineCommand == null)
                {
                    this.deleteScriptLineCommand = new RelayCommand(DeleteScriptLineExecute);
                }

                return this.deleteScriptLineCommand;
            }
        }
        /// <summary>
        /// Removes the selected row and moves the selection to the row that takes its place. For
        /// example, with five rows, deleting index 4 leaves four rows and selects index 3, while
        /// deleting index 2 selects the row that moved up to index 2. LoadScript then rebuilds
        /// every row from its text, and InternalLoadScript puts the selection back to index 0.
        /// </summary>
        private void DeleteScriptLineExecute()
        {
            ScriptStepModel selectedModel = this.ScriptSelectedItem;
            if (selectedModel != null)
            {
                int index = Instructions.IndexOf(selectedModel);
                if (index >= 0)
                {
                    Instructions.Remove(selectedModel);
                    int instructionsCount = Instructions.Count();
                    if(instructionsCount > 0)
                    {
                        if(index == 0)
                        {
                            this.ScriptSelectedIndex = 0;
                        }
                        else if(index == instructionsCount)
                        {
                            this.ScriptSelectedIndex = instructionsCount - 1;
                        }
                        else
                        {
                            this.ScriptSelectedIndex = index;
                        }
                    }
                }
            }
            // Runs even when nothing was removed, so the rows and the error list are always
            // rebuilt from the current text.
            LoadScript();
        }

        private ICommand addScriptLineCommand;
        public ICommand AddScriptLineCommand
        {
            get
            {
                if (this.addScriptLineCommand == null)
                {
                    this.addScriptLineCommand = new RelayCommand(AddScriptLineExecute);
                }

                return this.addScriptLineCommand;
            }
        }
        /// <summary>
        /// Opens the add/edit child window, waits for it to close and appends its text as a new
        /// row. The dialog is given the labels already in the script and the current language and
        /// interface, and starts with the query option checked.
        /// </summary>
        private async void AddScriptLineExecute()
        {
            AddOrEditInstrcutionView addEditControl = new AddOrEditInstrcutionView() { IsModal = false };
            object childWindowDataContext = addEditControl.DataContext;
            if (childWindowDataContext is AddOrEditInstrcutionViewModel addInstructionViewModel)
            {
                addInstructionViewModel.SetLabels(GetAllLabels());
                addInstructionViewModel.Language = Device.Programming.GetLanguage();
                addInstructionViewModel.Interface = Interface;
                addInstructionViewModel.QueryInstructionChecked = true;
            }

            // Execution resumes here only after the child window has closed, so ScriptLine holds
            // what the user entered.
            await ChildWindowManager.ShowChildWindowAsync(System.Windows.Application.Current.MainWindow, addEditControl);

            childWindowDataContext = addEditControl.DataContext;
            if (childWindowDataContext is AddOrEditInstrcutionViewModel editInstructionViewModel)
            {
                // An empty ScriptLine means the window was closed without an instruction, so
                // nothing is added.
                if (!String.IsNullOrEmpty(editInstructionViewModel.ScriptLine))
                {
                    // The string overload does not register the row in IdBinding; LoadScript right
                    // after rebuilds every row and the id map from the text.
                    AddInstruction(editInstructionViewModel.ScriptLine);
                    LoadScript();
                }
            }
        }

        private ICommand navigatingScriptLineUpCommand;
        public ICommand NavigatingScriptLineUpCommand
        {
            get
            {
                if (this.navigatingScriptLineUpCommand == null)
                {
                    this.navigatingScriptLineUpCommand = new RelayCommand(NavigatingScriptLineUpExecute);
                }

                return this.navigatingScriptLineUpCommand;
            }
        }
        /// <summary>
        /// Moves the selected row one place up by removing it and inserting it again. The row
        /// object stays the same, so its IdBinding entry still points to it. For example, a row at
        /// index 3 moves to index 2 and the selection follows it. The top row does not move.
        /// </summary>
        private void NavigatingScriptLineUpExecute()
        {
            ScriptStepModel selectedModel = this.ScriptSelectedItem;
            if (selectedModel != null)
            {
                int selectedIndex = Instructions.IndexOf(selectedModel);
                int previousIndex = selectedIndex - 1;
                if (previousIndex >= 0)
                {
                    // Remove and Insert each raise CollectionChanged, so the enable flags are
                    // recomputed twice on the way.
                    Instructions.Remove(selectedModel);
                    Instructions.Insert(previousIndex, selectedModel);
                    this.ScriptSelectedIndex = previousIndex;
                }
            }
        }

        private ICommand navigatingScriptLineDownCommand;
        public ICommand NavigatingScriptLineDownCommand
        {
            get
            {
                if (this.navigatingScriptLineDownCommand == null)
                {
                    this.navigatingScriptLineDownCommand = new RelayCommand(NavigatingScriptLineDownExecute);
                }

                return this.navigatingScriptLineDownCommand;
            }
        }
        /// <summary>
        /// Same as moving up but toward the end. The last row does not move because nextIndex would
        /// equal Count.
        /// </summary>
        private void NavigatingScriptLineDownExecute()
        {
            ScriptStepModel selectedModel = this.ScriptSelectedItem;
            if (selectedModel != null)
            {
                int selectedIndex = Instructions.IndexOf(selectedModel);
                int nextIndex = selectedIndex + 1;
                if (nextIndex < Instructions.Count())
                {
                    Instructions.Remove(selectedModel);
                    Instructions.Insert(nextIndex, selectedModel);
                    this.ScriptSelectedIndex = nextIndex;
                }
            }
        }

        private ICommand loadScriptFileCommand;
        public ICommand LoadScriptFileCommand
        {
            get
            {
                if (this.loadScriptFileCommand == null)
                {
                    this.loadScriptFileCommand = new RelayCommand(LoadScriptFileExecute);
                }

                return this.loadScriptFileCommand;
            }
        }
        /// <summary>
        /// Loads a script from a text file chosen by the user, builds it and shows its rows and any
        /// parse errors. A file that is empty or only whitespace is rejected with a message and
        /// leaves the current script alone.
        /// </summary>
        private void LoadScriptFileExecute()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = FileFilters,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Load a script"
            };

            if (openFileDialog.ShowDialog() == true)
            {
                string filePath = openFileDialog.FileName;
                string extension = Path.GetExtension(openFileDialog.FileName);

                // Path.GetExtension returns null only for a null path, so this check passes for
                // any chosen file.
                if (extension != null)
                {
                    using (TxtReader txtReader = new TxtReader(filePath))
                    {
                        string text = txtReader.ReadAllFile();
                        
                        if (string.IsNullOrEmpty(text) || string.IsNullOrWhiteSpace(text))
                        {
                            NotifyErrorMessage(UserDialogMessages.EmptyFile);
                        }
                        else
                        {
                            // StringSplitOptions.None keeps blank lines, so "a\r\n\r\nb" gives
                            // "a", "" and "b", and each becomes its own row.
                            string[] allLines = text.Split(NewLinesSeparators, StringSplitOptions.None);
                            
                            Script script = CreateScript(allLines);
                            // The build result is not checked here; parse failures reach the user
                            // through ShowErrors in InternalLoadScript.
                            script.Build();

                            // Resets to Idle and drops the previous runner and rows before loading
                            // the new ones.
                            Initialize2Idle();
                            InternalLoadScript(script);
                        }
                    }
                }
            }
        }

        private ICommand saveScriptToFileCommand;
        public ICommand SaveScriptToFileCommand
        {
            get
            {
                if (this.saveScriptToFileCommand == null)
                {
                    this.saveScriptToFileCommand = new RelayCommand(SaveScriptToFileExecute);
                }

                return this.saveScriptToFileCommand;
            }
        }
        /// <summary>
        /// Writes each row's OriginalInstruction text as one line of a text file, so the file can
        /// be loaded again with LoadScriptFile.
        /// </summary>
        private void SaveScriptToFileExecute()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = FileFilters,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Save a Script File"
            };

            // The dialog result is not read; a cancelled dialog leaves FileName empty, which the
            // next check catches.
            saveFileDialog.ShowDialog();

            // If the file name is not an empty string open it for saving.
            if (saveFileDialog.FileName != string.Empty)
            {
                string filePath = saveFileDialog.FileName;
                string extension = Path.GetExtension(filePath);

                if (extension != null)
                {
                    IEnumerable<string> data = GetDataLines(Instructions);
                    // Any other extension, such as one from a name typed without the filter,
                    // writes nothing and shows no message.
                    if (extension == TXTExtension)
                    {
                        CreateTXTFile(saveFileDialog.FileName, data);
                    }
                }
            }
        }

        private ICommand saveCommandHistoryToFileCommand;
        public ICommand SaveCommandHistoryToFileCommand
        {
            get
            {
                if (this.saveCommandHistoryToFileCommand == null)
                {
                    this.saveCommandHistoryToFileCommand = new RelayCommand(SaveCommandHistoryToFileExecute);
                }

                return this.saveCommandHistoryToFileCommand;
            }
        }
        /// <summary>
        /// Writes the full history on a background thread so a long history does not block the UI.
        /// An empty history shows a warning and writes nothing.
        /// </summary>
        private void SaveCommandHistoryToFileExecute()
        {
            if (FullScriptingHistory.Count() <= 0)
            {
                NotifyMessage(UserWarnings.SaveEmptyFileTitle, UserWarnings.SaveEmptyFileMessage);
                return;
            }


            string suggestedName = "Scripting Command History";
            // Null means the user cancelled the save dialog.
            string Path = GetDirectoryAndFileName(suggestedName);
            if (Path == null) return;

            // Any exception in the write is caught on the worker thread and reported as an error
            // message, so it does not end the process.
            SaveFileThread = new Thread(() => { try { WriteToLogFile(FullScriptingHistory, Path); } catch { NotifyErrorMessage(UserDialogMessages.SaveFileField); } });
            SaveFileThread.Name = "SaveFileThread";
            SaveFileThread.Start();
        }

        private ICommand startScriptCommand;
        public ICommand StartScriptCommand
        {
            get
            {
                if (this.startScriptCommand == null)
                {
                    this.startScriptCommand = new RelayCommand(StartScriptExecute);
                }

                return this.startScriptCommand;
            }
        }
        /// <summary>
        /// Start means "run from the top" in Ready and "resume" in Paused or Debug; in every other
        /// state the command does nothing.
        /// </summary>
        private void StartScriptExecute()
        {
            switch (this.CurrentState)
            {
                case EScriptState.Ready:
                    RunScript(false);
                    break;
                case EScriptState.Done:
                    break;
                case EScriptState.Running:
                    break;
                case EScriptState.Paused:
                    ContinueRunningScript();
                    break;
                case EScriptState.Debug:
                    ContinueRunningScript();
                    break;
                case EScriptState.Canceled:
                    break;
                case EScriptState.Terminated:
                    break;
                case EScriptState.Idle:
                    break;
                case EScriptState.Stoped:
                    break;
                default:
                    break;
            }
        }

        private ICommand stopScriptCommand;
        public ICommand StopScriptCommand
        {
            get
            {
                if (this.stopScriptCommand == null)
                {
                    this.stopScriptCommand = new RelayCommand(StopScriptExecute);
                }

                return this.stopScriptCommand;
            }
        }
        /// <summary>
        /// Needs a runner; Stop is enabled only in Running, Paused and Debug, and those states come
        /// from a runner's events.
        /// </summary>
        private void StopScriptExecute()
        {
            StopRunner();
        }

        private ICommand stepByStepCommand;
        public ICommand StepByStepCommand
        {
            get
            {
                if (this.stepByStepCommand == null)
                {
                    this.stepByStepCommand = new RelayCommand(StepByStepExecute);
                }

                return this.stepByStepCommand;
            }
        }
        /// <summary>
        /// Step means "run in debug mode" in Ready and "execute the next step" in Paused or Debug;
        /// every other state ignores it.
        /// </summary>
        private void StepByStepExecute()
        {
            switch (this.CurrentState)
            {
                case EScriptState.Ready:
                    RunScript(true);
                    break;
                case EScriptState.Done:
                    break;
                case EScriptState.Running:
                    break;
                case EScriptState.Paused:
                    StepOver();
                    break;
                case EScriptState.Debug:
                    StepOver();
                    break;
                case EScriptState.Canceled:
                    break;
                case EScriptState.Terminated:
                    break;
                case EScriptState.Idle:
                    break;
                case EScriptState.Stoped:
                    break;
                default:
                    break;
            }
        }

        private ICommand refeashScriptCommand;
        public ICommand RereshScriptCommand
        {
            get
            {
                if (this.refeashScriptCommand == null)
                {
                    this.refeashScriptCommand = new RelayCommand(RefreshScriptExecute);
                }

                return this.refeashScriptCommand;
            }
        }
        /// <summary>
        /// Rebuilds from the current row text and drops the runner, so a run that has finished,
        /// been cancelled or stopped is back in Ready with every row pending.
        /// </summary>
        private void RefreshScriptExecute()
        {
            Script script = GetScript();
            script.Build();

            ClearScript();
            InternalLoadScript(script);
        }

        private ICommand pauseScriptCommand;
        public ICommand PauseScriptCommand
        {
            get
            {
                if (this.pauseScriptCommand == null)
                {
                    this.pauseScriptCommand = new RelayCommand(PausedScriptExecute);
                }

                return this.pauseScriptCommand;
            }
        }
        private void PausedScriptExecute()
        {
            // Only asks the runner to pause; the state changes when PausedScriptEvent arrives.
            CurrentScriptRunner.RequestPause();
        }

        private ICommand clearInstructionsCommand;
        public ICommand ClearInstructionsCommand
        {
            get
            {
                if (this.clearInstructionsCommand == null)
                {
                    this.clearInstructionsCommand = new RelayCommand(ClearInstructionsExecute);
                }

                return this.clearInstructionsCommand;
            }
        }
        /// <summary>
        /// In Debug or Paused the runner is unsubscribed before it is asked to stop, so its later
        /// events do not reach this view model.
        /// </summary>
        private void ClearInstructionsExecute()
        {
            if (CurrentState  == EScriptState.Debug || CurrentState == EScriptState.Paused)
            {
                if (CurrentScriptRunner != null)
                {
                    UnsubscribeRunnerEvents(CurrentScriptRunner);
                }
                StopRunner();
            }

            ClearScript();
            // Set explicitly because the rows may already have been empty, in which case clearing
            // raises no change that would move the state to Idle.
            SetScriptingState(EScriptState.Idle);
        }

        private ICommand clearCommandHistoryCommand;
        public ICommand ClearCommandHistoryCommand
        {
            get
            {
                if (this.clearCommandHistoryCommand == null)
                {
                    this.clearCommandHistoryCommand = new RelayCommand(ClearCommandHistoryExecute);
                }

                return this.clearCommandHistoryCommand;
            }
        }
        /// <summary>
        /// Both lists are cleared before the flags are set, so the setters see empty history and
        /// turn both buttons off.
        /// </summary>
        private void ClearCommandHistoryExecute()
        {
            ClearCommnadHistory();
            ClearCommandHistoryEnable = false;
            SaveCommandHistoryToFileEnable = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Asks for a save path with the suggested name, offering text or any file type; returns
        /// the full path, or null if cancelled.
        /// </summary>
        private string GetDirectoryAndFileName(string SuggestedName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*",
                FileName = SuggestedName

            };
            if (saveFileDialog.ShowDialog() == true)
            {
                string dir = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                return saveFileDialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Writes one line per entry using its FullName. FileMode.Append means saving to an
        /// existing file adds to its end rather than replacing it.
        /// </summary>
        private void WriteToLogFile(IEnumerable<TerminalEntryModel> history, string Path)
        {
            string content = string.Join(Environment.NewLine, history.Select(entry => entry.FullName));
            LogFiles file = new LogFiles(Path);
            file.WriteTXTLogFile(content, FileMode.Append);
        }

        /// <summary>
        /// Only Idle, Ready and Stoped count as not running; Done, Debug, Paused, Canceled and
        /// Terminated all count as running here.
        /// </summary>
        private bool IsScriptingRunning()
        {
            return !(CurrentState == EScriptState.Idle ||
                     CurrentState == EScriptState.Ready ||
                    (CurrentState == EScriptState.Stoped));
        }

        /// <summary>
        /// FileMode.Create replaces an existing file. Any exception is caught and reported only
        /// through the false return.
        /// </summary>
        private bool CreateTXTFile(string Path, IEnumerable<string> data)
        {
            try
            {
                FileStream logFile = new FileStream(Path, FileMode.Create);
                using (StreamWriter streamWriter = new StreamWriter(logFile))
                {
                    foreach (string line in data)
                    {
                        streamWriter.WriteLine(line);
                    }
                }
                logFile.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Yes/no prompt used by RunScript; true means run the script even though it did not parse.
        /// </summary>
        private Task<bool> WarningUserWithChallengeAsync()
        {
            return NotifyDialogMessageYesNo("Invalid Script",
                                            "The current script could not be parsed successfully. Do you want to load it anyway?");
        }

        /// <summary>
        /// Must remove the same handlers that SubscribeRunnerEvents adds, so an old runner cannot
        /// keep changing this view model after it is replaced.
        /// </summary>
        private void UnsubscribeRunnerEvents(IRunner scriprtRunner)
        {
            scriprtRunner.ScriptBeginEvent -= ScriptBeginEvent;
            scriprtRunner.BeginNewStepEvent -= BeginNewStepEvent;
            scriprtRunner.ExecutingStepEvent -= ExecutingStepEvent;
            scriprtRunner.CommandStepDoneEvent -= CommandStepDoneEvent;
            scriprtRunner.PreWriteReadOperationEvent -= PreWriteReadOperationEvent;
            scriprtRunner.QueryStepDoneEvent -= QueryStepDoneEvent;
            scriprtRunner.DelayStepDoneEvent -= DelayStepDoneEvent;
            scriprtRunner.RepeatStepDoneEvent -= RepeatStepDoneEvent;
            scriprtRunner.CompleteStepEvent -= CompleteStepEvent;
            scriprtRunner.ScriptCompleteEvent -= ScriptCompleteEvent;
            scriprtRunner.WaitStepOverEvent -= WaitStepOverEvent;
            scriprtRunner.PausedScriptEvent -= PausedScriptEvent;
            scriprtRunner.ScriptContinueEvent -= ScriptContinueEvent;
            scriprtRunner.ScriptAutoRepeatEvent -= ScriptAutoRepeatEvent;
            scriprtRunner.ScriptCanceledEvent -= ScriptCanceledEvent;
            scriprtRunner.ScriptTerminatedEvent -= ScriptTerminatedEvent;
        }

        /// <summary>
        /// Every handler here is called with the runner's instruction, whose Id is looked up in
        /// IdBinding, so subscribe only after InternalLoadScript has loaded that same script.
        /// </summary>
        private void SubscribeRunnerEvents(IRunner scriprtRunner)
        {
            scriprtRunner.ScriptBeginEvent += ScriptBeginEvent;
            scriprtRunner.BeginNewStepEvent += BeginNewStepEvent;
            scriprtRunner.ExecutingStepEvent += ExecutingStepEvent;
            scriprtRunner.CommandStepDoneEvent += CommandStepDoneEvent;
            scriprtRunner.PreWriteReadOperationEvent += PreWriteReadOperationEvent;
            scriprtRunner.QueryStepDoneEvent += QueryStepDoneEvent;
            scriprtRunner.DelayStepDoneEvent += DelayStepDoneEvent;
            scriprtRunner.RepeatStepDoneEvent += RepeatStepDoneEvent;
            scriprtRunner.CompleteStepEvent += CompleteStepEvent;
            scriprtRunner.ScriptCompleteEvent += ScriptCompleteEvent;
            scriprtRunner.WaitStepOverEvent += WaitStepOverEvent;
            scriprtRunner.PausedScriptEvent += PausedScriptEvent;
            scriprtRunner.ScriptContinueEvent += ScriptContinueEvent;
            scriprtRunner.ScriptAutoRepeatEvent += ScriptAutoRepeatEvent;
            scriprtRunner.ScriptCanceledEvent += ScriptCanceledEvent;
            scriprtRunner.ScriptTerminatedEvent += ScriptTerminatedEvent;
        }

        /// <summary>
        /// Updates one row through the dispatcher and also selects it, so the selected row follows
        /// the step being executed. Ids not in IdBinding are ignored. clearResult empties the reply
        /// shown from an earlier run.
        /// </summary>
        private void SetScriptModelState(Guid id, bool isProcessing, double progressBarValue, string state, bool clearResult=false)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                if (IdBinding.TryGetValue(id, out ScriptStepModel scriptStepModel))
                {
                    int selectedIndex = Instructions.IndexOf(scriptStepModel);
                    this.ScriptSelectedIndex = selectedIndex;

                    scriptStepModel.ProgressBarValue = progressBarValue;
                    scriptStepModel.IsProcessing = isProcessing;
                    scriptStepModel.State = state;
                    if (clearResult)
                    {
                        scriptStepModel.Reply = string.Empty;
                    }
                }
            });
        }

        /// <summary>
        /// Puts the device's answer on the row for the given instruction, through the dispatcher;
        /// unknown ids are ignored.
        /// </summary>
        private void SetReplay(Guid id, string repay)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                if (IdBinding.TryGetValue(id, out ScriptStepModel scriptStepModel))
                {
                    // On Modbus and USB the reply has internal register syntax stripped
                    // before display.
                    if (Interface == Products.Enums.EInterface.Modbus ||
                    Interface == Products.Enums.EInterface.USB)
                    {
                        repay = TerminalHelper.StripInternalRegisterSyntax(repay);
                    }
                    scriptStepModel.Reply = repay;
                }
            }
            );
        }

        /// <summary>
        /// Records the new state and applies a fixed enable table for it. The save and
        /// clear-history setters still check their own lists, so true in the table means "allowed
        /// if there is data". The last three calls refine add, move and delete, which also depend
        /// on the row count and the selection.
        /// </summary>
        private void SetScriptingState(EScriptState state)
        {
            this.CurrentState = state;
            switch (state)
            {
                case EScriptState.Ready:
                    AutoRepeatEnable = true;
                    RereshScriptEnabled = true;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = true;
                    StepByStepEnable = true;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = true;
                    SaveScriptToFileEnable = true;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                case EScriptState.Running:
                    AutoRepeatEnable = false;
                    RereshScriptEnabled = false;
                    ClearEnable = false;
                    ClearCommandHistoryEnable = false;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = true;
                    StopEnable = true;
                    LoadScriptEnable = false;
                    SaveScriptToFileEnable = false;
                    SaveCommandHistoryToFileEnable = false;
                    break;
                case EScriptState.Paused:
                    AutoRepeatEnable = false;
                    RereshScriptEnabled = false;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = true;
                    StepByStepEnable = true;
                    PauseEnable = false;
                    StopEnable = true;
                    LoadScriptEnable = false;
                    SaveScriptToFileEnable = false;
                    SaveCommandHistoryToFileEnable = false;
                    break;
                case EScriptState.Debug:
                    AutoRepeatEnable = false;
                    RereshScriptEnabled = false;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = true;
                    StepByStepEnable = true;
                    PauseEnable = false;
                    StopEnable = true;
                    LoadScriptEnable = false;
                    SaveScriptToFileEnable = false;
                    SaveCommandHistoryToFileEnable = false;
                    break;
                case EScriptState.Done:
                    AutoRepeatEnable = true;
                    RereshScriptEnabled = true;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = true;
                    SaveScriptToFileEnable = true;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                case EScriptState.Idle:
                    AutoRepeatEnable = true;
                    RereshScriptEnabled = false;
                    ClearEnable = false;
                    ClearCommandHistoryEnable = true;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = true;
                    SaveScriptToFileEnable = false;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                case EScriptState.Canceled:
                    AutoRepeatEnable = false;
                    RereshScriptEnabled = true;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = false;
                    SaveScriptToFileEnable = true;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                case EScriptState.Terminated:
                    AutoRepeatEnable = false;
                    RereshScriptEnabled = true;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = false;
                    SaveScriptToFileEnable = true;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                case EScriptState.Stoped:
                    AutoRepeatEnable = true;
                    RereshScriptEnabled = true;
                    ClearEnable = true;
                    ClearCommandHistoryEnable = true;
                    StartEnable = false;
                    StepByStepEnable = false;
                    PauseEnable = false;
                    StopEnable = false;
                    LoadScriptEnable = true;
                    SaveScriptToFileEnable = true;
                    SaveCommandHistoryToFileEnable = true;
                    break;
                default:
                    break;
            }

            // These depend on CurrentState as well as the rows, so they run after it has been set
            // above.
            UpdateAddScriptLineEnable();
            UpdateNavigatingEnable();
            UpdateDeleteScriptLineEnable();
        }

        /// <summary>
        /// Delete is allowed only in Idle or Ready, with at least one row and a selection.
        /// </summary>
        private void UpdateDeleteScriptLineEnable()
        {
            int instructionCount = Instructions.Count();
            EScriptState state = CurrentState;
            if (instructionCount == 0 ||
                state == EScriptState.Running ||
                state == EScriptState.Debug || 
                state == EScriptState.Paused || 
                state == EScriptState.Canceled || 
                state == EScriptState.Terminated ||
                state == EScriptState.Stoped || 
                state == EScriptState.Done ||
                ScriptSelectedIndex < 0)
            {
                DeleteScriptLineEnable = false;
            }
            else
            {
                DeleteScriptLineEnable = true;
            }
        }

        /// <summary>
        /// Same rule as delete: only in Idle or Ready, with rows and a selection.
        /// </summary>
        private void UpdateNavigatingEnable()
        {
            int instructionCount = Instructions.Count();
            EScriptState state = CurrentState;
            
            if (instructionCount == 0 ||
                state == EScriptState.Running ||
                state == EScriptState.Debug ||
                state == EScriptState.Paused ||
                state == EScriptState.Canceled ||
                state == EScriptState.Terminated ||
                state == EScriptState.Stoped ||
                state == EScriptState.Done ||
                ScriptSelectedIndex < 0)
            {
                NavigatingEnable = false;
            }
            else
            {
                NavigatingEnable = true;
            }
        }

        /// <summary>
        /// Rows can be added only while no script is loaded into a runner or the loaded one has not
        /// started.
        /// </summary>
        private void UpdateAddScriptLineEnable()
        {
            switch (CurrentState)
            {
                case EScriptState.Idle:
                case EScriptState.Ready:
                    AddScriptLineEnable = true;
                    break;
                default:
                    AddScriptLineEnable = false;
                    break;
            }
        }

        /// <summary>
        /// Appends entries to both histories on the dispatcher, then trims the visible one from the
        /// oldest end. For example, 95 visible entries plus 10 new give 105, so the first 5 are
        /// removed from view while FullScriptingHistory keeps all of them.
        /// </summary>
        private void AddEntries(IEnumerable<TerminalEntryModel> entryModels)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                foreach (TerminalEntryModel entryModel in entryModels)
                {
                    FullScriptingHistory.Add(entryModel);
                    ScriptingHistory.Add(entryModel);
                }

                while(ScriptingHistory.Count() > MaxScriptingHistory)
                {
                    ScriptingHistory.RemoveAt(0);
                }
            });
        }

        /// <summary>
        /// Shows a repeat's progress as its count and a percentage. For example, iteration 2 of 5
        /// gives 2/5 × 100 = 40 and the text "2/5". The division is in double, so a total of zero
        /// gives NaN or infinity rather than an exception.
        /// </summary>
        private void UpdateExeutingScriptModelState(Guid guid, int currentIteration, int totalIteration)
        {
            double progressBarValue = ((double)currentIteration / (double)totalIteration) * FullProgressBarValue;
            SetScriptModelState(guid, false, progressBarValue, $"{currentIteration}/{totalIteration}", true);
        }

        /// <summary>
        /// Pending also clears the row's reply, so a new run or repeat does not show old answers.
        /// </summary>
        private void UpdatePendingScriptModelState(Guid guid)
        {
            SetScriptModelState(guid, false, EmptyProgressBarValue, PendingTitle, true);
        }

        private void UpdateInitializingScriptModelState(Guid guid)
        {
            SetScriptModelState(guid, true, InitializeProgressBarValue, Initializing);
        }

        /// <summary>
        /// Paused shows an empty bar and keeps the existing reply.
        /// </summary>
        private void UpdatePausedScriptModelState(Guid guid)
        {
            SetScriptModelState(guid, false, EmptyProgressBarValue, Pausing);
        }

        private void UpdateProcessingScriptModelState(Guid guid)
        {
            SetScriptModelState(guid, true, HalfProgressBarValue, InProgressTitle);
        }

        /// <summary>
        /// Both outcomes fill the bar; only the title differs.
        /// </summary>
        private void UpdateDoneScriptModelState(Guid guid, bool isFailure)
        {
            if (!isFailure)
            {
                SetScriptModelState(guid, false, FullProgressBarValue, DoneTitle);
            }
            else
            {
                SetScriptModelState(guid, false, FullProgressBarValue, FailedTitle);
            }
        }

        /// <summary>
        /// After a repeat jumps back, sets every row from the jump target up to the repeat row back
        /// to pending, then shows the iteration count on the repeat row. For example, a repeat at
        /// index 4 aimed at index 1 during iteration 2 of 3 makes rows 1 to 4 pending, and row 4
        /// then reads "2/3" at about 66.7.
        /// </summary>
        private void InitializeScriptModelOnJumping(Guid currentId, Guid targetId, int totalIteration, int currentIteration)
        {
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                if (IdBinding.TryGetValue(currentId, out ScriptStepModel currentStepModel) &&
                    IdBinding.TryGetValue(targetId, out ScriptStepModel currentTargetModel))
                {
                    int currentIndex = Instructions.IndexOf(currentStepModel);
                    int targetIndex = Instructions.IndexOf(currentTargetModel);
                    for (int index = targetIndex; index <= currentIndex; index++)
                    {
                        // Takes the key at this position in IdBinding's order, which
                        // InternalLoadScript fills in the same order as Instructions.
                        UpdatePendingScriptModelState(IdBinding.ElementAt(index).Key);
                    }
                    UpdateExeutingScriptModelState(currentId, currentIteration, totalIteration);
                }
            });
        }

        /// <summary>
        /// Needs a non-null runner; the state changes only when the runner reports it has stopped
        /// or was cancelled.
        /// </summary>
        private void StopRunner()
        {
            CurrentScriptRunner.RequestStop();
        }

        private void ClearCommnadHistory()
        {
            ScriptingHistory.Clear();
            FullScriptingHistory.Clear();
        }

        /// <summary>
        /// Drops the runner and all rows. The Reset from ClearInstructions moves the state to Idle
        /// through InstructionsChanged.
        /// </summary>
        private void ClearScript()
        {
            if(CurrentScriptRunner != null)
            {
                UnsubscribeRunnerEvents(CurrentScriptRunner);
            }
            
            CurrentScriptRunner = null;
            ClearInstructions();
            IdBinding.Clear();
        }

        /// <summary>
        /// Rebuilds a Script from the rows, refuses to run it if any error blocks, asks before
        /// running one that failed to parse, then loads it into the rows and starts a new runner.
        /// Async void, so the confirmation can be awaited from a command.
        /// </summary>
        private async void RunScript(bool debugMode)
        {
            // The old runner is unsubscribed first so that, if this run is refused below, its
            // events still no longer update the rows.
            if(CurrentScriptRunner != null)
            {
                UnsubscribeRunnerEvents(CurrentScriptRunner);
            }

            Script script = GetScript();

            bool buildSucceeded = script.Build();

            // If there is a validation error at this point, prohibit running.
            IEnumerable<ScriptingErrors.IErrors> errors = script.GetErrors();
            bool shouldBlock = errors.Any(error => error.ShouldBlock()); 
            if (shouldBlock) 
            { 
                NotifyErrorMessage(UserDialogMessages.ScriptingBlockMessage);
                return;
            }

            // Blocking errors were handled above, so any failure left here is one the user may
            // choose to run anyway.
            if (!buildSucceeded)
            {
                // Ask the user whether to proceed with a script that failed to parse
                // True == Proceed
                // False == Halt processing
                if (!await WarningUserWithChallengeAsync()) return;
            }

            // Loading refills IdBinding from this Script's instructions, the same ones the runner
            // will raise events for.
            InternalLoadScript(script);
            CurrentScriptRunner = new ScriptRunner(script, Device, AutoRepeatChecked);
            SubscribeRunnerEvents(CurrentScriptRunner);
            CurrentScriptRunner.Start(debugMode);
        }

        private void StepOver()
        {
            CurrentScriptRunner.StepOver();
        }

        private void ContinueRunningScript()
        {
            CurrentScriptRunner.Continue();
        }

        /// <summary>
        /// Builds with the device language read in the constructor; lines are used as given, blank
        /// ones included.
        /// </summary>
        private Script CreateScript(IEnumerable<string> instructions)
        {
            return new Script(instructions, Language);
        }

        /// <summary>
        /// Replaces all rows with the script's instructions and rebuilds IdBinding. The state ends
        /// as Ready with the first row selected. Clearing first briefly moves the state to Idle
        /// through InstructionsChanged; the Ready set here replaces that.
        /// </summary>
        private void InternalLoadScript(Script script)
        {
            ClearInstructions();
            IdBinding.Clear();

            IEnumerable<IInstruction> instructions = script.GetInstructions();
            foreach (IInstruction instruction in instructions)
            {
                AddInstruction(instruction);
            }

            SetScriptingState(EScriptState.Ready);
            this.ScriptSelectedIndex = 0;
            ShowErrors(script);
        }

        /// <summary>
        /// Rebuilds the rows from their own text so edits and moves are parsed again; the return
        /// tells whether the build succeeded.
        /// </summary>
        private bool LoadScript()
        {
            Script script = GetScript();
            bool buildSucceeded = script.Build();

            InternalLoadScript(script);

            // Return whether the build was successful.
            return buildSucceeded;
        }

        /// <summary>
        /// Makes a row for a built instruction, listens for edits on it and registers it under the
        /// instruction's Id. Adding the same Id twice makes Dictionary.Add throw, which is why
        /// InternalLoadScript clears IdBinding first.
        /// </summary>
        private void AddInstruction(IInstruction instruction)
        {
            var scriptStepModel = new ScriptStepModel
            {
                OriginalInstruction = instruction.OriginalInstruction,
                Value = instruction.ToString(),
                InstructionType = Enum.GetName(typeof(EInstruction), instruction.Type)
            };
            scriptStepModel.ScriptValueEditEvent += FireOnScriptValueEditEvent;
            Instructions.Add(scriptStepModel);
            IdBinding.Add(instruction.Id, scriptStepModel);

            UpdatePendingScriptModelState(instruction.Id);
        }

        /// <summary>
        /// Returns the text of every Label row. Rows added as plain text have no type until the
        /// next rebuild, so they are not included.
        /// </summary>
        private IEnumerable<string> GetAllLabels()
        {
            IEnumerable<string> extractLabels = Instructions.Where(instruction => instruction.InstructionType == Enum.GetName(typeof(EInstruction), EInstruction.Label))
                             .Select(instruction => instruction.Value);

            return extractLabels;
        }

        /// <summary>
        /// Adds a row holding only raw text, with no id and no type; callers rebuild with
        /// LoadScript afterward.
        /// </summary>
        private void AddInstruction(string instruction)
        {
            var scriptStepModel = new ScriptStepModel();
            scriptStepModel.ScriptValueEditEvent += FireOnScriptValueEditEvent;
            Instructions.Add(scriptStepModel);
            if (instruction != null)
            {
                scriptStepModel.OriginalInstruction = instruction;
            }
        }

        /// <summary>
        /// Removes the edit handler before clearing so rows that have been removed cannot trigger
        /// LoadScript later.
        /// </summary>
        private void ClearInstructions()
        {
            foreach (ScriptStepModel scriptStepModel in Instructions)
            {
                scriptStepModel.ScriptValueEditEvent -= FireOnScriptValueEditEvent;
            }

            Instructions.Clear();
        }

        /// <summary>
        /// Any edit to a row rebuilds the whole script from text, which also re-checks it for
        /// errors.
        /// </summary>
        private void FireOnScriptValueEditEvent(object sender, ScriptValueEditEvent e)
        {
            LoadScript();
        }

        /// <summary>
        /// Leaves the view with no rows, no runner and no errors shown. IdBinding is not cleared
        /// here; InternalLoadScript clears it.
        /// </summary>
        private void Initialize2Idle()
        {
            SetScriptingState(EScriptState.Idle);
            this.ErrorsVisibility = Visibility.Collapsed;
            CurrentScriptRunner = null;
            ClearInstructions();
        }

        /// <summary>
        /// Shows the error panel only when the script is invalid and reports at least one message;
        /// otherwise it is collapsed.
        /// </summary>
        private void ShowErrors(Script script)
        {
            Errors.Clear();
            if (!script.IsScriptValid)
            {
                IEnumerable<ScriptingErrors.IErrors> errors = script.GetErrors();
                foreach (ScriptingErrors.IErrors error in errors)
                {
                    Errors.AddRange(error.GetErrors());
                }
            }

            this.ErrorsVisibility = (Errors.Count() > 0) ? Visibility.Visible : Visibility.Collapsed;
        }

        private Script GetScript()
        {
            IEnumerable<string> instructions = GetDataLines(Instructions);
            return new Script(instructions, Language);
        }

        /// <summary>
        /// The rows' OriginalInstruction text is the source for every rebuild and for saving to
        /// file.
        /// </summary>
        private IEnumerable<string> GetDataLines(IEnumerable<ScriptStepModel> scriptStepModels)
        {
            return scriptStepModels.Select(scriptModel => scriptModel.OriginalInstruction);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Returns true when no script is running. Otherwise it asks the user; on yes it requests a
        /// stop and polls every 10 ms until the state is Idle, Ready or Stoped. Since Done,
        /// Canceled and Terminated count as running, the wait ends only when a later event changes
        /// the state to one of those three.
        /// </summary>
        public async Task<bool> CanExit()
        {
            if (IsScriptingRunning())
            {
                if (await NotifyDialogMessageYesNo(UserDialogMessages.ScriptingTitle, UserDialogMessages.ScriptingRunningMessage))
                {
                    CurrentScriptRunner.RequestStop();
                    while (IsScriptingRunning())
                    {
                        // Wait until the current script has stopped
                        await Task.Delay(InitializeProgressBarValue);
                    }

                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only a repeat that succeeded resets rows, since a successful repeat is what sends the
        /// runner back to its target.
        /// </summary>
        private void RepeatStepDoneEvent(object sender, RepeatStepDoneEvent e)
        {
            if (e.Instruction.Result == EInstructionResult.Succeeded)
            {
                InitializeScriptModelOnJumping(e.Instruction.Id,
                                               e.TargerId,
                                               e.TotalIteration,
                                               e.CurrentIteration);
            }
        }

        private void DelayStepDoneEvent(object sender, DelayStepDoneEvent e)
        {
        }

        /// <summary>
        /// Shows a non-blank query answer on its row and adds the exchange to the history; blank
        /// answers change neither.
        /// </summary>
        private void QueryStepDoneEvent(object sender, QueryStepDoneEvent e)
        {
            if (e.ReceivedMessage is ReceivedQueryMessage receivedQueryMessage)
            {
                string retrievedMessage = receivedQueryMessage.GetAnswer();
                if (!String.IsNullOrEmpty(retrievedMessage) && !String.IsNullOrWhiteSpace(retrievedMessage))
                {   
                    SetReplay(e.Instruction.Id, retrievedMessage);

                    IEnumerable<TerminalEntryModel> entries = TerminalHandler.ConvertMessageToTerminalEntry(receivedQueryMessage);
                    AddEntries(entries);
                }
            }
        }

        /// <summary>
        /// Same as the query case, but uses the set message's validation reply.
        /// </summary>
        private void CommandStepDoneEvent(object sender, CommandStepDoneEvent e)
        {
            if (e.ReceivedMessage is ReceivedSetMessage receivedSetMessage)
            {
                string retrievedMessage = receivedSetMessage.GetReceivedValidationMessage();
                if (!String.IsNullOrEmpty(retrievedMessage) && !String.IsNullOrWhiteSpace(retrievedMessage))
                {
                    SetReplay(e.Instruction.Id, retrievedMessage);

                    IEnumerable<TerminalEntryModel> entries = TerminalHandler.ConvertMessageToTerminalEntry(receivedSetMessage);
                    AddEntries(entries);
                }
            }
        }

        /// <summary>
        /// Logs the outgoing message before the device write/read, so the history shows what was
        /// sent even if no reply comes back. On Modbus and USB the internal register syntax is
        /// stripped from each entry's text first.
        /// </summary>
        private void PreWriteReadOperationEvent(object sender, PreWriteReadOperationEvent e)
        {
            IMessage message = e.Message;
            if (message != null)
            {
                IEnumerable<TerminalEntryModel> entries = TerminalHandler.ConvertMessageToTerminalEntry(message);

                // For the case Modbus or USB
                if(Interface == EInterface.Modbus || 
                    Interface == EInterface.USB)
                {
                    foreach(TerminalEntryModel entry in entries)
                    {
                        entry.Text = TerminalHelper.StripInternalRegisterSyntax(entry.Text);
                    }
                }
                AddEntries(entries);
            }
        }

        /// <summary>
        /// The runner is waiting for a step command, so Start and Step are enabled through the
        /// Debug state.
        /// </summary>
        private void WaitStepOverEvent(object sender, WaitStepOverEvent e)
        {
            SetScriptingState(EScriptState.Debug);
        }

        private void ScriptBeginEvent(object sender, ScriptBeginEvent e)
        {
            // SetScriptingState already runs these three updates; they run again here once the
            // state has changed.
            SetScriptingState(EScriptState.Running);
            UpdateAddScriptLineEnable();
            UpdateNavigatingEnable();
            UpdateDeleteScriptLineEnable();
        }

        /// <summary>
        /// Only Delay rows show the paused look; other rows keep their current display.
        /// </summary>
        private void PausedScriptEvent(object sender, PausedScriptEvent e)
        {
            SetScriptingState(EScriptState.Paused);
            switch (e.Instruction.Type)
            {
                case EInstruction.Delay:
                    Guid id = e.Instruction.Id;
                    UpdatePausedScriptModelState(id);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts a paused Delay row back to in progress.
        /// </summary>
        private void ScriptContinueEvent(object sender, ScriptContinueEvent e)
        {
            SetScriptingState(EScriptState.Running);
            switch (e.Instruction.Type)
            {
                case EInstruction.Delay:
                    Guid id = e.Instruction.Id;
                    UpdateProcessingScriptModelState(id);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Before the next pass of an auto-repeat run, every row goes back to pending with its
        /// reply cleared.
        /// </summary>
        private void ScriptAutoRepeatEvent(object sender, ScriptAutoRepeatEvent e)
        {
            foreach (KeyValuePair<Guid, ScriptStepModel> iter in IdBinding)
            {
                UpdatePendingScriptModelState(iter.Key);
            }
            SetScriptingState(EScriptState.Running);
            UpdateAddScriptLineEnable();
            UpdateNavigatingEnable();
            UpdateDeleteScriptLineEnable();
        }

        private void ScriptCompleteEvent(object sender, ScriptCompleteEvent e)
        {
            SetScriptingState(EScriptState.Done);
        }

        private void ScriptCanceledEvent(object sender, ScriptCanceledEvent e)
        {
            SetScriptingState(EScriptState.Canceled);
        }

        private void BeginNewStepEvent(object sender, BeginNewStepEvent e)
        {
            UpdateInitializingScriptModelState(e.Instruction.Id);
        }

        private void ExecutingStepEvent(object sender, ExecutingStepEvent e)
        {
            UpdateProcessingScriptModelState(e.Instruction.Id);
        }

        /// <summary>
        /// Only failed or other non-succeeded results change the row here: Failed shows "Failed"
        /// and any other shows "Done". A succeeded step keeps what the earlier events set.
        /// </summary>
        private void CompleteStepEvent(object sender, CompleteStepEvent e)
        {
            if (e.Instruction.Result != EInstructionResult.Succeeded)
            {
                bool isFailed = e.Instruction.Result == EInstructionResult.Failed;
                UpdateDoneScriptModelState(e.Instruction.Id, isFailed);
            }
        }

        /// <summary>
        /// A stopped run ends in Stoped, which CanExit counts as no longer running.
        /// </summary>
        private void ScriptTerminatedEvent(object sender, ScriptTerminatedEvent e)
        {
            SetScriptingState(EScriptState.Stoped);
        }

        /// <summary>
        /// Add, Remove and Reset recompute the delete and move buttons; an empty list always drops
        /// the state to Idle. Move and Replace actions are ignored.
        /// </summary>
        private void InstructionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Add || 
                e.Action == NotifyCollectionChangedAction.Reset)
            {
                UpdateDeleteScriptLineEnable();
                UpdateNavigatingEnable();

                int instructionsCount = Instructions.Count();
                if (instructionsCount == 0)
                {
                    SetScriptingState(EScriptState.Idle);
                }
            }   
        }
        #endregion

        #region Overides
        /// <summary>
        /// On shutdown, aborts any history write still running and asks the runner to stop;
        /// exceptions are swallowed so shutdown continues.
        /// </summary>
        protected override sealed void FireOnShutDown(bool a)
        {
            try
            {
                if(SaveFileThread != null) SaveFileThread.Abort();
                if (this.CurrentScriptRunner != null) CurrentScriptRunner.RequestStop();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the theme color from preferences, applies it to TerminalEntryModel and redraws the
        /// visible entries on the dispatcher. Entries only in FullScriptingHistory are not redrawn.
        /// </summary>
        protected override void FireOnThemesChangedEvent(byte[] color)
        {
            base.FireOnThemesChangedEvent(color);
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                IAppPreferenceXml preferences = ContainerManager.Resolve<IAppPreferenceXml>();
                string ThemeColorStr = preferences.GetThemeColor();
                TerminalEntryModel.UpdateThemeColor(ThemeColorStr);

                foreach (TerminalEntryModel entry in ScriptingHistory)
                {
                    entry.UpdateColors();
                }

            });
        }
        /// <summary>
        /// Refuses the tab change when a script is running and the user declines to stop it.
        /// </summary>
        public override async Task OnActivatedChanged(object sender, TabStateEvent e)
        {
            await base.OnActivatedChanged(sender, e);
            if (!(await CanExit()))
            {
                e.Refuse = true;
            }
        }

        /// <summary>
        /// Starts in Idle with errors hidden and creates IdBinding; loads and runs depend on this
        /// having happened.
        /// </summary>
        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            SetScriptingState(EScriptState.Idle);
            this.ErrorsVisibility = System.Windows.Visibility.Collapsed;
            IdBinding = new Dictionary<Guid, ScriptStepModel>();
        }

        #endregion
    }
}
