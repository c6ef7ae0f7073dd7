/*
 * Runs a terminal window that sends typed commands to the connected device and shows the commands
 * and answers as entries. Typed text goes through SendAll or, for USB, through SendRegisters,
 * which turns a read/write form into query or set messages. Each sent message, and each answer
 * arriving through CallbackAnswer, is stored raw in MessagesHistory and rendered into
 * TerminalHistory by the terminal handler chosen for the device's language and interface. Filter
 * and CRLF toggles are forwarded to that handler, and the filter command re-renders the stored raw
 * messages. Past inputs are kept newest first for recall, and the rendered history can be appended
 * to a text file on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BootstrapCore = FenleVik.CoreHelpers.BootstrapCore;
using FenleVik.CoreHelpers.Files;
using FenleVik.CoreHelpers.UI;
using VirtualControlPanel.CrossPlatform;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Services.Terminal;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;
using VirtualControlPanel.UserMessages;

using Microsoft.Win32;
using FenleVik.CoreHelpers.BootstrapCore;

namespace VirtualControlPanel.GUI.ViewModels.Terminal
{
    internal class SimpleTerminalViewModel : DynamicBaseViewModel
    {
        // Finalization File Thread
        private Thread SaveFileThread = null;

        // Data members //
        // Finalization File
        private const string SuggestedFileName = "TraceResponses";
        /// <summary>
        /// Raw messages kept so the visible history can be rebuilt from scratch when a display
        /// filter changes; cleared only by ClearExecute.
        /// </summary>
        private List<IMessage> messagesHistory = null;
        /// <summary>
        /// Sent inputs, newest at index 0, because InsertCommandHistory always inserts at the
        /// front.
        /// </summary>
        private List<string> commands = null;
        /// <summary>
        /// Index into Commands of the recalled input; -1 means the user is editing fresh text held
        /// in TempInput. It starts at 0 and becomes -1 after the first send.
        /// </summary>
        private int CommandsIterator = 0;
        /// <summary>
        /// Holds the unsent text the user had typed when recall began, so stepping forward past the
        /// newest command restores it.
        /// </summary>
        private string TempInput;
        private ELanguage Language;
        private EInterface Interface;
        private ITerminalHandler TerminalHandler;

        // Next command Global Data members
        private ESeries Series;
        private IProgramming Programming;
        private ISeries Product;

        // Class Properies //
        private string exampleToolTip;
        private ObservableCollection<TerminalEntryModel> terminalHistory = null;
        private bool sendButtonEnabled;
        private string userInputCommand;
        private bool showResponsesCheked;
        private bool showCommandsCheked;
        private bool canShowCRLF;
        private string displayWatermark;
        private Visibility showLineCharactersVisibility;
        private Visibility guideHeleperVisibility;



        #region Constructors

        /// <summary>
        /// Reads the interface and programming from Device and picks the terminal handler by
        /// language and interface. It sets the theme names and colour on TerminalEntryModel before
        /// any entry is created, so entries are built with the current theme.
        /// </summary>
        public SimpleTerminalViewModel() : base()
        {
            // Data members //
            Product = Device.Product;
            Interface = Device.Interface;
            Programming = Device.Programming;

            // Initialization //
            Language = Programming.GetLanguage();
            TerminalHandler = TerminalHandlerResolver.ResolveHandler(Language, Interface);
            IAppPreferenceXml preferences = BootstrapCore.ContainerManager.Resolve<IAppPreferenceXml>();

            // Behavior based on UI State and Series //
            TerminalEntryModel.UpdateThemeNames(preferences.LightTheme, preferences.DarkTheme);
            string hexColo = preferences.GetThemeColor();
            TerminalEntryModel.UpdateThemeColor(hexColo);
        }

        #endregion Constructors



        #region Properties

        /// <summary>
        /// Created on first access, so the list is never null for callers.
        /// </summary>
        private List<IMessage> MessagesHistory
        {
            get
            {
                if (messagesHistory == null)
                    messagesHistory = new List<IMessage>();
                return messagesHistory;
            }
        }

        private List<string> Commands
        {
            get
            {
                if (commands == null)
                    commands = new List<string>();
                return commands;
            }
        }

        public string ExampleToolTip 
        { 
            get
            {
                return this.exampleToolTip; 
            }
            set
            {
                this.exampleToolTip = value;
                OnPropertyChanged(nameof(ExampleToolTip));
            }
        }

        /// <summary>
        /// Bound list of rendered entries. Additions arriving from answers are marshalled through
        /// the dispatcher in AddTerminalHistory, because a WPF-bound ObservableCollection must
        /// change on the UI thread.
        /// </summary>
        public ObservableCollection<TerminalEntryModel> TerminalHistory
        {
            get
            {
                if (terminalHistory == null)
                    terminalHistory = new ObservableCollection<TerminalEntryModel>();
                return terminalHistory;
            }
        }

        public bool SendButtonEnabled
        {
            get
            {
                return sendButtonEnabled;
            }
            set
            {
                sendButtonEnabled = value;
                OnPropertyChanged(nameof(SendButtonEnabled));
            }
        }

        /// <summary>
        /// Every assignment, including clearing after a send and recalling history, recomputes
        /// SendButtonEnabled, so the button tracks the text without separate bookkeeping.
        /// </summary>
        public string UserInputCommand
        {
            get
            {
                return userInputCommand;
            }
            set
            {
                userInputCommand = value;
                SendButtonEnabled = CanSendMessage(userInputCommand);
                OnPropertyChanged(nameof(UserInputCommand));
            }
        }

        /// <summary>
        /// Stores the value locally for binding and also pushes it to TerminalHandler, which
        /// renders entries; ShowFilterChangedCommand then re-renders the history.
        /// </summary>
        public bool ShowResponsesCheked
        {
            get
            {
                return showResponsesCheked;
            }
            set
            {
                this.showResponsesCheked = value;
                TerminalHandler.ShowResponsesCheked = value;
                OnPropertyChanged(nameof(ShowResponsesCheked));
            }
        }

        public bool ShowCommandsCheked
        {
            get
            {
                return showCommandsCheked;
            }
            set
            {
                this.showCommandsCheked = value;
                TerminalHandler.ShowCommandsCheked = value;
                OnPropertyChanged(nameof(ShowCommandsCheked));
            }
        }

        /// <summary>
        /// Forwarded to the handler the same way, so newly converted entries use the current
        /// setting.
        /// </summary>
        public bool CanShowCRLF
        {
            get
            {
                return canShowCRLF;
            }
            set
            {
                canShowCRLF = value;
                TerminalHandler.CanShowCRLF = value;
                OnPropertyChanged(nameof(CanShowCRLF));
            }
        }

        public string DisplayWatermark
        {
            get
            {
                return this.displayWatermark;
            }
            set
            {
                this.displayWatermark = value;
                OnPropertyChanged(nameof(DisplayWatermark));
            }
        }

        public Visibility ShowLineCharactersVisibility { 
            get
            {
                return this.showLineCharactersVisibility;
            }
            set
            {
                this.showLineCharactersVisibility = value;
                OnPropertyChanged(nameof(ShowLineCharactersVisibility));
            }
        }

        public Visibility GuideHeleperVisibility
        {
            get
            {
                return this.guideHeleperVisibility;
            }
            set
            {
                this.guideHeleperVisibility = value;
                OnPropertyChanged(nameof(GuideHeleperVisibility));
            }
        }

        #endregion Properties



        #region Commands

        private ICommand sendMessageCommand;
        public ICommand SendMessageCommand
        {
            get
            {
                if (sendMessageCommand == null)
                    sendMessageCommand = new RelayCommand(() => SendMessageExecute());
                return sendMessageCommand;
            }
        }
        /// <summary>
        /// For USB the register-style path is taken; every other interface sends the text as a raw
        /// command. Blank input does nothing.
        /// </summary>
        private async void SendMessageExecute()
        {
            if (CanSendMessage(UserInputCommand))
            {
                if (Interface == EInterface.USB || Interface == EInterface.USB)
                    await SendRegisters();
                else
                    await SendAll();
            }
        }

        private ICommand nextCommandCommand;
        public ICommand NextCommandCommand
        {
            get
            {
                if (nextCommandCommand == null)
                    nextCommandCommand = new RelayCommand(() => NextCommandExecute());
                return nextCommandCommand;
            }
        }
        /// <summary>
        /// Steps toward newer inputs. Example with Commands ["b","a"] and iterator 1: Next gives
        /// "b" at 0, then -1 restores TempInput, and a further Next returns early.
        /// </summary>
        private void NextCommandExecute()
        {
            // To allow when < 0
            if (CommandsIterator < 0)
                return;

            // All past commands have been shown, current user input non empty and not shown
            CommandsIterator--;
            // Stepping past the newest command brings back the text the user was typing before
            // recall began.
            if (CommandsIterator < 0)
            {
                CommandsIterator = -1;
                UserInputCommand = TempInput;
            }
            else
            {
                UserInputCommand = Commands[CommandsIterator];
            }
        }

        private ICommand previousCommandCommand;
        public ICommand PreviousCommandCommand
        {
            get
            {
                if (previousCommandCommand == null)
                    previousCommandCommand = new RelayCommand(() => PreviousCommandExecute());
                return previousCommandCommand;
            }
        }
        /// <summary>
        /// Steps toward older inputs. Example with ["b","a"], iterator -1 and typed "x": TempInput
        /// becomes "x" and "b" is shown, then "a"; a third call stops because 2 is past the last
        /// index.
        /// </summary>
        private void PreviousCommandExecute()
        {
            if (Commands.Count <= 0)
                return;

            // All past commands have been shown
            if (CommandsIterator + 1 > Commands.Count - 1)
                return;

            // All past commands have been shown, current user input non empty and not shown
            if (CommandsIterator == -1)
                TempInput = UserInputCommand;
            CommandsIterator++;
            UserInputCommand = Commands[CommandsIterator];
        }

        // windows misc
        private ICommand showFilterChangedCommand;
        public ICommand ShowFilterChangedCommand
        {
            get
            {
                if (showFilterChangedCommand == null)
                    showFilterChangedCommand = new RelayCommand(() => ShowFilterChangedExecute());
                return showFilterChangedCommand;
            }
        }
        /// <summary>
        /// Clears the visible entries and converts every stored raw message again, so filter
        /// changes also apply to earlier traffic.
        /// </summary>
        private void ShowFilterChangedExecute()
        {
            ClearTerminalHistory();
            foreach (IMessage message in MessagesHistory)
            {
                AddTerminalHistory(message);
            }
        }

        private ICommand clearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (clearCommand == null)
                    clearCommand = new RelayCommand(() => ClearExecute());
                return clearCommand;
            }
        }
        /// <summary>
        /// Empties both the rendered list and the raw messages, so a later filter change cannot
        /// bring the cleared entries back.
        /// </summary>
        private void ClearExecute()
        {
            ClearTerminalHistory();
            ClearMessages();
        }

        // Actions //
        private ICommand saveToFileCommand;
        public ICommand SaveToFileCommand
        {
            get
            {
                if (saveToFileCommand == null)
                    saveToFileCommand = new RelayCommand(() => SaveToFileExecute());
                return saveToFileCommand;
            }
        }
        /// <summary>
        /// An empty history shows a warning instead of a dialog, and a cancelled dialog returns
        /// null and stops. The write runs on a named background thread, so the UI stays responsive;
        /// any failure there is reported as an error message.
        /// </summary>
        private void SaveToFileExecute()
        {
            // Validation //
            if (TerminalHistory.Count() <= 0)
            {
                NotifyMessage(UserWarnings.SaveEmptyFileTitle, UserWarnings.SaveEmptyFileMessage);
                return;
            }

            // Ask User for location //
            string SuggestedName = SuggestedFileName;
            string path = GetDirectoryAndFileName(SuggestedName);
            if (path is null)
                return;
            // The reference is kept so FireOnShutDown can stop an unfinished write.
            SaveFileThread = new Thread(() =>
            {
                try
                {
                    WriteToLogFile(TerminalHistory, path);
                }
                catch
                {
                    BaseViewModel.NotifyErrorMessage(UserDialogMessages.SaveFileField);
                }
            });
            SaveFileThread.Name = "SaveFileThread";
            SaveFileThread.Start();
        }

        // Class Functions //
        private void WriteToLogFile(IEnumerable<TerminalEntryModel> history, string Path)
        {
            // One line per entry, using each entry's FullName. The text is appended, so saving to
            // an existing file adds to its end.
            string AllText = string.Join(Environment.NewLine, history.Select(entry => entry.FullName));
            LogFiles Logger = new LogFiles(Path);
            Logger.WriteTXTLogFile(AllText, FileMode.Append);
        }

        /// <summary>
        /// False for null, empty or whitespace-only text such as "   "; this also drives
        /// SendButtonEnabled.
        /// </summary>
        private static bool CanSendMessage(string mesasge)
        {
            if (string.IsNullOrEmpty(mesasge) || string.IsNullOrWhiteSpace(mesasge))
                return false;
            return true;
        }

        /// <summary>
        /// True only when the handler marks the command as special and the user answers No.
        /// Ordinary commands are never denied.
        /// </summary>
        private async Task<bool> IsDeniedCommand(string command)
        {
            if(TerminalHandler.IsSpecialCommand(command))
            {
                if (!await NotifyDialogMessageYesNo("Special Command", "Are yo sure you want to continue?"))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// For DC sources, builds five set messages with argument "0" and no options and registers
        /// them with the handler. IsDeniedCommand then asks the same handler whether a typed
        /// command needs confirmation.
        /// </summary>
        private void AddSpecialCommand()
        {
            // This is only applicable to DC since it involves Strings
            // If commands for other products require Strings in the future, the condition should be changed
            EPowerSource src = GetPowerSourceType();
            if (src == EPowerSource.DC)
            {
                List<IMessage> SpecialCommands = new List<IMessage>();
                IDCProgramming DCProg = Programming as IDCProgramming;
                SpecialCommands.Add((IMessage)DCProg.GetSetSREMessage(0.ToString(), null));
                SpecialCommands.Add((IMessage)DCProg.GetSetINSTrumentCOUPleMessage(0.ToString(), null));
                SpecialCommands.Add((IMessage)DCProg.GetSetSYSTemINTerfaceMessage(0.ToString(), null));
                SpecialCommands.Add((IMessage)DCProg.GetSetSYSTemADDRessMessage(0.ToString(), null));
                SpecialCommands.Add((IMessage)((IProgramming)DCProg).GetSetINSTrumentNSELectMessage(0.ToString(), null));
                TerminalHandler.AddSpecialCommand(SpecialCommands);
                return;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Skips only a repeat of the most recent input. "A","A" keeps one entry, while "A","B","A"
        /// keeps three. Resetting the iterator to -1 makes the next recall start from the newest.
        /// </summary>
        private void InsertCommandHistory(string UserCommand)
        {
            string LastCommand = Commands.FirstOrDefault();
            if (LastCommand == null || LastCommand != UserCommand)
                Commands.Insert(0, UserCommand);
            CommandsIterator = -1;
        }

        // Sending functions
        private async Task SendAll()
        {
            // The input is recorded in history before the confirmation prompt, so a declined
            // special command is still recallable and stays in the input box.
            string content = UserInputCommand;
            InsertCommandHistory(content);

            // CallbackAnswer becomes the answer handler, so replies come back through it into the
            // history.
            MessageOptions options = GetInteractiveMsgOptin(CallbackAnswer);
            options.PostDelay = 0;
            options.Priority = 0;
            options.IsInteractive = true;
            ISendMessage command;

            // Text the language helper classifies as a query builds a query message. Anything else
            // builds a set message, and only set messages pass the special-command check.
            if (TerminalHelper.IsSetQuery(content, Language))
            {
                command = Device.Programming.GetQueryTerminalMessage(UserInputCommand, options);
            }
            else
            {
                command = Device.Programming.GetSetTerminalMessage(UserInputCommand, options);
                if (await IsDeniedCommand(content))
                    return;
            }

            // The sent command is shown before it is sent, so it appears ahead of its answer.
            AddEntries(command);
            Device.Programming.SendManualMessage(command);
            TempInput = string.Empty;
            UserInputCommand = string.Empty;
        }

        /// <summary>
        /// Trims the input, then decides by its second separator-delimited section. W, in either
        /// case, builds a set command and R builds a query.
        /// </summary>
        private async Task SendRegisters()
        {
            // Trim
            string content = UserInputCommand;
            content = content.Trim();
            InsertCommandHistory(content);

            string[] Sections = content.Split(TerminalHandler.SeparatorUserToChar);
            ISendMessage commandToSend = null;
            ISendMessage commandToSave = null;
            MessageOptions options = GetInteractiveMsgOptin(CallbackAnswer);
            options.PostDelay = 0;
            options.Priority = 0;
            options.IsInteractive = true;

            // The displayed message keeps the user's typed form. The message actually sent is
            // built from the text converted by ParseInputToSetCommand.
            if (Sections != null && Sections.Length > 1 && Sections[1].ToLower() == "w")
            {
                commandToSave = Device.Programming.GetSetTerminalMessage(content, options);
                if (await IsDeniedCommand(content))
                    return;

                content = ParseInputToSetCommand(content);
                commandToSend = Device.Programming.GetSetTerminalMessage(content, options);
            }
            else if (Sections != null && Sections.Length > 1 && Sections[1].ToLower() == "r")
            {
                // Queries skip the special-command check. The typed form is shown and the
                // converted query is sent.
                commandToSave = Device.Programming.GetQueryTerminalMessage(content, options);
                content = ParseInputToQueryCommand(content);
                commandToSend = Device.Programming.GetQueryTerminalMessage(content, options);
            }

            // Otherwise
            if(commandToSave is null)
                commandToSave = Device.Programming.GetQueryTerminalMessage(content, options);
            AddEntries(commandToSave);
            if(commandToSend != null)
                Device.Programming.SendManualMessage(commandToSend);
            CommandsIterator = -1;
            TempInput = string.Empty;
            UserInputCommand = string.Empty;
        }

        // Parsing
        private string ParseInputToSetCommand(string input)
        {
            return TerminalHelper.ParseInputToSetCommand(input, Language);
        }

        private string ParseInputToQueryCommand(string input)
        {
            return TerminalHelper.ParseInputToQueryCommand(input, Language);
        }

        // Terminal Entry
        private void AddEntries(IMessage message)
        {
            AddMessageHistory(message);
            AddTerminalHistory(message);
        }

        private void AddMessageHistory(IMessage message)
        {
            MessagesHistory.Add(message);
        }

        private void AddTerminalHistory(IMessage message)
        {
            // One message may turn into several entries, or none, depending on the handler's show
            // flags. Each entry is added on the dispatcher so answers arriving from other threads
            // can update the bound list.
            IEnumerable<TerminalEntryModel> entries = TerminalHandler.ConvertMessageToTerminalEntry(message);

            foreach (var entry in entries)
            {
                TerminalEntryModel entryToUi = entry;
                SynchronizeDispatcher.InvokeDispatcher(() => TerminalHistory.Add(entryToUi));
            }
        }

        private void ClearTerminalHistory()
        {
            TerminalHistory.Clear();
        }

        private void ClearMessages()
        {
            MessagesHistory.Clear();
        }

        // AnswerRecived -> run async !!
        private void CallbackAnswer(IReceivedMessage command)
        {
            // Answers with no content are dropped so they add no empty lines. The content check
            // covers only the three message types listed; any other non-null message is added as
            // it is.
            if (command == null)
                return;

            // Empty Queries
            if (command is SendQueryMessage queryMsg)
            {
                if (queryMsg.GetContent() == null)
                    return;
            } 
            else if (command is SendSetMessage setMsg)
            {
                if (setMsg.GetContent() == null)
                    return;
            }
            else if (command is ReceivedQueryMessage receivedQueyMsg)
            {
                if (receivedQueyMsg.GetOriginalAnswer() == null)
                    return;
            }

            // Add it to UI
            AddEntries(command);
        }

        // Shutdown handling
        // Class
        protected sealed override void FireOnShutDown(bool force)
        {
            // http://msdn.microsoft.com/en-us/library/system.threading.threadabortexception.aspx
            try
            {
                if (SaveFileThread != null)
                    SaveFileThread.Abort();
            }
            catch (Exception ) { }
        }

        // Color change
        protected override void FireOnThemesChangedEvent(byte[] color)
        {
            // The colour is reloaded from preferences and every existing entry is refreshed on the
            // UI thread, so older lines change with the theme along with new ones.
            base.FireOnThemesChangedEvent(color);

            // Update all entries from here
            SynchronizeDispatcher.InvokeDispatcher(() =>
            {
                IAppPreferenceXml preferences = BootstrapCore.ContainerManager.Resolve<IAppPreferenceXml>();
                string hexColo = preferences.GetThemeColor();
                TerminalEntryModel.UpdateThemeColor(hexColo);

                foreach (TerminalEntryModel entry in TerminalHistory)
                {
                    entry.UpdateColors();
                }
            });


        }

        // Windows
        /// <returns>Full File path, not only directory</returns>
        private string GetDirectoryAndFileName(string SuggestedName)
        {
            // Set Filter and show the dialog
            SaveFileDialog dlg = new SaveFileDialog();
            // Offers .txt first and All files second; the suggested name is preloaded in the
            // dialog.
            dlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            dlg.FileName = SuggestedName;
            var value = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation.
            // Cancel or close yields null and the save stops.
            if (value == true)
            {
                string directory = Path.GetDirectoryName(dlg.FileName);
                return dlg.FileName;
            }
            return null;
        }

        #endregion // Commands


        // On Initialized //
        public override async Task InitializeViewModel()
        {
            // Default Initialization
            await base.InitializeViewModel();

            // Load commands
            AddSpecialCommand();

            // Set VisibilitiesProperties
            ShowLineCharactersVisibility = Visibility.Visible;
            // Clearing the input also disables the send button through the property setter, and
            // TempInput starts empty for recall.
            UserInputCommand = string.Empty;
            TempInput = string.Empty;
            // Both filters start on and are pushed to the handler before any message is rendered.
            ShowCommandsCheked = true;
            ShowResponsesCheked = true;
            ExampleToolTip = TerminalToolTipHelper.GetNoticeToolTip(Interface, Product.GetSeries());
            DisplayWatermark = TerminalToolTipHelper.GetStructureToolTip(Interface);
            GuideHeleperVisibility = Visibility.Collapsed;

            // Genesys over GPIB or RS shows the guide and returns early, so line characters stay
            // visible there. Otherwise GPIB hides them, and USB shows the guide and hides them.
            if ((Interface == EInterface.GPIB || Interface == EInterface.RS) && Product.GetSeries() == ESeries.Genesys)
            {
                GuideHeleperVisibility = Visibility.Visible;
                return;
            }

            if (Interface == EInterface.GPIB)
            {
                ShowLineCharactersVisibility = Visibility.Collapsed;
            }
            else if (Interface == EInterface.USB || Interface == EInterface.USB)
            {
                GuideHeleperVisibility = Visibility.Visible;
                ShowLineCharactersVisibility = Visibility.Collapsed;
            }
        }
    }
}
