/*
 * Event data with a sender Guid key, readable outside but settable only within the class.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
	public class MessageProcessErrorEventArgs: EventArgs
	{
		public MessageProcessErrorEventArgs(Guid key)
		{
			SenderKey = key;
		}


		public Guid SenderKey { get; private set; }
	}
}
