using System.Linq;
using VirtualControlPanel.AccessManager;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Models.Terminal;

namespace VirtualControlPanel.GUI.Helpers
{
    /// <summary>
    /// Handle managment related to the terminal section
    /// </summary>
    static class HistoryBoardHelper
    {
        /// <summary>
        /// Create an entry of type Request from the terminal into the history board
        /// </summary>
        /// <param name="text"></param>
        /// <param name="inf"></param>
        /// <returns></returns>
        public static TerminalEntryModel CreateCommand(string text, Products.Enums.EInterface inf)
        {
            // The true flag marks the entry as a request. Requests get no register parsers.
            return new TerminalEntryModel(text, true, inf);
        }


        /// <summary>
        /// Create an entry of type Response from the terminal into the history board
        /// </summary>
        /// <param name="text"></param>
        /// <param name="inf"></param>
        /// <returns></returns>
        public static TerminalEntryModel CreateResponse(string text, Products.Enums.EInterface inf)
        {
            TerminalEntryModel term = new TerminalEntryModel(text, false, inf);
            // Only responses get parsers, because only a response carries register values to
            // decode.
            term = AddParsers(term);
            return term;
        }

        private static TerminalEntryModel AddParsers(TerminalEntryModel entry)
        {
            // The parsers are chosen by interface. An entry on any other interface keeps its
            // parser fields at their defaults.
            if (entry.Interface == Products.Enums.EInterface.EtherCAT)
            {
                // The EtherCAT and Modbus helpers are assigned separately because each interface
                // lays out register data in its own way.
                entry.ParseUnit16 = VirtualControlPanel.Communications.EtherCAT.EtherCATHelper.ConvertRegisterToUint16;
                entry.ParseUint32 = VirtualControlPanel.Communications.EtherCAT.EtherCATHelper.ConvertRegisterToUint32;
                entry.ParseFloat = VirtualControlPanel.Communications.EtherCAT.EtherCATHelper.ConvertRegisterToFloat;
                entry.ParseChar = VirtualControlPanel.Communications.EtherCAT.EtherCATHelper.ConvertRegisterToString;
            }
            else if (entry.Interface == Products.Enums.EInterface.Modbus)
            {
                entry.ParseUnit16 = VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToUint16;
                entry.ParseUint32 = VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToUint32;
                entry.ParseFloat = VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToFloat;
                entry.ParseChar = VirtualControlPanel.Communications.Modbus.ModbusHelper.ConvertRegisterToString;
            }

            return entry;
        }
    }
}
