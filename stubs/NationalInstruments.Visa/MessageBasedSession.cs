// Stand-in for NationalInstruments.Visa (the NI-VISA .NET driver): a message-based instrument
// session. Only the driver builds sessions; with no instrument attached here, none is built.
using Ivi.Visa;

namespace NationalInstruments.Visa
{
    public abstract class MessageBasedSession : IVisaSession
    {
        public abstract IMessageBasedRawIO RawIO { get; }

        public abstract int TimeoutMilliseconds { get; set; }

        public bool IsDisposed { get; private set; }

        public abstract StatusByteFlags ReadStatusByte();

        public virtual void Dispose()
        {
            IsDisposed = true;
        }
    }
}
