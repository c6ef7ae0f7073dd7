/*
 * Decides which SCPI terminal input counts as a special command, and turns device messages into
 * terminal entries for display. The constructor fills lists of accepted header spellings, with
 * long and short forms combined. IsSpecialCommand checks input against these lists through the
 * base class's IsInstructionMatch. Input that IsInstructionOnly accepts is checked only against
 * the two reset lists. Other input is split, and only its first part is checked against the
 * remaining lists. ConvertMessageToTerminalEntry reads display flags held by the base class and
 * returns at most one entry per message.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal
{
    internal class SCPITerminalHandler : BaseHandler, ITerminalHandler
    {
        /// <summary>
        /// Each list holds the lowercase spellings of one instruction header, covering the mixes of
        /// long and short mnemonics, so a header typed in any listed form can be matched.
        /// CreateAllSpecialCommands fills them, and nothing in this class writes them afterwards.
        /// </summary>
        private IList<string> LanuageInstructions;
        private IList<string> BaudRateInstructions;
        private IList<string> SREInstructions;
        private IList<string> InstrumentSelectInstructions;
        private IList<string> InstrumentCoupleInstructions;
        private IList<string> AddressInstructions;
        private IList<string> InterfaceInstructions;
        private IList<string> LANIPInstructions;
        private IList<string> LANResetInstructions;
        private IList<string> HostNameResetInstructions;
        private IList<string> PassThroughInstructions;

        /// <summary>
        /// CreateAllSpecialCommands runs after the base constructor, so its Interface check sees
        /// Interface as the base left it. The lists exist before any call to IsSpecialCommand.
        /// </summary>
        public SCPITerminalHandler(EInterface eInterface) : base(eInterface)
        {
            CreateAllSpecialCommands();
        }

        /// <summary>
        /// Exposes the base class's InstructionSeparator characters, so callers can split input the
        /// same way IsSpecialCommand does.
        /// </summary>
        public char[] SeparatorUserToChar => InstructionSeparator;

        /// <summary>
        /// Null or empty input returns false without consulting any list.
        /// </summary>
        public override bool IsSpecialCommand(string command)
        {
            if (!string.IsNullOrEmpty(command))
            {
                // Input that IsInstructionOnly accepts is tested only against the host-name reset
                // and LAN reset lists. Those two lists are never consulted when input takes the
                // other branch.
                if (IsInstructionOnly(command))
                {
                    if (IsHostNameResetCommand(command) || IsLANResetCommand(command))
                    {
                        return true;
                    }
                }
                else
                {
                    // Only the text before the first separator is compared, so parameters after it
                    // do not affect the match. For example, if the separator includes a space,
                    // 'syst:baud 9600' is reduced to 'syst:baud', which is in
                    // BaudRateInstructions.
                    string[] sep = command.Split(BaseHandler.InstructionSeparator);
                    string instruction = sep[0];
                    // The checks short-circuit, so the first list that matches returns true and
                    // later lists are not consulted.
                    if (IsLanguageCommand(instruction) ||
                        IsBaudRateCommand(instruction) ||
                        IsSRECommand(instruction) ||
                        IsInstrumentSelectCommand(instruction) ||
                        IsInstrumentCoupleCommand(instruction) ||
                        IsIAddressCommand(instruction) ||
                        IsInterfaceCommand(instruction) ||
                        IsLANIPCommand(instruction) ||
                        IsPassThroughCommand(instruction))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Each helper only pairs one list with IsInstructionMatch. To change what counts as
        /// special, edit CreateAllSpecialCommands rather than these methods.
        /// </summary>
        private bool IsLanguageCommand(string command)
        {
            return IsInstructionMatch(LanuageInstructions, command);
        }
        private bool IsBaudRateCommand(string command)
        {
            return IsInstructionMatch(BaudRateInstructions, command);
        }
        private bool IsSRECommand(string command)
        {
            return IsInstructionMatch(SREInstructions, command);
        }
        private bool IsInstrumentSelectCommand(string command)
        {
            return IsInstructionMatch(InstrumentSelectInstructions, command);
        }
        private bool IsInstrumentCoupleCommand(string command)
        {
            return IsInstructionMatch(InstrumentCoupleInstructions, command);
        }
        private bool IsIAddressCommand(string command)
        {
            return IsInstructionMatch(AddressInstructions, command);
        }
        private bool IsInterfaceCommand(string command)
        {
            return IsInstructionMatch(InterfaceInstructions, command);
        }
        private bool IsLANIPCommand(string command)
        {
            return IsInstructionMatch(LANIPInstructions, command);
        }
        private bool IsLANResetCommand(string command)
        {
            return IsInstructionMatch(LANResetInstructions, command);
        }
        private bool IsHostNameResetCommand(string command)
        {
            return IsInstructionMatch(HostNameResetInstructions, command);
        }
        private bool IsPassThroughCommand(string command)
        {
            return IsInstructionMatch(PassThroughInstructions, command);
        }
        /// <summary>
        /// Builds every list and must run before any of the Is...Command helpers is used. The
        /// pass-through and host-name reset lists are built for every interface, while the LAN
        /// reset and LAN IP lists depend on Interface.
        /// </summary>
        private void CreateAllSpecialCommands()
        {
            PassThroughInstructions = new List<string>
            { "diagnostic:communicate:passthrough", "diag:communicate:passthrough",
                      "diagnostic:comm:passthrough", "diag:comm:passthrough",
                      "diagnostic:communicate:pass", "diag:communicate:pass",
                      "diagnostic:comm:pass", "diag:comm:pass"};
            HostNameResetInstructions = new List<string>
            {"diagnostic:communicate:lan:factory", "diag:communicate:lan:factory",
                        "diagnostic:comm:lan:factory", "diag:comm:lan:factory",
                        "diagnostic:communicate:lan:fac", "diag:communicate:lan:fac",
                        "diagnostic:comm:lan:fac", "diag:comm:lan:fac"};
            // On any other interface, LANResetInstructions and LANIPInstructions are not assigned
            // and keep their default null.
            if (Interface == EInterface.LAN)
            {
                LANResetInstructions = new List<string>
                {"system:lan:reset", "system:comm:lan:reset", "system:communicate:lan:reset",
                    "syst:lan:reset", "syst:comm:lan:reset", "syst:communicate:lan:reset",
                    "system:lan:res", "system:comm:lan:res", "system:communicate:lan:res",
                    "syst:lan:res", "syst:comm:lan:res" ,"syst:communicate:lan:res"};
                LANIPInstructions = new List<string>
                {"system:lan:ip", "syst:lan:ip", "system:communicate:lan:ip", "syst:communicate:lan:ip",
                        "system:comm:lan:ip", "syst:comm:lan:ip"};
            }
            InterfaceInstructions = new List<string> {"system:interface", "system:comm:interface", "system:communicate:interface",
                "syst:interface", "syst:comm:interface", "syst:communicate:interface",
                "system:int", "system:comm:int", "system:communicate:int",
                "syst:int", "syst:comm:int", "syst:communicate:int"};
            AddressInstructions = new List<string>
            { "system:address", "system:comm:address", "system:communicate:address",
            "syst:address", "syst:comm:address", "syst:communicate:address",
            "system:addr", "system:comm:addr", "system:communicate:addr",
            "syst:addr", "syst:comm:addr", "syst:communicate:addr" };
            InstrumentCoupleInstructions = new List<string>
            {"instrument:couple", "instrument:coup", "inst:couple", "inst:coup"};
            InstrumentSelectInstructions = new List<string> { "instrument:nselect", "instrument:select", "instrument:sel", "instrument:nsel",
                "inst:nselect", "inst:select", "inst:sel", "inst:nsel" };
            BaudRateInstructions = new List<string> {"system:baudrate", "system:comm:baudrate", "system:communicate:baudrate",
                "syst:baudrate", "syst:comm:baudrate", "syst:communicate:baudrate",
                "system:baud", "system:comm:baud", "system:communicate:baud",
                "syst:baud", "syst:comm:baud", "syst:communicate:baud"};
            LanuageInstructions = new List<string> { "system:language", "system:comm:language", "system:communicate:language",
                            "syst:language", "syst:comm:language", "syst:communicate:language",
                            "system:lang", "system:comm:lang", "system:communicate:lang",
                            "syst:lang", "syst:comm:lang", "syst:communicate:lang" };
            // The status-enable command has a single spelling, including its leading asterisk.
            SREInstructions = new List<string> { "*sre" };
        }

        /// <summary>
        /// Returns a list holding zero or one entry. The two display flags decide which message
        /// types produce an entry, and they are checked in this order: both set, responses only,
        /// commands only. With neither flag set, every message yields an empty list.
        /// </summary>
        public IEnumerable<TerminalEntryModel> ConvertMessageToTerminalEntry(IMessage message)
        {
            IList<TerminalEntryModel> result = new List<TerminalEntryModel>();
            if (message != null)//Ignore empty message.
            {
                // With both flags on, sent queries and sent sets become command entries and query
                // answers become response entries. ReceivedSetMessage produces nothing, and any
                // other type falls through to the empty list at the end.
                if (ShowResponsesCheked && ShowCommandsCheked)
                {
                    if (message.MessageType == EMessageType.SendQueryMessage)
                    {
                        // The cast relies on MessageType matching the runtime type. A mismatch
                        // makes the cast yield null, and the GetContent call then fails.
                        string command = (message as SendQueryMessage).GetContent();
                        // With CanShowCRLF, the trimmed text is followed by the suffix that
                        // ReturnExplicitChar computes from the untrimmed content.
                        if (CanShowCRLF)
                        {
                            result.Add(GetCommand($"{command?.Trim()}{ReturnExplicitChar(command)}"));
                        }
                        else
                        {
                            result.Add(GetCommand(command?.Trim()));
                        }
                        return result;
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        string command = (message as SendSetMessage).GetContent();
                        if (CanShowCRLF)
                        {
                            result.Add(GetCommand($"{command?.Trim()}{ReturnExplicitChar(command)}"));
                        }
                        else
                        {
                            result.Add(GetCommand(command?.Trim()));
                        }
                        return result;
                    }
                    else if (message.MessageType == EMessageType.ReceivedQueryMessage)
                    {
                        ReceivedQueryMessage response = message as ReceivedQueryMessage;
                        if (CanShowCRLF)
                        {
                            // The CRLF view is built from GetOriginalAnswer, while the plain view
                            // below uses GetAnswer.
                            string originalMessage = response.GetOriginalAnswer();
                            result.Add(GetResponse($"{originalMessage?.Trim()}{ReturnExplicitChar(originalMessage)}"));
                        }
                        else
                        {
                            result.Add(GetResponse(response.GetAnswer()?.Trim()));
                        }
                        return result;
                    }
                    else if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        return result;
                    }
                }
                else if (ShowResponsesCheked)
                {
                    // With only responses shown, query answers appear, and so do the sent queries.
                    // Set commands and their replies produce nothing.
                    if (message.MessageType == EMessageType.ReceivedQueryMessage)
                    {
                        ReceivedQueryMessage response = message as ReceivedQueryMessage;
                        if (CanShowCRLF)
                        {
                            string originalMessage = response.GetOriginalAnswer();
                            result.Add(GetResponse($"{originalMessage?.Trim()}{ReturnExplicitChar(originalMessage)}"));
                        }
                        else
                        {
                            result.Add(GetResponse(response.GetAnswer()?.Trim()));
                        }
                        return result;
                    }
                    else if (message.MessageType == EMessageType.SendQueryMessage)
                    {
                        string command = (message as SendQueryMessage).GetContent();
                        if (CanShowCRLF)
                        {
                            result.Add(GetCommand($"{command?.Trim()}{ReturnExplicitChar(command)}"));
                        }
                        else
                        {
                            result.Add(GetCommand(command?.Trim()));
                        }
                        return result;
                    }
                }
                else if (ShowCommandsCheked)
                {
                    // With only commands shown, sent set commands appear. No branch here handles
                    // SendQueryMessage or ReceivedQueryMessage, so queries and their answers
                    // produce nothing.
                    if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        return result;
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        string command = (message as SendSetMessage).GetContent();
                        if (CanShowCRLF)
                        {
                            result.Add(GetCommand($"{command?.Trim()}{ReturnExplicitChar(command)}"));
                        }
                        else
                        {
                            result.Add(GetCommand(command?.Trim()));
                        }
                        return result;
                    }
                }
            }
            // Reached for a null message, when neither flag is set, and for any message type that
            // the active branch does not handle.
            return result;
        }
    }
}
