/*
 * Builds terminal history entries. Commands are created with the flag true and no further setup.
 * Responses are created with the flag false and, for the EtherCAT or Modbus interface, get four
 * delegates that convert register data to uint16, uint32, float or string using that interface's
 * helper. Responses on any other interface get no parsers assigned here.
 */
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Helpers
{
    internal static class HistoryBoardHelper
    {
        public static TerminalEntryModel CreateCommand(string text,EInterface inf)
        {
            return new TerminalEntryModel(text, true, inf);
        }

        public static TerminalEntryModel CreateResponse(string text, EInterface inf)
        {
            return AddParsers(new TerminalEntryModel(text, false, inf));
        }

        /// <summary>
        /// Changes the entry it is given and returns that same instance, so CreateResponse can
        /// build and set up the entry in one expression.
        /// </summary>
        private static TerminalEntryModel AddParsers(TerminalEntryModel entry)
        {
            if(entry.Interface == EInterface.EtherCAT)
            {
                // Each converter is wrapped in the model's Parser delegate type, so its signature
                // must match Parser exactly.
                entry.ParseUnit16 = new TerminalEntryModel.Parser(EtherCATHelper.ConvertRegisterToUint16);

                entry.ParseUint32 = new TerminalEntryModel.Parser(EtherCATHelper.ConvertRegisterToUint32);

                entry.ParseFloat = new TerminalEntryModel.Parser(EtherCATHelper.ConvertRegisterToFloat);

                entry.ParseChar = new TerminalEntryModel.Parser(EtherCATHelper.ConvertRegisterToString);
            }
            else if (entry.Interface == EInterface.Modbus)
            {
                entry.ParseUnit16 = new TerminalEntryModel.Parser(ModbusHelper.ConvertRegisterToUint16);

                entry.ParseUint32 = new TerminalEntryModel.Parser(ModbusHelper.ConvertRegisterToUint32);

                entry.ParseFloat = new TerminalEntryModel.Parser(ModbusHelper.ConvertRegisterToFloat);

                entry.ParseChar = new TerminalEntryModel.Parser(ModbusHelper.ConvertRegisterToString);
            }

            return entry;
        }
    }
}
