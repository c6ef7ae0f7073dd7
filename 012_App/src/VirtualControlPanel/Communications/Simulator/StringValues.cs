namespace VirtualControlPanel.Communications.Simulator
{
    /// <summary>
    /// Separators of a program message: the calls in one message, and the answers joined into one
    /// reply, are both separated by a semicolon.
    /// </summary>
    internal static class StringValues
    {
        public const string s_CALL_SEPARATOR = ";";
        public const string s_SUPER_MESSAGE_SEPARATOR = ";";
    }
}
