/*
 * Delegate signature for handlers of IRunner's ScriptTerminatedEvent.
 */
namespace VirtualControlPanel.CrossPlatform.Events.Scripting;

public delegate void ScriptTerminatedEventHandler(object sender, ScriptTerminatedEvent e);
