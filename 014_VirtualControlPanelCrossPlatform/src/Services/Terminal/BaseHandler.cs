/*
 * Shared base for terminal handlers that turn device messages into terminal history entries. It
 * holds the interface value passed to the entry factory, the three display flags that derived
 * classes read when filtering messages, and a lazily created list of special commands. It also
 * provides small text helpers for splitting user input on spaces and for showing carriage return
 * and line feed as visible markers.
 */
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal
{
    internal abstract class BaseHandler
    {
        protected static char[] InstructionSeparator = new char[] { ' ' };
        protected List<IMessage> specialCommands;

        public BaseHandler(EInterface eInterface)
        {
            Interface = eInterface;
        }

        protected List<IMessage> SpecialCommands
        {
            get
            {
                // The list is created on first use, so AddSpecialCommand and derived readers never
                // see null, and repeated adds keep duplicates.
                if (specialCommands == null)
                {
                    specialCommands = new List<IMessage>();
                }

                return specialCommands;
            }
        }

        public void AddSpecialCommand(IEnumerable<IMessage> specialCommands)
        {
            SpecialCommands.AddRange(specialCommands);
        }

        protected EInterface Interface { get; set; }
        public bool ShowResponsesCheked { get; set; }
        public bool ShowCommandsCheked { get; set; }
        public bool CanShowCRLF { get; set; }

        protected TerminalEntryModel GetCommand(string text)
        {
            return HistoryBoardHelper.CreateCommand(text, Interface);
        }

        protected TerminalEntryModel GetResponse(string text)
        {
            return HistoryBoardHelper.CreateResponse(text, Interface);
        }

        public virtual bool IsSpecialCommand(string command)
        {
            return false;
        }

        protected string ReturnExplicitChar(string message)
        {
            string returnTxt = string.Empty;
            // Builds visible markers, always with \r before \n whatever their order in the
            // message. For example, "OUT 1\r\n" gives the four characters \r\n, and a null message
            // gives an empty string.
            if (message?.Contains("\r") == true)
                returnTxt += "\\r";
            if (message?.Contains("\n") == true)
                returnTxt += "\\n";
            return returnTxt;
        }

        protected bool IsInstructionMatch(IEnumerable<string> instructions, string instrucation)
        {
            // A null or empty instruction, or a null list, gives false. Otherwise the result is an
            // exact, case-sensitive match against any element.
            if (!string.IsNullOrEmpty(instrucation) && instructions != null)
            {
                foreach (var item in instructions)
                {
                    if (item == instrucation)
                        return true;
                }
            }

            return false;
        }

        protected static bool IsInstructionOnly(string command)
        {
            // Counts the parts produced by splitting on single spaces, empty parts included. "adr"
            // gives 1 (true), "adr 5" gives 2, and "adr " also gives 2 because of the empty
            // trailing part.
            var instructionsCount = command.Split(InstructionSeparator).Count();
            if (instructionsCount == 1)
                return true;
            return false;
        }
    }
}
