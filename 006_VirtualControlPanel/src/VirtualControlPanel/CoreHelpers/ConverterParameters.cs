namespace VirtualControlPanel.CoreHelpers
{
    /// <summary>
    /// Format values for number-to-text conversions: X2 gives a byte as two upper-case hex digits;
    /// _000 is a zero byte in that form.
    /// </summary>
    internal static class ConverterParameters
    {
        public const string X2 = "X2";
        public const string _000 = "00";
    }
}
