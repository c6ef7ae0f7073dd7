/*
 * Event data pairing a sender's Guid key with a sequence of ISendMessage items; both properties
 * are publicly settable, so any handler may replace either one after construction.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess.Events
{
	public class ProcessMessagesEventArgs:EventArgs
	{
		public ProcessMessagesEventArgs(Guid key, IEnumerable<ISendMessage> messages)
		{
			Messages = messages;
			SenderKey = key;
		}


		IEnumerable<ISendMessage> sendMessages;
		public IEnumerable<ISendMessage> Messages
		{
			get { return sendMessages; }
			set { sendMessages = value; }
		}

		Guid sender;
		public Guid SenderKey
		{
			get { return sender; }
			set { sender = value; }
		}
	}
}
