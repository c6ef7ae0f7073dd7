namespace VirtualControlPanel.GUI.ViewModels.InitialSettings;

/// <summary>
/// The auto-detect advanced settings tabs, in tab order: AutoDetectViewModel.ExpandedExecute
/// selects the LAN or the RS tab by this value.
/// </summary>
internal enum ESpecificProp
{
    LAN,
    RS
}
