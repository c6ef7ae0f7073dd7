/*
 * Sends an output-state query on each BaseSampler tick, one at a time: the tick clears
 * HasAllQueriesReceived before sending and the reply callback sets it again. The reply's content
 * is never examined.
 */
using System.Threading;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;

using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.AbstractInterfaces;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Services.Samplers
{
    public class IsAliveDCSampler : BaseSampler
    {
        private IDCProgramming Programming;

        public IsAliveDCSampler(IDCProgramming programming)
        {
            this.Programming = programming;
            this.Callback = new TimerCallback(this.TimerFunction);
        }

        protected override TimerCallback Callback { get; set; }

        private void TimerFunction(object e)
        {
            if(this.HasAllQueriesReceived)
            {
                this.HasAllQueriesReceived = false;
                this.Programming.QueryOUTPut(new MessageOptions(this.OutputCallback));
            }
        }

        /// <summary>
        /// Any reply reopens the gate; if a reply never arrives, no further queries are sent.
        /// </summary>
        private void OutputCallback(IReceivedMessage receivedMessage)
        {
            this.HasAllQueriesReceived = true;
        }
    }
}
