/*
 * Converts messages exchanged with a device into terminal history lines and treats two user
 * instructions as special. Which messages produce a line depends on the two display flags from the
 * base class. With both flags set, sent queries, sent sets, query answers and non-empty set
 * validations are shown. Responses-only mode shows query answers and sent queries, and
 * commands-only mode shows sent sets and non-empty set validations. With CanShowCRLF set, each
 * line is followed by visible markers for the line endings its raw text held.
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
    internal class GENTerminaHandler : BaseHandler, ITerminalHandler
    {
        public GENTerminaHandler( EInterface eInterface):base(eInterface)
        {
        }

        public char[] SeparatorUserToChar => InstructionSeparator;

        /// <summary>
        /// Returns a list with at most one entry. Null input, an unhandled message type or both
        /// flags cleared give an empty list.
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
                            // The markers come from the untrimmed text because Trim removes the \r
                            // and \n they describe. For example, content "*IDN?\n" becomes "*IDN?"
                            // followed by the two visible characters \n.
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
                            // With markers on, the original answer is used so its line endings can
                            // be shown; otherwise GetAnswer supplies the text.
                            var txt = resp.GetOriginalAnswer();
                            list.Add(GetResponse(txt?.Trim() + ReturnExplicitChar(txt)));
                        }
                        else
                        {
                            list.Add(GetResponse(resp.GetAnswer()?.Trim()));
                        }

                        return list;
                    }
                    else if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        var v = ((ReceivedSetMessage)message).GetReceivedValidationOriginalMessage();
                        // A set validation with no text adds nothing and falls through to the
                        // empty list at the end.
                        if (!string.IsNullOrEmpty(v))
                        {
                            if (CanShowCRLF)
                            {
                                list.Add(GetResponse(v?.Trim() + ReturnExplicitChar(v)));
                            }
                            else
                            {
                                list.Add(GetResponse(v?.Trim()));
                            }

                            return list;
                        }
                    }
                }
                else if (ShowResponsesCheked)
                {
                    {
                        // In responses-only mode, sent queries are listed next to the answers.
                        // Sent sets and set validations give no line.
                        if (message.MessageType == EMessageType.ReceivedQueryMessage)
                        {
                            var resp = (ReceivedQueryMessage)message;
                            if (CanShowCRLF)
                            {
                                var txt = resp.GetOriginalAnswer();
                                list.Add(GetResponse(txt?.Trim() + ReturnExplicitChar(txt)));
                            }
                            else
                            {
                                list.Add(GetResponse(resp.GetAnswer()?.Trim()));
                            }

                            return list;
                        }
                        else if (message.MessageType == EMessageType.SendQueryMessage)
                        {
                            var v = ((SendQueryMessage)message).GetContent();
                            if (CanShowCRLF)
                            {
                                list.Add(GetCommand(v?.Trim() + ReturnExplicitChar(v)));
                            }
                            else
                            {
                                list.Add(GetCommand(v?.Trim()));
                            }

                            return list;
                        }
                    }
                }
                else if (ShowCommandsCheked)
                {
                    // In commands-only mode, a set validation is still added as a response entry
                    // beside sent set commands. Queries and their answers give no line.
                    if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        var v = ((ReceivedSetMessage)message).GetReceivedValidationOriginalMessage();
                        if (!string.IsNullOrEmpty(v))
                        {
                            if (CanShowCRLF)
                            {
                                list.Add(GetResponse(v?.Trim() + ReturnExplicitChar(v)));
                            }
                            else
                            {
                                list.Add(GetResponse(v?.Trim()));
                            }

                            return list;
                        }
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

        public override bool IsSpecialCommand(string command)
        {
            // Only commands containing at least one space qualify. For example, "adr 5" and "lang
            // 2" are special, while "adr" alone is not, and neither is "ADR 5" because the
            // comparison is case-sensitive.
            if(!string.IsNullOrEmpty(command) && !BaseHandler.IsInstructionOnly(command))
            {
                var instruction = command.Split(BaseHandler.InstructionSeparator)[0];
                return (instruction == "adr" || instruction == "lang");
            }

            return false;
        }
    }
}
