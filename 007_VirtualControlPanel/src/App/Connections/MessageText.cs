/*
 * Fixed text pieces that ClientRegistry joins into log lines, plus the format text for failed
 * client construction.
 */
namespace App.Connections
{
    internal static class MessageText
    {
        // MSG FORMAT message
        public static string MsgPreamble = "MSG: ";

        public static string MsgConnector = " FUNC:  ";

        public static string MsgEnd =" Status : ";

        public static string ExceptionFormat = "Client for {0} could not be established!";
    }
}
