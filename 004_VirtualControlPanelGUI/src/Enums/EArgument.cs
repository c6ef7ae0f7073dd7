/*
 * Enumerates three argument names: SASOff, ActivityLog and ARP.
 */
using FenleVik.CoreHelpers.BindingSupport;

namespace VirtualControlPanel.GUI.Enums;

internal enum EArgument
{
    SASOff,
    ActivityLog,
    ARP
}
