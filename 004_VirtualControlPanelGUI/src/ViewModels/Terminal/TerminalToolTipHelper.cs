/*
 * Builds the hint texts for the terminal input field, chosen by the connected interface and, for
 * the notice, also by the product series. The structure hint depends on the interface alone, while
 * the notice also checks the series. Both methods return string.Empty when no case matches.
 */
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.GUI.ViewModels.Terminal
{
    public static class TerminalToolTipHelper
    {
        /// <summary>
        /// EtherCAT and Modbus share one register-based format: start register, R or W, a register
        /// count, then optional parameters. Every other interface gets an empty string.
        /// </summary>
        public static string GetStructureToolTip(EInterface _interface)
        {
            if (_interface is EInterface.EtherCAT ||
                _interface is EInterface.Modbus)
            {
                return "Message Structure =>    RegisterNumber    R||W    NumberOfRegisters    [Parameters]";
            }
            return string.Empty;
        }
        public static string GetNoticeToolTip(EInterface _interface, ESeries series)
        {
            // This check must stay ahead of the plain USB branch, or NONE over USB would fall
            // into the empty branch and get no reminder.
            if ((_interface is EInterface.USB || _interface is EInterface.RS) 
                && series is ESeries.NONE)
            {
                return "REMINDER: don't forget to add the : symbol at the beginning of popular commands such as :volt?";
            }
            else if (_interface is EInterface.USB) { }
            else if (_interface is EInterface.EtherCAT)
            {
                // The two examples differ only in the start register. The last register read is
                // start + count − 1, e.g. 8196 + 50 − 1 = 8245 and 3 + 50 − 1 = 52.
                return "Example Input: 8196 R 50\n" +
                       "8196 - Starting register\n" +
                       "R - Read operation\n" +
                       "50 - Number of registers to read (ends with #8245)\n" +
                       "Corresponds to *IDN ? in SCPI";
            }
            else if (_interface is EInterface.Modbus)
            {
                return "Example Input: 3 R 50\n" +
                       "3 - Starting register\n" +
                       "R - Read operation\n" +
                       "50 - Number of registers to read (ends with #52)\n" +
                       "Corresponds to *IDN ? in SCPI";
            }
            return string.Empty;
        }
    }
}
