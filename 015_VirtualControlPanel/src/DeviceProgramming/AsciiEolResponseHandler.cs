/*
 * Routes set, query and retest messages over an I/O access as newline-terminated ASCII exchanges.
 * Each route sends the message content through the base SendData, then reads a reply with
 * ReadResponse and returns a timestamped result from CreateResult. When a step fails, the route
 * calls FailAndNotify with the message route and task id and writes a log line. Set messages may
 * send a status readback before the read. RouteRoutable wraps any other message with
 * ProcessResponse as its byte handler.
 */
namespace DeviceProgramming;

using System;
using Strings;
using VirtualControlPanel.DeviceAccess.PublicMessages;

internal sealed class AsciiEolResponseHandler : MessageProcessorBase
{
    private const char NewLine = '\n';

    public AsciiEolResponseHandler(VirtualControlPanel.DeviceAccess.IIOAccess ioAccess) : base(ioAccess)
    {
        // Each instance uses the newline character as its Terminator from construction onward.
        this.Terminator = NewLine;
    }

    public override ITimestampedMessage RouteSetMessage(SetMessage message, Guid taskId)
    {
        var sent = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());
        // start is read only after SendData has returned, so the recorded interval begins after
        // the command send, not before it.
        var start = DateTime.Now;

        if (sent)
        {
            // IsReady decides whether a status readback follows; when it is false the set counts
            // as done and a result with no response bytes is returned.
            if (message.GetStatusReader().IsReady())
            {
                // The readback is sent with the readback content's own post delay but with the set
                // message's pre delay; LoadDefaultContent is called once for each of the two
                // values.
                if (this.SendData(message.GetStatusReader().LoadDefaultContent().GetContent(), message.GetStatusReader().LoadDefaultContent().GetPostDelay(), message.GetPreDelay()))
                {
                    byte[] response = null;
                    // ReadResponse fills response through the ref parameter, so a true return with
                    // a null buffer means the read worked but produced no data.
                    var received = this.ReadResponse(ref response, message.AddEOL);
                    var end = DateTime.Now;
                    if (received)
                    {
                        if (response != null)
                        {
                            return this.CreateResult(response, null, message, start, end);
                        }
                        else
                        {
                            // An empty reply neither fails the task nor builds a result: after
                            // FlushAndLog, control falls to the final return null, so callers of
                            // this route must accept null.
                            this.FlushAndLog(message);
                        }
                    }
                    else
                    {
                        // A failed read fails the task but still returns a result that carries
                        // both timestamps and no data.
                        this.FailAndNotify(message.Route(), taskId);
                        DiagnosticLog.LogInfo(StringTable.GetCachedString20());
                        return this.CreateResult(null, null, message, start, end);
                    }
                }
                else
                {
                    // A failed readback send always fails the task. IsEnabled only relaxes a
                    // failure of the first send.
                    this.FailAndNotify(message.Route(), taskId);
                    DiagnosticLog.LogInfo(StringTable.GetCachedString28());
                    return this.CreateResult(null, null, message, start, DateTime.Now);
                }
            }
            else
            {
                return this.CreateResult(null, null, message, start, DateTime.Now);
            }
        }
        else
        {
            // When the first send fails, IsEnabled sets how severe that is: if enabled, the
            // trimmed content is only logged; otherwise the task is failed as well. Both paths
            // return an empty result.
            if (message.GetStatusReader().IsEnabled())
            {
                DiagnosticLog.LogInfo(StringTable.GetCachedString21() + message.GetContent().Trim());
            }
            else
            {
                this.FailAndNotify(message.Route(), taskId);
                DiagnosticLog.LogInfo(StringTable.GetCachedString22() + message.GetContent().Trim() + StringTable.GetCachedString23());
            }

            return this.CreateResult(null, null, message, start, DateTime.Now);
        }

        // Reached only from the empty-reply branch above.
        return null;
    }

    public override ITimestampedMessage RouteQueryMessage(QueryMessage message, Guid taskId)
    {
        // Same send-then-read flow as the set route, but with no readback step; unlike a set, a
        // failed send here always fails the task.
        var sent = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());
        var start = DateTime.Now;

        if (sent)
        {
            byte[] response = null;
            var received = this.ReadResponse(ref response, message.AddEOL);
            var end = DateTime.Now;
            if (received)
            {
                if (response != null)
                {
                    return this.CreateResult(response, null, message, start, end);
                }
                else
                {
                    this.FlushAndLog(message);
                }
            }
            else
            {
                this.FailAndNotify(message.Route(), taskId);
                DiagnosticLog.LogInfo(StringTable.GetCachedString29());
                return this.CreateResult(null, null, message, start, end);
            }
        }
        else
        {
            this.FailAndNotify(message.Route(), taskId);
            DiagnosticLog.LogInfo(StringTable.GetCachedString30());
            return this.CreateResult(null, null, message, start, DateTime.Now);
        }

        return null;
    }

    /// <summary>
    /// Unlike the set and query routes, a read that returns no data fails the task instead of
    /// flushing, so this route never returns null.
    /// </summary>
    public override ITimestampedMessage RouteResponse(RetestMessage message, Guid taskId)
    {
        var sent = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());
        var start = DateTime.Now;

        if (sent)
        {
            byte[] response = null;
            var received = this.ReadResponse(ref response, message.AddEOL);
            var end = DateTime.Now;
            if (received)
            {
                if (response != null)
                {
                    return this.CreateResult(response, null, message, start, end);
                }
                else
                {
                    this.FailAndNotify(message.Route(), taskId);
                    DiagnosticLog.LogInfo(StringTable.GetCachedString25());
                    return this.CreateResult(null, null, message, start, end);
                }
            }

            // Reached when the read itself returned false.
            this.FailAndNotify(message.Route(), taskId);
            DiagnosticLog.LogInfo(StringTable.GetCachedString26());
            return this.CreateResult(null, null, message, start, end);
        }

        // Reached when the send failed; no read took place, so the end time is taken at the
        // return.
        this.FailAndNotify(message.Route(), taskId);
        DiagnosticLog.LogInfo(StringTable.GetCachedString31());

        return this.CreateResult(null, null, message, start, DateTime.Now);
    }

    public override ISendMessage RouteRoutable(IRoutableMessage message)
    {
        // The message is not sent here; it is wrapped in a TestMessage whose byte handler is this
        // instance's ProcessResponse.
        return new TestMessage(message, new ByteMessageHandler(this.ProcessResponse));
    }
}
