/*
 * Event data holding a sender's Guid key, which only this class can set.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
	public class MessageHandlingErrorEventArgs: EventArgs
	{
	    public MessageHandlingErrorEventArgs(Guid key)
	    {
	        this.SenderKey = key;
	    }


	    public Guid SenderKey { get; private set; }
    }
}
