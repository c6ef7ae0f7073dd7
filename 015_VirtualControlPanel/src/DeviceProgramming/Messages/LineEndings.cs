namespace DeviceProgramming
{
    using VirtualControlPanel.Products.Enums;

    /// <summary>
    /// Adds the line ending a language's replies and commands end with: '\n' for SCPI (as
    /// AsciiEolResponseHandler reads), '\r' for GEN (as CarriageReturnProcessor reads). Register
    /// and SDO/PDO requests are not text lines and are left as they are. Content that already
    /// ends with the line ending is not changed, since a content object can pass here twice.
    /// </summary>
    internal static class LineEndings
    {
        private const string NewLine = "\n";
        private const string CarriageReturn = "\r";

        public static string WithLineEnding(string content, ELanguage language)
        {
            string ending;
            switch (language)
            {
                case ELanguage.SCPI:
                    ending = NewLine;
                    break;
                case ELanguage.GEN:
                    ending = CarriageReturn;
                    break;
                default:
                    return content;
            }

            if (content == null || content.EndsWith(ending))
            {
                return content;
            }

            return content + ending;
        }
    }
}
