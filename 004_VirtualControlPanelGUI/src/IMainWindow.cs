/*
 * Main window contract: show, hide, set taskbar icon progress and state, and a cancellable Closing
 * event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.GUI.Enums;

namespace VirtualControlPanel.GUI;

internal interface IMainWindow : IConstant
{
    void SetIconProgressValue(double value);

    void SetIconState(EIconState state);

    void Show();

    void Hide();

    event CancelEventHandler? Closing;
}
