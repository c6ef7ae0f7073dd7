/*
 * Jump-back step that holds a count and an optional target label; the runner keeps its own
 * counter, starting at Repeat, and jumps back until that counter reaches zero.
 */
using VirtualControlPanel.CrossPlatform.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions
{
    class RepeatInstruction : BaseInstruction
    {
        public RepeatInstruction(string targetLabel, int repeat) : base(EInstruction.Repeat)
        {
            TargetLabel = targetLabel;
            Repeat = repeat;
            Value = Repeat.ToString();
        }

        public int Repeat { get; private set; }

        public string TargetLabel { get; set; }

        public override string ToString()
        {
            string suffix = "repetition";
            // Only counts above 1 get the plural; 0 and 1 both print "repetition".
            if (Repeat > 1) {
                suffix += "s";
            }

            // A null or empty label prints as the first instruction; for example, Repeat 2 gives
            // "2 repetitions to first instruction".
            if (string.IsNullOrEmpty(TargetLabel)) {
                return Repeat.ToString() + " " + suffix + " to first instruction";
            }

            return Repeat.ToString() + " " + suffix + " to " + TargetLabel;
        }
    }
}
