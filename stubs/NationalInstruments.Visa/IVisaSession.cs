// Stand-in for Ivi.Visa (part of the NI-VISA .NET driver): a session to one instrument.
using System;

namespace Ivi.Visa
{
    public interface IVisaSession : IDisposable
    {
    }
}
