namespace VirtualControlPanel.CrossPlatform.Events.Scripting;

public delegate void ScriptTerminatedEventHandler(object sender, ScriptTerminatedEvent e);
/// <summary>
/// Carries no data; subscribers learn only that the script run has terminated, not why.
/// </summary>
public record ScriptTerminatedEvent();
