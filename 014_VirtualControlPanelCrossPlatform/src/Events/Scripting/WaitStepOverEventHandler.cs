/*
 * Delegate signature for handlers of IRunner's WaitStepOverEvent.
 */
namespace VirtualControlPanel.CrossPlatform.Events.Scripting;

public delegate void WaitStepOverEventHandler(object sender, WaitStepOverEvent e);
