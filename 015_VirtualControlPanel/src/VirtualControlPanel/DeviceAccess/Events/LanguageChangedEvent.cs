/*
 * An empty EventArgs subclass, so handlers learn only that the event was raised.
 */
using System;

namespace VirtualControlPanel.DeviceAccess.Events
{
    public class LanguageChangedEvent: EventArgs
    {
    }
}
