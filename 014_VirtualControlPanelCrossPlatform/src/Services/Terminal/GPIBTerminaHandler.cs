/*
 * Converts device messages into terminal history lines using the same two display flags as the
 * other handlers, but without line-ending markers. CanShowCRLF is never read here, and text is
 * always trimmed. Set validations never produce a line. With both flags set, sent queries, sent
 * sets and query answers are shown. Responses-only mode shows query answers and sent queries, and
 * commands-only mode shows sent sets.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.DeviceAccess.Enums;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal
{
    internal class GPIBTerminaHandler : BaseHandler,ITerminalHandler
    {
      
        public GPIBTerminaHandler(EInterface eInterface):base(eInterface)
        {    
        }

        /// <summary>
        /// Returns the base class's shared separator array itself, not a copy.
        /// </summary>
        public char[] SeparatorUserToChar => InstructionSeparator;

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

                        list.Add(GetCommand(txt?.Trim()));

                        return list;
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        var txt = ((SendSetMessage)message).GetContent();

                        list.Add(GetCommand(txt?.Trim()));

                        return list;
                    }
                    else if (message.MessageType == EMessageType.ReceivedQueryMessage)
                    {
                        var resp =(ReceivedQueryMessage)message;
                    
                        // The text always comes from GetAnswer and never from GetOriginalAnswer,
                        // since no markers are shown here.
                        list.Add(GetResponse(resp.GetAnswer()?.Trim()));

                        return list;
                    }
                    else if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                        //Not printed
                    }
                }
                else if (ShowResponsesCheked)
                {
                    {
                        // In this mode, sent sets and set validations give no line.
                        if (message.MessageType == EMessageType.ReceivedQueryMessage)
                        {
                            var resp = (ReceivedQueryMessage)message;
                           
                            list.Add(GetResponse(resp.GetAnswer()?.Trim()));

                            return list;
                        }
                        else if (message.MessageType == EMessageType.SendQueryMessage)
                        {
                            var txt = ((SendQueryMessage)message).GetContent();

                            list.Add(GetCommand(txt?.Trim()));

                            return list;
                        }
                    }
                }
                else if (ShowCommandsCheked)
                {
                    // This branch adds nothing, so execution reaches the empty list returned at
                    // the end.
                    if (message.MessageType == EMessageType.ReceivedSetMessage)
                    {
                       //Not printed
                    }
                    else if (message.MessageType == EMessageType.SendSetMessage)
                    {
                        var txt = ((SendSetMessage)message).GetContent();

                        list.Add(GetCommand(txt?.Trim()));

                        return list;
                    }
                }
            }

            return list;
        }        
    }
}
