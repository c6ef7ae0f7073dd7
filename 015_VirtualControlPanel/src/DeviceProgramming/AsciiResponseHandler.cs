/*
 * Routes set, query and retest messages as ASCII exchanges in which only set messages go through
 * SendData. Queries and retests instead put their own content into the response buffer as ASCII
 * bytes and pass that buffer to ReadResponse. The overridden ReadResponse asks the I/O access to
 * read into the buffer, decodes it as ASCII, removes every occurrence of one cached string and
 * encodes it again. Results, task failure and logging follow the same CreateResult and
 * FailAndNotify pattern as AsciiEolResponseHandler.
 */
namespace DeviceProgramming;

using System;
using System.Text;
using Strings;
using VirtualControlPanel.DeviceAccess.PublicMessages;

internal sealed class AsciiResponseHandler : MessageProcessorBase
{
    private const char NewLine = '\n';

    public AsciiResponseHandler(VirtualControlPanel.DeviceAccess.IIOAccess ioAccess) : base(ioAccess)
    {
        this.Terminator = NewLine;
    }

    public override ITimestampedMessage RouteSetMessage(SetMessage message, Guid taskId)
    {
        var sent = this.SendData(message.GetContent(), message.GetPostDelay(), message.GetPreDelay());
        var start = DateTime.Now;

        if (sent)
        {
            if (message.GetStatusReader().IsReady())
            {
                // No readback is sent: the readback's default content only fills the buffer as
                // ASCII bytes, and the false passed for addEol is ignored by the override below.
                var response = Encoding.ASCII.GetBytes(message.GetStatusReader().LoadDefaultContent().GetContent());
                var received = this.ReadResponse(ref response, false);
                var end = DateTime.Now;

                if (received)
                {
                    if (response != null)
                    {
                        return this.CreateResult(response, null, message, start, end);
                    }
                    else
                    {
                        // A read that yields no data leads to FlushAndLog and then to the final
                        // return null.
                        this.FlushAndLog(message);
                    }
                }
                else
                {
                    this.FailAndNotify(message.Route(), taskId);
                    DiagnosticLog.LogInfo(StringTable.GetCachedString20());
                    return this.CreateResult(null, null, message, start, end);
                }
            }
            else
            {
                return this.CreateResult(null, null, message, start, DateTime.Now);
            }
        }
        else
        {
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

        return null;
    }

    public override ITimestampedMessage RouteQueryMessage(QueryMessage message, Guid taskId)
    {
        // The query never goes through SendData; its text only fills the buffer handed to
        // ReadData, and start is taken after encoding, so the interval covers just the read.
        var response = Encoding.ASCII.GetBytes(message.GetContent());
        var start = DateTime.Now;
        var received = this.ReadResponse(ref response, false);
        var end = DateTime.Now;

        if (received)
        {
            if (response != null)
            {
                return this.CreateResult(response, null, message, start, end);
            }
            else { this.FlushAndLog(message); }
        }
        else
        {
            // If the read fails while IsReadyNow is true, an empty result is returned and the task
            // is not failed.
            if (message.IsReadyNow())
            {
                return this.CreateResult(null, null, message, start, end);
            }

            this.FailAndNotify(message.Route(), taskId);
            DiagnosticLog.LogInfo(StringTable.GetCachedString24());
            return this.CreateResult(null, null, message, start, end);
        }

        return null;
    }

    public override ITimestampedMessage RouteResponse(RetestMessage message, Guid taskId)
    {
        // As with queries, nothing is sent first; unlike queries, a read with no data fails the
        // task, so this route always returns a result.
        var response = Encoding.ASCII.GetBytes(message.GetContent());
        var start = DateTime.Now;

        var received = this.ReadResponse(ref response, false);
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

        this.FailAndNotify(message.Route(), taskId);
        DiagnosticLog.LogInfo(StringTable.GetCachedString26());
        return this.CreateResult(null, null, message, start, end);
    }

    public override ISendMessage RouteRoutable(IRoutableMessage message)
    {
        return new TestMessage(message, new ByteMessageHandler(this.ProcessResponse));
    }

    /// <summary>
    /// addEol has no effect in this override.
    /// </summary>
    protected override bool ReadResponse(ref byte[] response, bool addEol)
    {
        var text = string.Empty;

        // ReadData receives the filled buffer by ref and may replace it; a false return ends the
        // read, leaving the buffer as ReadData left it.
        if (!this.IoAccess.ReadData(ref response))
        {
            return false;
        }

        if (response != null)
        {
            // text starts empty, so it ends up equal to the decoded reply; Encoding.ASCII turns
            // any byte above 127 into '?' before the removal step.
            text += Encoding.ASCII.GetString(response);

            // Every occurrence of the cached string is removed, so a reply made only of that
            // string comes back as an empty, non-null array and still counts as received data.
            response = Encoding.ASCII.GetBytes(text.Replace(StringTable.GetCachedString27(), string.Empty));
        }

        // A null buffer after a successful read still returns true, and the routes above treat
        // that as an empty reply.
        return true;
    }
}
