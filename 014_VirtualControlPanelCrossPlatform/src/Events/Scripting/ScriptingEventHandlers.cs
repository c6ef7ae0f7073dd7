/*
 * Declares the delegate types for script-run notifications; each takes the sender and one
 * scripting EventArgs class and returns void. They are ordinary multicast delegates, so when an
 * event is invoked directly its handlers run in the order they were added, and an exception in one
 * handler stops the handlers after it.
 */
namespace VirtualControlPanel.CrossPlatform.Events.Scripting {
    public delegate void BeginNewStepEventHandler ( object sender, BeginNewStepEvent e );
    public delegate void CommandStepDoneEventHandler ( object sender, CommandStepDoneEvent e );
    public delegate void CompleteStepEventHandler ( object sender, CompleteStepEvent e );
    public delegate void DelayStepDoneEventHandler ( object sender, DelayStepDoneEvent e );
    public delegate void ExecutingStepEventHandler ( object sender, ExecutingStepEvent e );
    public delegate void PausedScriptEventHandler ( object sender, PausedScriptEvent e );
    public delegate void PreWriteReadOperationEventHandler ( object sender, PreWriteReadOperationEvent e );
    public delegate void QueryStepDoneEventHandler ( object sender, QueryStepDoneEvent e );
    public delegate void RepeatStepDoneEventHandler ( object sender, RepeatStepDoneEvent e );
    public delegate void ScriptAutoRepeatEventHandler ( object sender, ScriptAutoRepeatEvent e );
    public delegate void ScriptBeginEventHandler ( object sender, ScriptBeginEvent e );
    public delegate void ScriptCanceledEventHandler ( object sender, ScriptCanceledEvent e );
    public delegate void ScriptCompleteEventHandler ( object sender, ScriptCompleteEvent e );
    public delegate void ScriptContinueEventHandler ( object sender, ScriptContinueEvent e );
}
