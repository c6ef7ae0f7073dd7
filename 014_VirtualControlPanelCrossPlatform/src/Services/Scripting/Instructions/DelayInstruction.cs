/*
 * Wait step that stores its length in milliseconds both as Delay, which the runner awaits, and as
 * text; for example, 500 displays as "500 [ms]".
 */
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    class DelayInstruction : BaseInstruction
    {

        public DelayInstruction(int delay) : base(EInstruction.Delay)
        {
            Delay = delay;
            Value = delay.ToString();
        }

        public int Delay { get; }

        public override string ToString()
        {
            return Value + " [ms]";
        }
    }
}
