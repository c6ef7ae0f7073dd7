namespace VirtualControlPanel.CrossPlatform.Events.Scripting;

public delegate void WaitStepOverEventHandler(object sender, WaitStepOverEvent e);
/// <summary>
/// TimeLeft reports the remaining wait of a delay step, so a view can count down during a pause.
/// </summary>
public record WaitStepOverEvent(int TimeLeft);
