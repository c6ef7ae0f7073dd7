/*
 * Event data carrying only the Guid key of the sender whose message processing failed.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class FailedProcessMessageEventArgs:EventArgs
	{
	    public FailedProcessMessageEventArgs(Guid guid)
	    {
	        this.SenderKey = guid;
	    }

	    public Guid SenderKey { get; private set; }
	}
}
