/*
 * Contract for a script runner. Start begins a run, optionally in debug mode, and the pause, stop,
 * step-over and continue methods steer it. Sixteen events report its progress to listeners.
 */
using VirtualControlPanel.CrossPlatform.Events.Scripting;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting;

public interface IRunner
{
    void RequestPause();
    void RequestStop();
    void StepOver();
    void Continue();

    void Start(bool debugMode);

    /// <summary>
    /// The events cover the script lifecycle (begin, pause, continue, cancel, auto-repeat,
    /// complete, terminate) and each step kind: command, query, delay and repeat.
    /// </summary>
    event ScriptBeginEventHandler ScriptBeginEvent;
    event BeginNewStepEventHandler BeginNewStepEvent;
    event ExecutingStepEventHandler ExecutingStepEvent;
    event CommandStepDoneEventHandler CommandStepDoneEvent;
    event PreWriteReadOperationEventHandler PreWriteReadOperationEvent;
    event QueryStepDoneEventHandler QueryStepDoneEvent;
    event DelayStepDoneEventHandler DelayStepDoneEvent;
    event RepeatStepDoneEventHandler RepeatStepDoneEvent;
    event CompleteStepEventHandler CompleteStepEvent;
    event ScriptCompleteEventHandler ScriptCompleteEvent;
    event PausedScriptEventHandler PausedScriptEvent;
    event ScriptContinueEventHandler ScriptContinueEvent;
    event ScriptCanceledEventHandler ScriptCanceledEvent;
    event WaitStepOverEventHandler WaitStepOverEvent;
    event ScriptAutoRepeatEventHandler ScriptAutoRepeatEvent;
    event ScriptTerminatedEventHandler ScriptTerminatedEvent;
}
