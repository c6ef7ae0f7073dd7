// Stand-in for NationalInstruments.Visa (the NI-VISA .NET driver). No GPIB hardware or driver is
// attached here: Find lists no instrument and Open fails as the driver does for a resource it
// cannot find.
using System;
using System.Collections.Generic;
using Ivi.Visa;

namespace NationalInstruments.Visa
{
    public class ResourceManager : IDisposable
    {
        public IEnumerable<string> Find(string pattern)
        {
            return new List<string>();
        }

        public IVisaSession Open(string resourceName)
        {
            throw new InvalidOperationException("VISA resource not found (no instrument attached): " + resourceName);
        }

        public void Dispose()
        {
        }
    }
}
