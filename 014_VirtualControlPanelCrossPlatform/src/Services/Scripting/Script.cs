/*
 * Turns the lines of a script into instruction objects (label, delay, repeat, query and command)
 * and collects errors for each line and for the script as a whole. Build runs ParseScript, which
 * trims each line, drops comments and picks a parser by its keyword prefix; a failed parse records
 * its message in ErrorLines at the line number minus one. After every line is parsed, three
 * whole-script checks run: undefined repeat targets, scripts with no query or command, and
 * duplicate labels. Callers must call Build before GetErrors, because the error lists are first
 * created during Build. The static Create methods write single lines in the same syntax that the
 * parser reads.
 */
namespace VirtualControlPanel.CrossPlatform.Services.Scripting
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Enums;
	using Errors;
	using Helpers;
	using Instructions;
	using JetBrains.Annotations;
	using Products.Enums;

    public class Script
    {
        private const string CommentPrefix = "//";
        /// <summary>
        /// Besides building the keyword prefixes, its first character is the separator that
        /// ParseAsRepeat splits on.
        /// </summary>
        public const string SpaceSeparator = " ";
        private const string DelayPrefix = "delay" + SpaceSeparator;
        private const string RepeatPrefix = "repeat" + SpaceSeparator;
        private const string LabelPrefix = "label" + SpaceSeparator;
        private const string TimeConsumingError = "A script must contain at least one Query or Command instruction.";
        private const string GeneralParsingError = "Can't be parsed.";
        private const string InvalidLabel = "Invalid label.";
        private const string OperandMissing = "Operand is missing.";
        private const string LabelArgumentMissing = "Label is missing.";
        /// <summary>
        /// In these patterns {1} takes the offending text; InjectString puts LineNumberPrefix in
        /// front, whose {0} takes the one-based line number.
        /// </summary>
        private const string LabelArgumentInvalid = "Label argument '{1}' is not valid.";
        private const string DelayArgumentInvalid = "Delay argument '{1}' is not valid.";
        private const string DelayArgumentMissing = "Delay argument is missing.";
        private const string TargetArgumentInvalid = "Label argument '{1}' is not valid.";
        private const string TargetArgumentMissing = "Label argument is missing.";
        private const string RepeatArgumentInvalid = "Repeat argument '{1}' is not valid.";
        private const string CommandArgumentInvalid = "Command argument '{1}' is not valid.";
        private const string TargetNotLabeled = "The Label '{1}' is not labeled.";
        private const string LabelDoubled = "The label '{1}' is already exists. Please delete it and create a new one.";
        private const string LineNumberPrefix = "Line number {0}: ";

        [NotNull]
        private IEnumerable<string> OriginalInstructions;

        [NotNull]
        private IEnumerable<IInstruction> Instructions;

        [NotNull]
        private IList<IErrors> ErrorLines;

        [NotNull]
        private IList<IErrors> GeneralErrors;

        private readonly ELanguage Language;

        /// <summary>
        /// Instantiate the instructions wrappers for the given text.
        /// </summary>
        /// <param name="instructions">The string to wrapper.</param>
        public Script(IEnumerable<string> instructions, ELanguage language)
        {
            this.Language = language;
            this.OriginalInstructions = instructions;
            this.IsScriptValid = true;
            this.Instructions = new List<IInstruction>();
        }

        /// <summary>
        /// Only the constructor sets this to true; ParseScript can only set it to false, so once a
        /// Build fails, later Builds keep it false.
        /// </summary>
        public bool IsScriptValid { get; private set; }

        private string InjectString(string pattern, string content, int index)
        {
            return string.Format(LineNumberPrefix + pattern, index, content);
        }

        private void InitializeErrorList(int count)
        {
            this.GeneralErrors = new List<IErrors>();
            this.ErrorLines = new List<IErrors>();
            for (int i = 0; i < count; i++)
            {
                // ErrorLine is numbered from one, while its position in the list is zero-based.
                this.ErrorLines.Add(new ErrorLine(i + 1));
            }
        }

        private void AddLineError(int index, string error)
        {
            this.ErrorLines[index].AddError(error);
        }

        private void AddGeneralError(string error, bool shouldBlock)
        {
            var err = new GeneralError(shouldBlock);
            err.AddError(error);
            this.GeneralErrors.Add(err);
        }

        private IInstruction ParseInstruction(string instruction, int index)
        {
            instruction = instruction.Trim();
            // Every prefix ends with a space and the line is already trimmed, so a bare keyword
            // such as "delay" with nothing after it does not match here and goes on to command
            // parsing.
            if (StartWithOperand(instruction, LabelPrefix))
            {
                // StartWithOperand has just matched the prefix at position 0, so the first
                // case-insensitive occurrence that StripText removes is that prefix.
                instruction = StripText(instruction, LabelPrefix);
                return this.ParseAsLabel(instruction, index);
            }

            if (StartWithOperand(instruction, DelayPrefix))
            {
                instruction = StripText(instruction, DelayPrefix);
                return this.ParseAsDelay(instruction, index);
            }

            if (StartWithOperand(instruction, RepeatPrefix))
            {
                instruction = StripText(instruction, RepeatPrefix);
                return this.ParseAsRepeat(instruction, index);
            }

            return this.ParseAsCommand(instruction, index);
        }

        private string StripText(string instruction, string text)
        {
            var operand = text;
            // The search ignores case, in the same way as StartWithOperand, so "Delay 5" and
            // "delay 5" are stripped alike.
            var index = instruction.IndexOf(operand, StringComparison.InvariantCultureIgnoreCase);
            if (index >= 0)
            {
                return instruction.Remove(index, operand.Length);
            }

            return instruction;
        }

        // Set as a list of non-null instructions
        private IEnumerable<IInstruction> ParseScript(IEnumerable<string> instructions)
        {
            IList<Tuple<int, IInstruction>> singles = new List<Tuple<int, IInstruction>>();
            // The error list is rebuilt with one slot per source line before any parse can call
            // AddLineError.
            this.InitializeErrorList(instructions.Count());

            for (int i = 0; i < instructions.Count(); i++)
            {
                var index = i + 1;
                var instruction = instructions.ElementAt(i);
                if (!this.CanBeParsed(instruction))
                {
                    this.AddLineError(i, string.Format("Line number {0}: " + GeneralParsingError, index));
                    continue;
                }

                // Only a line whose very first characters are the comment prefix is skipped here;
                // an indented comment is cut by StripFromComment to whitespace and is reported as
                // unparseable below.
                if (instruction.StartsWith(CommentPrefix))
                {
                    continue;
                }

                // After the text following a trailing comment is removed, the rest can be empty or
                // blank, so it is checked again.
                instruction = StripFromComment(instruction);
                if (!this.CanBeParsed(instruction))
                {
                    this.AddLineError(i, string.Format("Line number {0}: " + GeneralParsingError, index));
                    continue;
                }

                var singleInstruction = this.ParseInstruction(instruction, index);
                // The parsers return null after recording a line error; only instructions derived
                // from BaseInstruction are kept, each with its one-based line number for the
                // checks below.
                var singleAsBase = singleInstruction as BaseInstruction;
                if (singleAsBase != null)
                {
                    singleAsBase.OriginalInstruction = instruction;
                    singles.Add(new Tuple<int, IInstruction>(index, singleInstruction));
                    continue;
                }

                this.IsScriptValid = false;
            }

            // The three checks run on the successfully parsed instructions only, and every check
            // runs even after an earlier one fails, so all their errors are reported together.
            if (!this.ValidateTargets(singles))
            {
                this.IsScriptValid = false;
            }

            if (this.AbortIfBurden(singles))
            {
                this.IsScriptValid = false;
            }

            if (this.AbortIfDoubleLabel(singles))
            {
                this.IsScriptValid = false;
            }

            return singles.Select(instruction => instruction.Item2);
        }

        private IInstruction ParseAsLabel(string label, int index)
        {
            if (this.CanBeParsed(label))
            {
                if (IsValidLabel(label))
                {
                    // For example, "label loop1" reaches here as "loop1" and becomes a
                    // LabelInstruction.
                    return new LabelInstruction(label);
                }

                this.AddLineError(index - 1, this.InjectString(LabelArgumentInvalid, label, index));
                return null;
            }

            this.AddLineError(index - 1, LabelArgumentMissing);
            return null;
        }

        private IInstruction ParseAsDelay(string delay, int index)
        {
            int milliseconds;
            // int.TryParse accepts a sign and surrounding whitespace, so "delay  500" gives 500
            // and "delay -5" gives -5.
            if (int.TryParse(delay, out milliseconds))
            {
                return new DelayInstruction(milliseconds);
            }

            if (!string.IsNullOrEmpty(delay))
            {
                this.AddLineError(index - 1, this.InjectString(DelayArgumentInvalid, delay, index));
            }
            else
            {
                this.AddLineError(index - 1, DelayArgumentMissing);
            }

            return null;
        }

        private IInstruction ParseAsRepeat(string argument, int index)
        {
            // Splitting on a single space means a doubled space yields an empty first part, so
            // "repeat  loop" is reported as a missing target.
            var splittedArgument = argument.Split(new[] { SpaceSeparator[0] });
            if (splittedArgument.Count() == 1)
            {
                if (this.CanBeParsed(splittedArgument.ElementAt(0)))
                {
                    var target = splittedArgument.ElementAt(0);
                    // The label check runs first; labels cannot start with a digit, so a plain
                    // number such as "5" fails it and is read below as a count: "repeat 5" repeats
                    // five times with no target, and "repeat loop1" repeats loop1 once.
                    if (IsValidLabel(target))
                    {
                        return new RepeatInstruction(target, 1);
                    }

                    int times;
                    if (int.TryParse(splittedArgument.ElementAt(0), out times))
                    {
                        return new RepeatInstruction(null, times);
                    }

                    this.AddLineError(index - 1, this.InjectString(LabelArgumentInvalid, target, index));
                }
                else
                {
                    this.AddLineError(index - 1, TargetArgumentMissing);
                }
            }
            else if (splittedArgument.Count() == 2)
            {
                var target = splittedArgument.ElementAt(0);
                if (this.CanBeParsed(target))
                {
                    if (IsValidLabel(target))
                    {
                        var strTimes = splittedArgument.ElementAt(1);
                        int times;
                        if (int.TryParse(strTimes, out times))
                        {
                            return new RepeatInstruction(target, times);
                        }

                        this.AddLineError(index - 1, this.InjectString(RepeatArgumentInvalid, strTimes, index));
                    }
                    else
                    {
                        this.AddLineError(index - 1, this.InjectString(TargetArgumentInvalid, target, index));
                    }
                }
                else
                {
                    this.AddLineError(index - 1, TargetArgumentMissing);
                }
            }
            else
            {
                this.AddLineError(index - 1, TargetArgumentMissing);
            }

            return null;
        }

        private IInstruction ParseAsCommand(string command, int index)
        {
            if (this.CanBeParsed(command))
            {
                // The query form is tried first, so text that TerminalHelper accepts as a query
                // never reaches the set-command parse; a non-empty result means the text was
                // accepted.
                var asQuery = TerminalHelper.ParseInputToQueryCommand(command, this.Language);
                if (!string.IsNullOrEmpty(asQuery))
                {
                    return new QueryInstruction(asQuery);
                }

                var asSetter = TerminalHelper.ParseInputToSetCommand(command, this.Language);
                if (!string.IsNullOrEmpty(asSetter))
                {
                    return new CommandInstruction(asSetter);
                }
            }

            this.AddLineError(index - 1, this.InjectString(CommandArgumentInvalid, command, index));
            return null;
        }

        /// <summary>
        /// Cuts the line at the first "//" anywhere in it, so any text that follows it is dropped;
        /// for example, "delay 10 // wait" becomes "delay 10 ".
        /// </summary>
        public static string StripFromComment(string strSource)
        {
            var c = CommentPrefix;
            if (strSource.Contains(c))
            {
                var index = strSource.IndexOf(c, 0);
                if (index >= 0)
                {
                    return strSource.Substring(0, index);
                }
            }

            return strSource;
        }

        private bool CanBeParsed(string str)
        {
            return !string.IsNullOrEmpty(str) && !string.IsNullOrWhiteSpace(str);
        }

        public static bool IsValidLabel(string label)
        {
            // A label needs at least two characters, all letters or digits, and must not start
            // with a digit: "a1" passes, while "1a" and "x" fail.
            if (!string.IsNullOrEmpty(label) && !string.IsNullOrWhiteSpace(label)
                && label.Count() > 1 && IsAllLettersOrDigits(label) && !char.IsDigit(label[0]))
            {
                return true;
            }

            return false;
        }

        private static bool IsAllLettersOrDigits(string s)
        {
            foreach (var c in s)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool StartWithOperand(string instruction, string operand)
        {
            return instruction.StartsWith(operand, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns true, after adding a blocking general error, when the parsed instructions hold
        /// no query or command; for example, a script of only "delay 100" is blocked. An empty list
        /// returns false and adds no error.
        /// </summary>
        private bool AbortIfBurden(IEnumerable<Tuple<int, IInstruction>> instructions)
        {
            if (!instructions.Any())
            {
                return false;
            }

            var block = !instructions.Any(instruction => instruction.Item2.Type == EInstruction.Command || instruction.Item2.Type == EInstruction.Query);
            if (block)
            {
                this.AddGeneralError(TimeConsumingError, true);
            }

            return block;
        }

        /// <summary>
        /// Label definitions are gathered from the whole script before checking, so a repeat may
        /// name a label defined on a later line. Repeats with no target, which are count-only, are
        /// not checked. Each undefined target is reported on its repeat's line.
        /// </summary>
        private bool ValidateTargets(IEnumerable<Tuple<int, IInstruction>> instructions)
        {
            if (!instructions.Any())
            {
                return true;
            }

            IList<string> labelDefinitions = new List<string>();
            IList<Tuple<string, int>> repeatLabels = new List<Tuple<string, int>>();
            IDictionary<IInstruction, int> indexPairs = new Dictionary<IInstruction, int>();
            for (int i = 0; i < instructions.Count(); i++)
            {
                var index = instructions.ElementAt(i).Item1;
                var instruction = instructions.ElementAt(i).Item2;
                var asLabel = instruction as LabelInstruction;
                if (asLabel != null)
                {
                    var label = instruction.Value;
                    if (!string.IsNullOrEmpty(label))
                    {
                        labelDefinitions.Add(label);
                    }
                }
                else
                {
                    var asRepeat = instruction as RepeatInstruction;
                    if (asRepeat != null)
                    {
                        var label = asRepeat.TargetLabel;
                        if (!string.IsNullOrEmpty(label))
                        {
                            repeatLabels.Add(new Tuple<string, int>(label, index));
                        }
                    }
                }

                indexPairs.Add(instruction, index);
            }

            var isValidTargets = true;
            foreach (var repeatLabel in repeatLabels)
            {
                if (!labelDefinitions.Contains(repeatLabel.Item1))
                {
                    var index = repeatLabel.Item2;
                    isValidTargets = false;
                    this.AddLineError(index - 1, this.InjectString(TargetNotLabeled, repeatLabel.Item1, index));
                }
            }

            return isValidTargets;
        }

        private bool AbortIfDoubleLabel(IEnumerable<Tuple<int, IInstruction>> instructions)
        {
            if (!instructions.Any())
            {
                return false;
            }

            var indexes = new Dictionary<string, List<int>>();
            IList<Tuple<string, int>> labelDefinitions = new List<Tuple<string, int>>();
            IDictionary<IInstruction, int> indexPairs = new Dictionary<IInstruction, int>();
            for (int i = 0; i < instructions.Count(); i++)
            {
                var index = instructions.ElementAt(i).Item1;
                var instruction = instructions.ElementAt(i).Item2;
                var asLabel = instruction as LabelInstruction;
                if (asLabel != null)
                {
                    var label = instruction.Value;
                    if (!string.IsNullOrEmpty(label))
                    {
                        labelDefinitions.Add(new Tuple<string, int>(label, index));
                        if (indexes.ContainsKey(label))
                        {
                            indexes[label].Add(index);
                        }
                        else
                        {
                            indexes.Add(label, new List<int> { index });
                        }
                    }
                }

                indexPairs.Add(instruction, index);
            }

            var abort = false;
            foreach (var definedLabels in labelDefinitions)
            {
                var label = definedLabels.Item1;
                var index = definedLabels.Item2;
                if (indexes.ContainsKey(label))
                {
                    var count = indexes[label];
                    // Only the lowest line number of a name is exempt, because line numbers are
                    // added in ascending order.
                    if (count.Count() > 1 && count.First() != index)
                    {
                        abort = true;
                        this.AddLineError(index - 1, this.InjectString(LabelDoubled, label, index));
                    }
                }
            }

            return abort;
        }

        /// <summary>
        /// Before Build this returns the empty list set up by the constructor.
        /// </summary>
        public IEnumerable<IInstruction> GetInstructions()
        {
            return this.Instructions;
        }

        /// <summary>
        /// Replaces the instructions and error lists on each call; the result is false if any line
        /// failed to parse or any script check failed.
        /// </summary>
        public bool Build()
        {
            this.Instructions = this.ParseScript(this.OriginalInstructions);
            return this.IsScriptValid;
        }

        public IEnumerable<IErrors> GetErrors()
        {
            // General errors come first, followed by one entry for every source line.
            var errors = new List<IErrors>(this.GeneralErrors);
            errors.AddRange(this.ErrorLines);
            return errors;
        }

        public static string CreateLabelInstructionStructure(string label)
        {
            return LabelPrefix + label;
        }

        /// <summary>
        /// A label that fails IsValidLabel is left out, so CreateRepeatInstructionStructure("loop",
        /// "3") gives "repeat loop 3" while ("5x") gives "repeat 1".
        /// </summary>
        public static string CreateRepeatInstructionStructure(string label, string repeat = "1")
        {
            var result = RepeatPrefix;
            if (IsValidLabel(label))
            {
                result += label + SpaceSeparator;
            }

            return result + repeat;
        }

        public static string CreateQueryInstructionStructure(string query)
        {
            return query;
        }

        public static string CreateCommandInstructionStructure(string command)
        {
            return command;
        }

        public static string CreateDelayInstructionStructure(string delay)
        {
            return DelayPrefix + delay;
        }
    }
}
