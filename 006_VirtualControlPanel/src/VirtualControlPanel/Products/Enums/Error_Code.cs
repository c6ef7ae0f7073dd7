namespace VirtualControlPanel.Products.Enums
{
    /// <summary>
    /// Error codes written into the log with the exception they go with.
    /// </summary>
    internal static class Error_Code
    {
        public const string _0x00008 = "0x00008";
    }
}
