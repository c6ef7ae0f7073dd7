// Stand-in for Ivi.Visa (part of the NI-VISA .NET driver): the IEEE 488.2 status byte bit the caller names.
using System;

namespace Ivi.Visa
{
    [Flags]
    public enum StatusByteFlags : short
    {
        MessageAvailable = 0x10
    }
}
