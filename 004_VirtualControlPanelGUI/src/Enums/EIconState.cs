namespace VirtualControlPanel.GUI.Enums;

/// <summary>
/// Describes the state of the user interface for Windows 7 taskbar items.
/// </summary>
public enum EIconState
{
    /// <summary>
    /// No progress is displayed.
    /// </summary>
    None,
    /// <summary>
    /// The progress is indeterminate (marquee).
    /// </summary>
    Indeterminate,
    /// <summary>
    /// Normal progress is displayed.
    /// </summary>
    Normal,
    /// <summary>
    /// An error occurred (red).
    /// </summary>
    Error,
    /// <summary>
    /// The operation is paused (yellow).
    /// </summary>
    Paused
}
