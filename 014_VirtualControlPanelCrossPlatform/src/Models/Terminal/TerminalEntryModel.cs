/*
 * Represents one line of a terminal log: either a command sent by the client or a reply from the
 * power supply. The constructor keeps the raw text in Value, sets the prefix, shows the text and
 * applies theme colors, and for Modbus replies it turns on the decode buttons. Each decode command
 * passes Value, with spaces swapped for '~', to an injected Parser delegate and shows the trimmed
 * result. An exception or a blank result shows the "Nothing to send." placeholder instead. Value
 * itself never changes, so decodings can be switched and the raw text restored.
 */
using System;
using System.Windows.Input;

using VirtualControlPanel.CrossPlatform.MVVMHelpers;
using VirtualControlPanel.CrossPlatform.Models.Base;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Models.Terminal
{
    public class TerminalEntryModel : BaseModel
    {
        /// <summary>
        /// Decoder signature: it takes the '~'-joined register text and returns display text; a
        /// null return is shown as the placeholder.
        /// </summary>
        public delegate string Parser(string text);
        private const string UnAvailable = "Nothing to send.";
        /// <summary>
        /// Shared by every entry; UpdateColors compares these names, so colors depend on them being
        /// set before an entry is built or recolored.
        /// </summary>
        private static string CurrentThemeName;
        private static string DarkThemeName;
        private static string LightThemeName;

        /// <summary>
        /// Raw text as received; decode results go to Text only, which leaves this as the source
        /// for every decoding.
        /// </summary>
        private string Value;
        private bool IsCommand;
        public EInterface Interface;
        private ICommand parseRegistersAsValueCommand;
        private ICommand parseRegistersAsUint16Command;
        private ICommand parseRegistersAsUint32Command;
        private ICommand parseRegistersAsFloatCommand;
        private ICommand parseRegistersAsCharCommand;
        #region Constants
        protected const string ClientTitle = "Client";
        protected const string PowerSupplyTitel = "Power Supply";
        /// <summary>
        /// Client entries use the same Accent color under both themes; only power-supply entries
        /// swap between White and Black.
        /// </summary>
        protected const string ClientBlackColor = "Accent";
        protected const string ClientWhiteColor = "Accent";
        protected const string PowerSupplyBlackColor = "White";
        protected const string PowerSupplyWhiteColor = "Black";
        #endregion Constants

        #region Properties
        private bool isInvalidValue;
        private bool decondeVisible;
        private string prefix;
        private string text;
        private string color;
        #endregion Properties
        public TerminalEntryModel(string text, bool IsCommand, EInterface eInterface)
        {
            this.Value = text;
            this.Interface = eInterface;
            this.IsCommand = IsCommand;
            SetPrefix();
            SetTextAsValid(text);
            UpdateColors();
            ShowOrHideDecode();
        }

        public static void UpdateThemeColor(string theme)
        {
            CurrentThemeName = theme;
        }

        public static void UpdateThemeNames(string lightTheme, string darkTheme)
        {
            DarkThemeName = darkTheme;
            LightThemeName = lightTheme;
        }

        /// <summary>
        /// Built on each read from Prefix and Text; no change notification is raised for it when
        /// either changes.
        /// </summary>
        public string FullName { get => Prefix + " : " + Text; }

        /// <summary>
        /// Decoders are supplied from outside; a command run while its delegate is null throws
        /// inside the try block and shows the placeholder.
        /// </summary>
        public Parser ParseUnit16 { get; set; }
        public Parser ParseUint32 { get; set; }

        public Parser ParseChar { get; set; }

        public Parser ParseFloat { get; set; }

        public ICommand ParseRegistersAsValueCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // command instance.
                if (parseRegistersAsValueCommand == null)
                {
                    parseRegistersAsValueCommand = new RelayCommand(ParseRegistersAsValueExecute);
                }
                return parseRegistersAsValueCommand;
            }
        }
        private void ParseRegistersAsValueExecute()
        {
            // Restores the undecoded text; a blank raw value still falls back to the placeholder.
            SetTextAsValid(Value);
        }

        public ICommand ParseRegistersAsUint16Command
        {
            get
            {
                if (parseRegistersAsUint16Command == null)
                {
                    parseRegistersAsUint16Command = new RelayCommand(ParseRegistersAsUint16Execute);
                }
                return parseRegistersAsUint16Command;
            }
        }
        private void ParseRegistersAsUint16Execute()
        {
            try
            {
                // A null decoder result passes through the null-conditional Trim and reaches
                // SetTextAsValid, which then marks the entry invalid.
                var result = ParseUnit16(ConvertToRegisters(Value))?.Trim();
                SetTextAsValid(result);
            }
            catch (Exception)
            {
                SetTextAsUnValid();
            }
        }

        public ICommand ParseRegistersAsUint32Command
        {
            get
            {
                if (parseRegistersAsUint32Command == null)
                {
                    parseRegistersAsUint32Command = new RelayCommand(ParseRegistersAsUint32Execute);
                }
                return parseRegistersAsUint32Command;
            }
        }

        private void ParseRegistersAsUint32Execute()
        {
            try
            {
                var result = ParseUint32(ConvertToRegisters(Value))?.Trim();
                SetTextAsValid(result);
            }
            catch (Exception)
            {
                SetTextAsUnValid();
            }
        }

        public ICommand ParseRegistersAsFloatCommand
        {
            get
            {
                if (parseRegistersAsFloatCommand == null)
                {
                    parseRegistersAsFloatCommand = new RelayCommand(ParseRegistersAsFloatExecute);
                }
                return parseRegistersAsFloatCommand;
            }
        }

        private void ParseRegistersAsFloatExecute()
        {
            try
            {
                var result = ParseFloat(ConvertToRegisters(Value))?.Trim();
                SetTextAsValid(result);
            }
            catch (Exception)
            {
                SetTextAsUnValid();
            }
        }

        public ICommand ParseRegistersAsCharCommand
        {
            get
            {
                if (parseRegistersAsCharCommand == null)
                {
                    parseRegistersAsCharCommand = new RelayCommand(ParseRegistersAsCharExecute);
                }
                return parseRegistersAsCharCommand;
            }
        }

        private void ParseRegistersAsCharExecute()
        {
            try
            {
                var result = ParseChar(ConvertToRegisters(Value))?.Trim();
                SetTextAsValid(result);
            }
            catch (Exception)
            {
                SetTextAsUnValid();
            }
        }

        public bool IsInvalidValue { get => this.isInvalidValue; set { this.isInvalidValue = value; OnPropertyChanged("IsInvalidValue"); } }

        public bool DecondeVisible { get => this.decondeVisible; set { this.decondeVisible = value; OnPropertyChanged("DecondeVisible"); } }

        public string Prefix { get => this.prefix; set { this.prefix = value; OnPropertyChanged("Prefix"); } }
        public string Text { get => this.text; set { this.text = value; OnPropertyChanged("Text"); } }
        public string Color { get => this.color; set { this.color = value; OnPropertyChanged("Color"); } }

        private void SetPrefix()
        {
            if (this.IsCommand)
            {
                this.Prefix = ClientTitle;
            }
            else
            {
                this.Prefix = PowerSupplyTitel;
            }
        }

        private void ShowOrHideDecode()
        {

            // Decode buttons appear only for replies over Modbus; they are never hidden again
            // once shown.
            if (this.Interface == EInterface.Modbus && !this.IsCommand)
            {
                this.DecondeVisible = true;
            }
        }

        private string ConvertToRegisters(string value)
        {
            // Replaces every space with '~', so "12 34" becomes "12~34"; a null Value stays null.
            return Value?.Replace(' ', '~');
        }

        private void SetTextAsValid(string text)
        {
            this.Text = text;
            // The flag is cleared first and set again by SetTextAsUnValid when the text is empty
            // or whitespace only.
            IsInvalidValue = false;
            if (string.IsNullOrEmpty(this.Text) || string.IsNullOrWhiteSpace(this.Text))
            {
                SetTextAsUnValid();
            }
        }

        private void SetTextAsUnValid()
        {
            this.Text = UnAvailable;
            IsInvalidValue = true;
        }

        public void UpdateColors()
        {
            // Before any theme call all three names are null, so this first branch matches and
            // dark-theme colors are used. A current name that matches neither theme leaves Color
            // unchanged.
            if (CurrentThemeName == DarkThemeName)
            {
                if (IsCommand)
                {
                    Color = ClientBlackColor;
                }
                else
                {
                    Color = PowerSupplyBlackColor;
                }
            }
            else if (CurrentThemeName == LightThemeName)
            {
                if (IsCommand)
                {
                    Color = ClientWhiteColor;
                }
                else
                {
                    Color = PowerSupplyWhiteColor;
                }
            }
        }
    }
}
