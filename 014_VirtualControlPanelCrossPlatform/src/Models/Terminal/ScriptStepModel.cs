/*
 * Bindable state of one script step: its instruction type, value, device reply, state text,
 * progress and a processing flag, each setter raising a change notification. Value differs from
 * the rest: its setter also raises ScriptValueEditEvent after the property notification, on every
 * assignment, including a repeated value. OriginalInstruction is a plain property without
 * notification.
 */
using VirtualControlPanel.CrossPlatform.Events;
using VirtualControlPanel.CrossPlatform.Models.Base;

namespace VirtualControlPanel.CrossPlatform.Models.Terminal
{
    public class ScriptStepModel : BaseModel
    {
        // ===== Backing fields =====
        private string instructionType;
        private string _value;
        private string reply;
        private string state;
        private double progressBarValue;
        private bool isProcessing;

        // ===== Properties =====
        public string OriginalInstruction { get; set; }

        public string InstructionType
        {
            get
            {
                return this.instructionType;
            }

            set
            {
                this.instructionType = value;
                OnPropertyChanged("InstructionType");
            }
        }

        /// <summary>
        /// Assignments made before any handler subscribes raise no ScriptValueEditEvent, because
        /// the invocation is null-conditional.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                OnPropertyChanged("Value");
                PublishValueChange();
            }
        }

        public string Reply
        {
            get
            {
                return this.reply;
            }

            set
            {
                this.reply = value;
                OnPropertyChanged("Reply");
            }
        }

        public string State
        {
            get
            {
                return this.state;
            }

            set
            {
                this.state = value;
                OnPropertyChanged("State");
            }
        }

        public double ProgressBarValue
        {
            get
            {
                return this.progressBarValue;
            }

            set
            {
                this.progressBarValue = value;
                OnPropertyChanged("ProgressBarValue");
            }
        }

        public bool IsProcessing
        {
            get
            {
                return this.isProcessing;
            }

            set
            {
                this.isProcessing = value;
                OnPropertyChanged("IsProcessing");
            }
        }

        // ===== Functions =====
        public ScriptStepModel() : base()
        {
        }

        // ===== Events =====
        public event ScriptValueEditEventHandler ScriptValueEditEvent;
        /// <summary>
        /// The event argument is created without data, so a handler must reach the step through the
        /// sender.
        /// </summary>
        private void PublishValueChange() => ScriptValueEditEvent?.Invoke(this, new ScriptValueEditEvent());
    }
}
