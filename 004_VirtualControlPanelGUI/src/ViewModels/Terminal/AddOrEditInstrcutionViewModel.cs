/*
 * Backs a dialog that builds a single script instruction of one of five kinds: label, command,
 * query, repeat or delay. Each kind is chosen through its own boolean property. Checking a kind
 * sets the input watermark and title and clears Value and Iteration, and every edit re-runs
 * UpdateAddButtonEnable to decide whether Add is allowed. The Validation delegate, registered
 * during initialization, supplies the per-field error text. Add turns the input into ScriptLine
 * through the Script helpers and closes the window, while Cancel clears ScriptLine before closing.
 * SetLabels must supply the existing labels before label checks run, because they call Contains on
 * Labels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using VirtualControlPanel.CrossPlatform.Exceptions;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Services.Scripting;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.GUI.ViewModels.Base;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.UserMessages;

namespace VirtualControlPanel.GUI.ViewModels.Terminal
{
    internal class AddOrEditInstrcutionViewModel : SubWindowBaseViewModel
    {
        /// <summary>
        /// Fallback watermark, used when the interface has no structure tooltip or when the label
        /// or delay kind is chosen.
        /// </summary>
        const string RegulatWatermark = "Inset value here...";
        const string RepeatWatermark = "Default is the first instruction";
        const string InsertLabelTitle = "Label of Repetition Starting Point";
        /// <summary>
        /// This text equals the Value property's name. The Value setter raises change notification
        /// with it, and Validation matches it as the column name for Value.
        /// </summary>
        const string InsertValueTitle = "Value";
        const string DelayValueTitle = "Value [ms]";
        const string LabelOfRepetitionTitle = "Label";
        /// <summary>
        /// The lowest delay that is accepted. MaxDelay appears only in the out-of-range message,
        /// because anything above int.MaxValue already fails int.TryParse.
        /// </summary>
        const int MinDelay = 0;
        const int MaxDelay = int.MaxValue;

        private string watermarkValue;
        private bool addInstructionEnable;

        private string _value;
        private string valueTitle;
        private string iteration;
        private bool labelInstructionChecked;
        private bool commandInstructionChecked;
        private bool queryInstructionChecked;
        private bool repeatInstructionChecked;
        private bool delayInstructionChecked;
        private ObservableCollection<string> labels;
        private int repeatSelectedLabelIndex;
        private string labelText;
        private bool labelsVisibility;
        private bool valueVisibility;

        private ICommand cancelCommand;
        private ICommand addCommand;

        #region Properties

        public AddOrEditInstrcutionViewModel() : base()
        {
        }
        public EInterface Interface { get; set; }
        public ELanguage Language { get; set; }
        public string ScriptLine { get; set; }
        public string WatermarkValue
        {
            get { return watermarkValue; }
            set
            {
                watermarkValue = value;
                OnPropertyChanged(nameof(WatermarkValue));
            }
        }
        public bool AddInstructionEnable
        {
            get { return addInstructionEnable; }
            set
            {
                addInstructionEnable = value;
                OnPropertyChanged(nameof(AddInstructionEnable));
            }
        }
        /// <summary>
        /// Every change re-checks the Add button, so typing updates its enabled state at once.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(InsertValueTitle);
                UpdateAddButtonEnable();
            }
        }
        public string ValueTitle
        {
            get { return valueTitle; }
            set
            {
                valueTitle = value;
                OnPropertyChanged(nameof(ValueTitle));
            }
        }
        public string Iteration
        {
            get { return iteration; }
            set
            {
                iteration = value;
                OnPropertyChanged(nameof(Iteration));
                UpdateAddButtonEnable();
            }
        }
        public bool LabelInstructionChecked
        {
            get { return labelInstructionChecked; }
            set
            {
                labelInstructionChecked = value;
                OnPropertyChanged(nameof(LabelInstructionChecked));
                // Only checking (true) resets the watermark, title and inputs. Unchecking still
                // re-runs the enable check so the button reflects the kind now selected.
                if (value)
                {
                    WatermarkValue = RegulatWatermark;
                    ValueTitle = InsertLabelTitle;
                    InitailizeMembersBetweenSelection();
                }
                
                UpdateAddButtonEnable();
            }
        }
        public bool CommandInstructionChecked
        {
            get { return commandInstructionChecked; }
            set
            {
                commandInstructionChecked = value;
                OnPropertyChanged(nameof(CommandInstructionChecked));

                if (value)
                {
                    // Command and query share the interface's structure tooltip as watermark. A
                    // null or empty tooltip falls back to the regular watermark.
                    var tooltip = TerminalToolTipHelper.GetStructureToolTip(Interface);
                    if(!string.IsNullOrEmpty(tooltip)) { WatermarkValue = tooltip; }

                    else { WatermarkValue = RegulatWatermark; }

                    ValueTitle = InsertValueTitle;
                    InitailizeMembersBetweenSelection();
                }

                UpdateAddButtonEnable();
            }
        }
        public bool QueryInstructionChecked
        {
            get { return queryInstructionChecked; }
            set
            {
                queryInstructionChecked = value;
                OnPropertyChanged(nameof(QueryInstructionChecked));

                if (value)
                {
                    var tooltip = TerminalToolTipHelper.GetStructureToolTip(Interface);
                    if (!string.IsNullOrEmpty(tooltip)) { WatermarkValue = tooltip; }

                    else { WatermarkValue = RegulatWatermark; }

                    ValueTitle = InsertValueTitle;
                    InitailizeMembersBetweenSelection();
                }
                UpdateAddButtonEnable();
            }
        }
        public bool RepeatInstructionChecked
        {
            get { return repeatInstructionChecked; }
            set
            {
                repeatInstructionChecked = value;
                OnPropertyChanged(nameof(RepeatInstructionChecked));

                if (value)
                {
                    WatermarkValue = RepeatWatermark;
                    ValueTitle = LabelOfRepetitionTitle;
                    InitailizeMembersBetweenSelection();
                }

                // Runs on both check and uncheck. It shows the label combobox for repeat, and
                // through LabelsVisibility it hides the Value field, and the reverse on uncheck.
                LabelsVisibility = value;
                UpdateAddButtonEnable();
            }
        }
        public bool DelayInstructionChecked
        {
            get { return delayInstructionChecked; }
            set
            {
                delayInstructionChecked = value;
                OnPropertyChanged(nameof(DelayInstructionChecked));

                if(value)
                {
                    WatermarkValue = RegulatWatermark;
                    ValueTitle = DelayValueTitle;
                    InitailizeMembersBetweenSelection();
                }
                UpdateAddButtonEnable();
            }
        }
        public ObservableCollection<string> Labels
        {
            get { return labels; }
            set
            {
                labels = value;
                OnPropertyChanged(nameof(Labels));
            }
        }
        /// <summary>
        /// Index into Labels chosen for a repeat instruction. AddExecute builds nothing when it is
        /// negative.
        /// </summary>
        public int RepeatSelectedLabelIndex
        {
            get { return repeatSelectedLabelIndex; }
            set
            {
                repeatSelectedLabelIndex = value;
                OnPropertyChanged(nameof(RepeatSelectedLabelIndex));
            }
        }
        public string LabelText
        {
            get { return labelText; }
            set
            {
                labelText = value;
                OnPropertyChanged(nameof(LabelText));

                UpdateAddButtonEnable();
            }
        }
        public bool LabelsVisibility
        {
            get { return labelsVisibility; }
            set
            {
                labelsVisibility = value;
                OnPropertyChanged(nameof(LabelsVisibility));
                // Keeps the label combobox and the Value field mutually exclusive, so
                // ValueVisibility is driven from here rather than set on its own.
                ValueVisibility = !value;
            }

        }
        public bool ValueVisibility
        {
            get { return valueVisibility; }
            set
            {
                valueVisibility = value;
                OnPropertyChanged(nameof(ValueVisibility));
            }

        }

        /// <summary>
        /// Update Add Instructiom button enable
        /// </summary>
        private void UpdateAddButtonEnable()
        {
            // Starts disabled and returns early on each failed check, so the button is enabled
            // only when one branch reaches its assignment.
            AddInstructionEnable = false;
            int resDummy;

            // Repeat is tested before the other kinds. In repeat mode blank Value and blank
            // Iteration are both acceptable, and only non-blank text must be a valid label or an
            // int. For example, Iteration "" enables Add, "3" enables it and "x" disables it.
            if (RepeatInstructionChecked)
            {
                if (!string.IsNullOrEmpty(Value) && !string.IsNullOrWhiteSpace(Value))
                {
                    if (!Script.IsValidLabel(Value))
                    {
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(Iteration) && !string.IsNullOrWhiteSpace(Iteration))
                {
                    if (!int.TryParse(Iteration, out resDummy))
                    {
                        return;
                    }
                }

                AddInstructionEnable = true;
            }
            else
            {
                // For every other kind a blank Value keeps Add disabled. After that the first
                // checked kind in the order label, command, query, delay decides.
                if (!string.IsNullOrEmpty(Value) && !string.IsNullOrWhiteSpace(Value))
                {
                    if (LabelInstructionChecked)
                    {
                        // A label must be well formed and not already in Labels. Labels is
                        // dereferenced here, so it must have been set through SetLabels first.
                        if (Script.IsValidLabel(Value) && !Labels.Contains(Value))
                        {
                            AddInstructionEnable = true;
                        }
                    }

                    else if (CommandInstructionChecked)
                    {
                        if (TerminalHelper.IsSetCommand(Value, Language))
                        {
                            AddInstructionEnable = true;
                        }
                    }

                    else if (QueryInstructionChecked)
                    {
                        if (TerminalHelper.IsSetQuery(Value, Language))
                        {
                            AddInstructionEnable = true;
                        }
                    }

                    else if (DelayInstructionChecked)
                    {
                        // Only a value that parses as an int and is at least MinDelay enables Add.
                        // For example, "250" passes, while "-5" and "99999999999" (too large for
                        // int) both fail.
                        if (int.TryParse(Value, out resDummy) && resDummy >= MinDelay) { AddInstructionEnable = true; }
                    }
                }
            }
        }

        /// <summary>
        /// Before chacked other tab initial each tab members 
        /// spacially after working with other ViewModels or when the active tab is changed
        /// </summary>
        private void InitailizeMembersBetweenSelection()
        {
            // Both setters re-run the enable check, so clearing the inputs on a kind change also
            // recomputes the button.
            Value = string.Empty;
            Iteration = string.Empty;
        }
        private void InitialClass()
        {
            // Unchecking repeat first puts the Value field back in view. Checking query then sets
            // the query watermark and title and clears the inputs, so the dialog opens in query
            // mode with ScriptLine empty.
            RepeatInstructionChecked = false;
            QueryInstructionChecked = true;
            ScriptLine = null;
            UpdateAddButtonEnable();
        }

        /// <summary>
        /// True only for a non-empty string made entirely of digits, so a minus sign or a decimal
        /// point gives false. Validation uses it to tell an oversized number from text that is not
        /// a number.
        /// </summary>
        private static bool IsNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            foreach (var c in text)
            {
                if (!Char.IsDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pub values from adjacent ViewModel that used to populate combobox
        /// i.e Labels collection
        /// </summary>
        public void SetLabels(IEnumerable<string> labels)
        {
            // Copies the given sequence into a new collection, which later serves as both the
            // repeat combobox source and the duplicate-label check.
            Labels = new ObservableCollection<string>(labels);
        }

        #region Validation

        /// <summary>
        /// Validation delegate registered with the base view model.
        /// Returns the error message for the given property, or null when it is valid.
        /// </summary>
        private string Validation(string columnName)
        {
            int resDummy, min;
            // Blank input never yields an error, even though Add stays disabled for most kinds.
            // The error shown depends on the first checked kind in the order label, command,
            // query, repeat, delay, which differs from UpdateAddButtonEnable, where repeat is
            // checked first.
            if (columnName == InsertValueTitle)
            {
                if (string.IsNullOrEmpty(Value) || string.IsNullOrWhiteSpace(Value)) return null;
                if (LabelInstructionChecked)
                {
                    if (!Script.IsValidLabel(Value))
                    {
                        return "Label name can contain letters and digits, the first character of the name must be a letter.";
                    }

                    if (Labels.Contains(Value))
                    {
                        return "Label name already exist, please select another name.";
                    }
                }

                else if (CommandInstructionChecked)
                {
                    if(!TerminalHelper.IsSetCommand(Value, Language))
                    {
                        return "Wrong command structure, it is not supported with the current language used with the current sessions.";
                    }
                }

                else if (QueryInstructionChecked)
                {
                    if (!TerminalHelper.IsSetQuery(Value, Language))
                    {
                        return "Wrong query structure, it is not supported with the current language used with the current sessions.";
                    }
                }

                else if (RepeatInstructionChecked)
                {
                    if (!Script.IsValidLabel(Value))
                    {
                        return "Label name can contain letters and digits, the first character of the name must be a letter.";
                    }
                }

                else if (DelayInstructionChecked)
                {
                    // The delay messages separate three cases. "-5" parses but is below MinDelay,
                    // so it gets the natural-numbers message. "99999999999" fails to parse but is
                    // all digits, so it gets the range message. "abc" gets the numbers-only
                    // message.
                    if (int.TryParse(Value, out resDummy))
                    {
                        if (resDummy < MinDelay)
                        {
                            return UserWarnings.NaturalNumbersOnlyMessage;
                        }
                    }

                    else
                    {
                        if (IsNumber(Value))
                        {
                            return $"{UserWarnings.ScriptDelayExceedRange}{MinDelay} ~ {MaxDelay}";
                        }
                        return UserWarnings.NumbersOnlyMessage;
                    }
                }
            }

            else if (columnName == nameof(Iteration))
            {
                if (string.IsNullOrEmpty(Iteration) || string.IsNullOrWhiteSpace(Iteration)) return null;
                if (RepeatInstructionChecked)
                {
                    // In repeat mode, any non-blank Iteration that fails int parsing gets the
                    // natural-numbers message. Other kinds never report an Iteration error.
                    if (!int.TryParse(Iteration, out min))
                    {
                        return UserWarnings.NaturalNumbersOnlyMessage;
                    }
                }
            }

            return null;
        }

        #endregion

        #endregion

        #region Commands

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Created lazily on first access, after which the same command instance is
                    // always returned.
                    cancelCommand = new RelayCommand(CancelExecute);
                }

                return cancelCommand;
            }
        }
        private void CancelExecute()
        {
            // Clears ScriptLine before closing, so a cancelled dialog never leaves an instruction
            // behind.
            ScriptLine = null;
            CloseWindow();
        }

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                {
                    addCommand = new RelayCommand(AddExecute);
                }

                return addCommand;
            }
        }
        private void AddExecute()
        {
            // The first checked kind wins and its Script helper builds the line. The label,
            // command, query and delay kinds take Value as is, since Add is enabled only after
            // UpdateAddButtonEnable accepted it.
            if (LabelInstructionChecked)
            {
                ScriptLine = Script.CreateLabelInstructionStructure(Value);
            }
            else if (CommandInstructionChecked)
            {
                ScriptLine = Script.CreateCommandInstructionStructure(Value);
            }
            else if (QueryInstructionChecked)
            {
                ScriptLine = Script.CreateQueryInstructionStructure(Value);
            }
            else if (RepeatInstructionChecked)
            {
                // With no label selected (negative index), ScriptLine keeps its previous value and
                // the window still closes.
                if (RepeatSelectedLabelIndex >= 0)
                {
                    string lbl = Labels.ElementAt(RepeatSelectedLabelIndex);

                    // The repeat count uses the Iteration text when it parses as an int and
                    // otherwise defaults to "1". For example, "" gives 1 and "4" gives 4. Value is
                    // not used in this branch, because the label comes from the combobox.
                    if (int.TryParse(Iteration, out int resDummy))
                    {
                        ScriptLine = Script.CreateRepeatInstructionStructure(lbl, Iteration);
                    }

                    else
                    {
                        ScriptLine = Script.CreateRepeatInstructionStructure(lbl, "1");
                    }
                }
            }
            else if (DelayInstructionChecked)
            {
                ScriptLine = Script.CreateDelayInstructionStructure(Value);
            }

            CloseWindow();
        }
        #endregion
        #region Override Methods

        public override async Task InitializeViewModel()
        {
            await base.InitializeViewModel();
            InitialClass();

            // Validation is registered after InitialClass has run, once the initial query mode and
            // the cleared inputs are already in place.
            AddValidationDelegate(Validation);
        }

        #endregion
    }
}
