/*
 * Converts messages into terminal history lines and decides which user commands match registered
 * special commands. Display follows the same two flags as the other handlers, with optional
 * line-ending markers. Answers pass through TerminalHelper.StripInternalRegisterSyntax before
 * display, and in responses-only mode so does sent query content. Set validations never produce a
 * line. Special-command matching compares the first space-separated word the user typed with the
 * first part of each SendSetMessage added through AddSpecialCommand.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Helpers;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal
{
    internal class RegistersTerminalHandler : BaseHandler,ITerminalHandler
    {
        ELanguage Language;
        public RegistersTerminalHandler(EInterface eInterface, ELanguage language):base(eInterface)
        {
            Language = language;
        }

        /// <summary>
        /// Builds a new single-space array on every read, rather than sharing the base class array
        /// as the other handlers do.
        /// </summary>
        public char[] SeparatorUserToChar => new char[] { ' ' } ;

        public override bool IsSpecialCommand(string command)
        {
            // The command must not be null, since it is split directly, and only its first word is
            // compared.
            var instruction = command.Split(SeparatorUserToChar);
            foreach (var item in SpecialCommands)
            {
                // Entries that are not SendSetMessage, or whose content is null or empty, are
                // skipped.
                var content = (item as SendSetMessage)?.GetContent();
                if (!string.IsNullOrEmpty(content))
                {
                    // Stored commands are split on the first character of the Modbus separator
                    // string, while the user text is split on spaces. For example, a stored
                    // command whose first part is "WR" matches user input "WR 10 5".
                    var instructions = content.Split(new[] { Communications.Modbus.ModbusHelper.SeparatorToStr[0] });
                    // Split always returns at least one element, so this check holds for any
                    // non-empty content.
                    if (instructions.Length > 0)
                    {
                        var specialInstruction = instructions[0];
                        if (instruction[0] == specialInstruction)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns at most one entry. Null input, an unlisted message type or both flags cleared
        /// give an empty list.
        /// </summary>
        public IEnumerable<TerminalEntryModel> ConvertMessageToTerminalEntry(IMessage message)
        {
            IList<TerminalEntryModel> list = new List<TerminalEntryModel>();
            if (message != null)
            {
                if (ShowResponsesCheked && ShowCommandsCheked)
                {
                    if (message.MessageType == EMessageType.SendQueryMessage)
                    {
                        var txt = ((SendQueryMessage)message).GetContent();
                        if (CanShowCRLF)
                        {
                            list.Add(GetCommand(txt?.Trim() + ReturnExplicitChar(txt)));
                        }
                        else
                        {
                            list.Add(GetCommand(txt?.Trim()));
                        }

                        return list;
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        var txt = ((SendSetMessage)message).GetContent();
                        if (CanShowCRLF)
                        {
                            list.Add(GetCommand(txt?.Trim() + ReturnExplicitChar(txt)));
                        }
                        else
                        {
                            list.Add(GetCommand(txt?.Trim()));
                        }

                        return list;
                    }
                    else if (message.MessageType == EMessageType.ReceivedQueryMessage)
                    {
                        var resp = (ReceivedQueryMessage)message;
                        if (CanShowCRLF)
                        {
                            // The original answer is stripped first, and the markers are then
                            // built from the stripped result, not from the raw answer.
                            var txt = DisplayAnswerAccordingDateType(resp.GetOriginalAnswer());
                            list.Add(GetResponse(txt?.Trim() + ReturnExplicitChar(txt)));
                          
                        }
                        else
                        {
                            // Here the answer is trimmed before stripping, while the
                            // responses-only branch strips the untrimmed answer and leaves the
                            // result as it is.
                            var txt = DisplayAnswerAccordingDateType(resp.GetAnswer()?.Trim());
                            list.Add(GetResponse(txt));
                        }

                        return list;
                    }
                    else if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        //Not priented
                    }
                }
                else if (ShowResponsesCheked)
                {
                    {
                        if (message.MessageType == EMessageType.ReceivedQueryMessage)
                        {
                            var resp = (ReceivedQueryMessage)message;
                            if (CanShowCRLF)
                            {
                                var txt = DisplayAnswerAccordingDateType(resp.GetOriginalAnswer());
                                list.Add(GetResponse(txt?.Trim() + ReturnExplicitChar(txt)));
                            }
                            else
                            {
                                var txt = DisplayAnswerAccordingDateType(resp.GetAnswer());
                                list.Add(GetResponse(txt));
                            }

                            return list;
                        }
                        else if (message.MessageType == EMessageType.SendQueryMessage)
                        {
                            var resp = (SendQueryMessage)message;
                            // Sent query content goes through the strip only in this mode. The
                            // both-flags branch shows it unchanged.
                            var txt = DisplayAnswerAccordingDateType(resp.GetContent());
                            if (CanShowCRLF)
                            {
                                list.Add(GetCommand(txt?.Trim() + ReturnExplicitChar(txt)));
                            }
                            else
                            {
                                list.Add(GetCommand(txt?.Trim()));
                            }

                            return list;
                        }
                    }
                }
                else if (ShowCommandsCheked)
                {
                    // Set validations add nothing, so in this mode only sent sets produce a line.
                    if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        //Not printed
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        var txt = ((SendSetMessage)message).GetContent();
                        if (CanShowCRLF)
                        {
                            list.Add(GetCommand(txt?.Trim() + ReturnExplicitChar(txt)));
                        }
                        else
                        {
                            list.Add(GetCommand(txt?.Trim()));
                        }

                        return list;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Every displayed answer in this handler, and sent query content in responses-only mode,
        /// goes through this single call to TerminalHelper.
        /// </summary>
        private string DisplayAnswerAccordingDateType(string Answer)
        {
            return TerminalHelper.StripInternalRegisterSyntax(Answer);
        }
    }
}
