/*
 * Runs a script's instruction list on a BackgroundWorker. Command and query steps are sent to the
 * device, delay steps are awaited, and repeat steps jump back through a label-to-index map and
 * per-step counters. Callers steer the run through two ManualResetEvent gates and a cancellation
 * token: RequestPause closes the pause gate and cancels the token, StepOver and Continue open the
 * gates, and RequestStop sets a flag and opens both so the blocked worker wakes and exits. Every
 * stage is reported through events, which are raised on background threads rather than on the
 * caller's thread. With autoRepeat, the list and counters are rebuilt and the script runs again
 * after each pass that is not stopped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.CrossPlatform.Events.Scripting;
using VirtualControlPanel.CrossPlatform.Services.Scripting.Instructions;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Services.Scripting
{
    public class ScriptRunner : IRunner
    {
        private const string LabelNotFound = "Target position could not be resolved";
        private const string SucceededTitle = "Succeeded";
        private const string FailedTitle = "Failed";
        private const string CanceledTitle = "Canceled";
        private const string RepeatPattern = "{0} left";
        /// <summary>
        /// True until the first step of the first pass has run; Initialize does not reset it, so
        /// debug mode closes the step gate only once.
        /// </summary>
        private bool IsFirstTime;
        /// <summary>
        /// Each event gets its own lock object, which guards only its add and remove accessors, so
        /// concurrent subscriptions don't lose handlers; raising an event takes no lock.
        /// </summary>
        private object QueryStepDoneEventLock = new object();
        private object CommandStepDoneEventLock = new object();
        private object PreWriteReadOperationLock = new object();
        private object RepeatStepDoneEventLock = new object();
        private object ScriptCanceledEventLock = new object();
        private object DelayStepDoneEventLock = new object();
        private object ScriptCompleteEventLock = new object();
        private object ScriptBeginEventLock = new object();
        private object BeginNewStepEventLock = new object();
        private object ExecutingStepEventLock = new object();
        private object CompleteStepEventLock = new object();
        private object PausedScriptEventLock = new object();
        private object WaitStepOverEventLock = new object();
        private object ScriptAutoRepeatEventLock = new object();
        private object ScriptContinueEventLock = new object();
        private object ScriptTerminatedLock = new object();
        private bool AutoRepeat;
        /// <summary>
        /// Count of instructions; IsDone compares ExecutingPosition against it.
        /// </summary>
        private int ScriptLength;
        private BackgroundWorker worker;
        private Script Script;
        /// <summary>
        /// New list copied from the script's instructions, rebuilt by Initialize on each
        /// auto-repeat pass.
        /// </summary>
        private IList<IInstruction> InstructionSequence;
        private readonly IDeviceAccess Device;
        /// <summary>
        /// Index of the next instruction to fetch; ProcessNext advances it, and repeat steps reset
        /// it to a label's index or to 0.
        /// </summary>
        private int ExecutingPosition;
        /// <summary>
        /// Token from CancellationToken; in the shown code only Task.Delay in delay steps observes
        /// it.
        /// </summary>
        private CancellationToken Token;
        /// <summary>
        /// Pause gate: set means run. RequestPause resets it, and the worker then blocks on it
        /// before the next step or inside a running delay.
        /// </summary>
        private ManualResetEvent PausedMre;
        /// <summary>
        /// Step gate: while it is reset, the worker blocks before each step until StepOver pulses
        /// it or Continue leaves it set.
        /// </summary>
        private ManualResetEvent DebugMre;
        /// <summary>
        /// Remaining jump count for each repeat instruction, keyed by the instruction object; it
        /// starts at that instruction's Repeat and drops by one on each successful jump.
        /// </summary>
        private IDictionary<IInstruction, int> RepeatBinding;
        /// <summary>
        /// Maps label text to the index of the label step in InstructionSequence.
        /// </summary>
        private IDictionary<string, int> LabelIndexBinding;
        /// <summary>
        /// Source behind Token; InitializeToken replaces it after a paused delay resumes.
        /// </summary>
        private CancellationTokenSource CancellationToken;
        private bool StartWithDebug;
        /// <summary>
        /// Set by RequestPause and cleared only in a delay step's cancellation handler, where it
        /// marks the cancellation as a pause rather than a stop.
        /// </summary>
        private bool UserAskPause;
        /// <summary>
        /// Set by RequestStop and never cleared; IsDone and IsCanceled both read it, so it ends the
        /// current pass and also stops auto-repeat.
        /// </summary>
        private bool UserAskStop;

        /// <summary>
        /// Builds the instruction list and maps, wires the worker and opens both gates; nothing
        /// runs until Start is called.
        /// </summary>
        public ScriptRunner(Script script,
            IDeviceAccess deviceAccess,
            bool autoRepeat = false)
        {
            Device = deviceAccess;
            AutoRepeat = autoRepeat;
            Script = script;

            Initialize();
            worker = new BackgroundWorker();
            worker.DoWork += DoWork;
            // Both gates start open, so the first step never waits, even in debug mode.
            PausedMre = new ManualResetEvent(true);
            DebugMre = new ManualResetEvent(true);
            InitializeToken();
            IsFirstTime = true;
        }

        /// <summary>
        /// Copies the script's instructions into a new list and rebuilds both maps. This restarts
        /// each repeat counter from the instruction's Repeat and returns the position to 0.
        /// </summary>
        private void Initialize()
        {
            InstructionSequence = Script.GetInstructions().ToList();
            ScriptLength = InstructionSequence.Count();
            LabelIndexBinding = CreateIndexLabelBinding(InstructionSequence);
            RepeatBinding = CreateRepeatBinding(InstructionSequence);
            ExecutingPosition = 0;
        }

        /// <summary>
        /// For example, two repeat steps with Repeat 3 and 1 give counters 3 and 1, each keyed by
        /// its own instruction object.
        /// </summary>
        private IDictionary<IInstruction, int> CreateRepeatBinding(IEnumerable<IInstruction> instructions)
        {
            IDictionary<IInstruction, int> mapper = new Dictionary<IInstruction, int>();

            foreach (var instruction in instructions)
            {
                if (instruction is RepeatInstruction repeatInstruction)
                {
                    mapper[instruction] = repeatInstruction.Repeat;
                }
            }

            return mapper;
        }

        /// <summary>
        /// Steps with null or empty label text are skipped. For example, [command, label A, query]
        /// maps A to 1, so a jump lands on the label step itself and runs on from there.
        /// </summary>
        private IDictionary<string, int> CreateIndexLabelBinding(IEnumerable<IInstruction> instructions)
        {
            IDictionary<string, int> mapper = new Dictionary<string, int>();

            for (int i = 0; i < instructions.Count(); i++)
            {
                var currentInstruction = instructions.ElementAt(i);
                if (currentInstruction is LabelInstruction)
                {
                    var label = currentInstruction.Value;
                    if (!string.IsNullOrEmpty(label))
                    {
                        // Indexer assignment means a duplicate label keeps its last index instead
                        // of throwing as Add would.
                        mapper[label] = i;
                    }
                }
            }

            return mapper;
        }

        private bool IsCanceled()
        {
            return UserAskStop;
        }
        /// <summary>
        /// A pass ends when the position reaches the end or a stop is requested; a pause alone does
        /// not end it.
        /// </summary>
        private bool IsDone()
        {
            return ExecutingPosition == ScriptLength || UserAskStop;
        }

        /// <summary>
        /// Post-increment: returns the instruction at the current position and then advances, so
        /// fetching index 2 leaves the position at 3.
        /// </summary>
        private IInstruction ProcessNext()
        {
            return InstructionSequence.ElementAt(ExecutingPosition++);
        }

        private void SetIndex(int index)
        {
            ExecutingPosition = index;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown label; ReconfigureExecutingPosition turns
        /// that into -1.
        /// </summary>
        private int GetLabelIndex(string label)
        {
            return LabelIndexBinding[label];
        }

        /// <summary>
        /// Returns 0 so it fits the same new-index contract as the label version.
        /// </summary>
        private int ReconfigureExecutingPosition2Start()
        {
            SetIndex(0);
            return 0;
        }

        /// <summary>
        /// Moves the position to the label's index and returns that index; if the lookup throws, it
        /// returns -1 and leaves the position unchanged.
        /// </summary>
        private int ReconfigureExecutingPosition(string label) 
        {
            try
            {
                int labelIndex = GetLabelIndex(label);
                SetIndex(labelIndex);
                return labelIndex;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Guid of the instruction at index, reported as the jump target by the repeat event;
        /// Guid.Empty if that slot holds null.
        /// </summary>
        private Guid GetInstructionId(int index)
        {
            var instruction = InstructionSequence.ElementAt(index);
            return instruction != null ? instruction.Id : Guid.Empty;
        }

        /// <summary>
        /// Starts DoWork on the worker thread; debugMode takes effect only after the first step,
        /// through IsFirstTime.
        /// </summary>
        public void Start(bool debugMode = false)
        {
            StartWithDebug = debugMode;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Opens the pause gate and pulses the step gate: Set releases a worker blocked in
        /// DebugMode, and the immediate Reset makes the following step wait again.
        /// </summary>
        public void StepOver() 
        {
            PausedMre.Set();
            DebugMre.Set();
            DebugMre.Reset();
            
        }

        /// <summary>
        /// Closes the pause gate so the worker stops before its next step. Cancelling the token
        /// also cuts short a running delay, whose handler keeps the remaining time. A device call
        /// already in progress is not interrupted.
        /// </summary>
        public void RequestPause()
        {
            UserAskPause = true;
            CancellationToken.Cancel();
            PausedMre.Reset();
            
        }

        /// <summary>
        /// Opens both gates. This also ends step-by-step mode, because DebugMre stays set until
        /// StepOver or the first-step check resets it.
        /// </summary>
        public void Continue()
        {
            PausedMre.Set();
            DebugMre.Set();
        }

        /// <summary>
        /// Sets the stop flag before opening the gates, so a worker blocked in PauseMode or
        /// DebugMode wakes up and then sees the stop. The cancel ends any running delay.
        /// </summary>
        public void RequestStop()
        {
            UserAskStop = true;
            CancellationToken.Cancel();
            PausedMre.Set();
            DebugMre.Set();
        }

        /// <summary>
        /// Custom accessors add and remove handlers under this event's own lock; every event below
        /// follows the same pattern.
        /// </summary>
        public event QueryStepDoneEventHandler QueryStepDoneEvent
        {
            add
            {
                lock (QueryStepDoneEventLock)
                {
                    queryStepDoneEvent += value;
                }
            }

            remove
            {
                lock (QueryStepDoneEventLock)
                {
                    queryStepDoneEvent -= value;
                }
            }
        }

        private event QueryStepDoneEventHandler queryStepDoneEvent;
        /// <summary>
        /// Raised after the device call returns, carrying the query step and the received message.
        /// </summary>
        private void PublishQueryStepDoneEvent(IInstruction instruction, IReceivedMessage message)
        {
            queryStepDoneEvent?.Invoke(this,
                new QueryStepDoneEvent(instruction, message));
        }

        public event CommandStepDoneEventHandler CommandStepDoneEvent
        {
            add
            {
                lock (CommandStepDoneEventLock)
                {
                    commandStepDoneEvent += value;
                }
            }

            remove
            {
                lock (CommandStepDoneEventLock)
                {
                    commandStepDoneEvent -= value;
                }
            }
        }

        private event CommandStepDoneEventHandler commandStepDoneEvent;
        /// <summary>
        /// Raised after the device call returns, carrying the command step and the received
        /// message.
        /// </summary>
        private void PublishCommandStepDoneEvent(IInstruction instruction, IReceivedMessage message)
        {
            commandStepDoneEvent?.Invoke(this,
                new CommandStepDoneEvent(instruction, message));
        }

        public event PreWriteReadOperationEventHandler PreWriteReadOperationEvent
        {
            add
            {
                lock (PreWriteReadOperationLock)
                {
                    preWriteReadOperationEvent += value;
                }
            }

            remove
            {
                lock (PreWriteReadOperationLock)
                {
                    preWriteReadOperationEvent -= value;
                }
            }
        }

        private event PreWriteReadOperationEventHandler preWriteReadOperationEvent;
        /// <summary>
        /// Raised with the outgoing message before it is handed to the device.
        /// </summary>
        private void PublishPreWriteReadOperationEvent(IInstruction instruction, IMessage message)
        {
            preWriteReadOperationEvent?.Invoke(this,
                new PreWriteReadOperationEvent(instruction, message));
        }

        public event RepeatStepDoneEventHandler RepeatStepDoneEvent
        {
            add
            {
                lock (RepeatStepDoneEventLock)
                {
                    repeatStepDoneEvent += value;
                }
            }

            remove
            {
                lock (RepeatStepDoneEventLock)
                {
                    repeatStepDoneEvent -= value;
                }
            }
        }

        private event RepeatStepDoneEventHandler repeatStepDoneEvent;
        /// <summary>
        /// currentIteration counts from 1 on each jump attempt and is 0 once the counter has run
        /// out.
        /// </summary>
        private void PublishRepeatStepDoneEvent(IInstruction instruction, Guid targetId, int currentIteration)
        {
            repeatStepDoneEvent?.Invoke(this,
                new RepeatStepDoneEvent(instruction, targetId, currentIteration));
        }

        public event ScriptCanceledEventHandler ScriptCanceledEvent
        {
            add
            {
                lock (ScriptCanceledEventLock)
                {
                    scriptCanceledEvent += value;
                }
            }

            remove
            {
                lock (ScriptCanceledEventLock)
                {
                    scriptCanceledEvent -= value;
                }
            }
        }

        private event ScriptCanceledEventHandler scriptCanceledEvent;
        /// <summary>
        /// Carries the instruction that was current when the stop was seen.
        /// </summary>
        private void PublishScriptCanceledEvent(IInstruction instruction)
        {
            scriptCanceledEvent?.Invoke(this,
               new ScriptCanceledEvent(instruction));
        }

        public event DelayStepDoneEventHandler DelayStepDoneEvent
        {
            add
            {
                lock (DelayStepDoneEventLock)
                {
                    delayStepDoneEvent += value;
                }
            }

            remove
            {
                lock (DelayStepDoneEventLock)
                {
                    delayStepDoneEvent -= value;
                }
            }
        }

        private event DelayStepDoneEventHandler delayStepDoneEvent;
        /// <summary>
        /// Raised once per delay step, whether the wait finished, was stopped, or was paused and
        /// resumed.
        /// </summary>
        private void PublishDelayStepDoneEvent(IInstruction instruction)
        {
            delayStepDoneEvent?.Invoke(this,
                new DelayStepDoneEvent(instruction));
        }

        public event ScriptCompleteEventHandler ScriptCompleteEvent
        {
            add
            {
                lock (ScriptCompleteEventLock)
                {
                    scriptCompleteEvent += value;
                }
            }

            remove
            {
                lock (ScriptCompleteEventLock)
                {
                    scriptCompleteEvent -= value;
                }
            }
        }

        private event ScriptCompleteEventHandler scriptCompleteEvent;
        /// <summary>
        /// Raised only when a pass reaches the end of the list without a stop.
        /// </summary>
        private void PublishScriptCompleteEvent()
        {
            scriptCompleteEvent?.Invoke(this,
                new ScriptCompleteEvent());
        }

        public event ScriptBeginEventHandler ScriptBeginEvent
        {
            add
            {
                lock (ScriptBeginEventLock)
                {
                    scriptBeginEvent += value;
                }
            }

            remove
            {
                lock (ScriptBeginEventLock)
                {
                    scriptBeginEvent -= value;
                }
            }
        }

        private event ScriptBeginEventHandler scriptBeginEvent;
        /// <summary>
        /// Raised at the start of every pass, including each auto-repeat pass.
        /// </summary>
        private void PublishScriptBeginEvent()
        {
            scriptBeginEvent?.Invoke(this,
                new ScriptBeginEvent());
        }

        public event BeginNewStepEventHandler BeginNewStepEvent
        {
            add
            {
                lock (BeginNewStepEventLock)
                {
                    beginNewStepEvent += value;
                }
            }

            remove
            {
                lock (BeginNewStepEventLock)
                {
                    beginNewStepEvent -= value;
                }
            }
        }

        private event BeginNewStepEventHandler beginNewStepEvent;
        /// <summary>
        /// Raised before dispatch for every step that isn't skipped by a stop, label steps
        /// included.
        /// </summary>
        private void PublishBeginNewStepEvent(IInstruction instruction)
        {
            beginNewStepEvent?.Invoke(this,
                new BeginNewStepEvent(instruction));
        }

        public event ExecutingStepEventHandler ExecutingStepEvent
        {
            add
            {
                lock (ExecutingStepEventLock)
                {
                    executingStepEventEvent += value;
                }
            }

            remove
            {
                lock (ExecutingStepEventLock)
                {
                    executingStepEventEvent -= value;
                }
            }
        }

        private event ExecutingStepEventHandler executingStepEventEvent;
        /// <summary>
        /// For commands and queries this comes just before the device call; for delays and repeats,
        /// before their work starts.
        /// </summary>
        private void PublishExecutingStepEvent(IInstruction instruction)
        {
            executingStepEventEvent?.Invoke(this,
                new ExecutingStepEvent(instruction));
        }

        public event CompleteStepEventHandler CompleteStepEvent
        {
            add
            {
                lock (CompleteStepEventLock)
                {
                    completeStepEvent += value;
                }
            }

            remove
            {
                lock (CompleteStepEventLock)
                {
                    completeStepEvent -= value;
                }
            }
        }

        private event CompleteStepEventHandler completeStepEvent;
        /// <summary>
        /// Raised after every step that isn't skipped by a stop, even when no case in the switch
        /// matched it.
        /// </summary>
        private void PublishCompleteStepEvent(IInstruction instruction)
        {
            completeStepEvent?.Invoke(this,
                new CompleteStepEvent(instruction));
        }

        public event PausedScriptEventHandler PausedScriptEvent
        {
            add
            {
                lock (PausedScriptEventLock)
                {
                    pausedScriptEvent += value;
                }
            }

            remove
            {
                lock (PausedScriptEventLock)
                {
                    pausedScriptEvent -= value;
                }
            }
        }

        private event PausedScriptEventHandler pausedScriptEvent;
        /// <summary>
        /// Carries the instruction the worker is holding and will run or resume after the gate
        /// opens.
        /// </summary>
        private void PublishPausedScriptEvent(IInstruction nextInstruction)
        {
            pausedScriptEvent?.Invoke(this,
                new PausedScriptEvent(nextInstruction));
        }

        public event WaitStepOverEventHandler WaitStepOverEvent
        {
            add
            {
                lock (WaitStepOverEventLock)
                {
                    waitStepOverEvent += value;
                }
            }

            remove
            {
                lock (WaitStepOverEventLock)
                {
                    waitStepOverEvent -= value;
                }
            }
        }

        private event WaitStepOverEventHandler waitStepOverEvent;
        /// <summary>
        /// Raised just before the worker blocks on the step gate.
        /// </summary>
        private void PublishWaitStepOverEvent()
        {
            waitStepOverEvent?.Invoke(this,
                new WaitStepOverEvent());
        }

        public event ScriptAutoRepeatEventHandler ScriptAutoRepeatEvent
        {
            add
            {
                lock (ScriptAutoRepeatEventLock)
                {
                    scriptAutoRepeatEvent += value;
                }
            }

            remove
            {
                lock (ScriptAutoRepeatEventLock)
                {
                    scriptAutoRepeatEvent -= value;
                }
            }
        }

        private event ScriptAutoRepeatEventHandler scriptAutoRepeatEvent;
        /// <summary>
        /// Raised after Initialize has reset the list and counters, before the next pass begins.
        /// </summary>
        private void PublishScriptAutoRepeatEvent()
        {
            scriptAutoRepeatEvent?.Invoke(this,
                new ScriptAutoRepeatEvent());
        }

        public event ScriptContinueEventHandler ScriptContinueEvent
        {
            add
            {
                lock (ScriptContinueEventLock)
                {
                    scriptContinueEvent += value;
                }
            }

            remove
            {
                lock (ScriptContinueEventLock)
                {
                    scriptContinueEvent -= value;
                }
            }
        }

        private event ScriptContinueEventHandler scriptContinueEvent;
        /// <summary>
        /// Raised whenever a blocked gate lets the worker go on, and again each time a paused delay
        /// resumes waiting.
        /// </summary>
        private void PublishScriptContinueEvent(IInstruction instruction)
        {
            scriptContinueEvent?.Invoke(this,
                new ScriptContinueEvent(instruction));
        }

        public event ScriptTerminatedEventHandler ScriptTerminatedEvent
        {
            add
            {
                lock (ScriptTerminatedLock)
                {
                    scriptTerminatedEvent += value;
                }
            }

            remove
            {
                lock (ScriptTerminatedLock)
                {
                    scriptTerminatedEvent -= value;
                }
            }
        }

        private event ScriptTerminatedEventHandler scriptTerminatedEvent;
        /// <summary>
        /// Raised once when ExecuteScript leaves its loop, either after a stop or after one pass
        /// without auto-repeat.
        /// </summary>
        private void PublishScriptTerminatedEvent()
        {
            scriptTerminatedEvent?.Invoke(this,
                new ScriptTerminatedEvent());
        }

        /// <summary>
        /// Blocks the worker thread until the whole async run finishes; an exception from a step
        /// leaves DoWork, where BackgroundWorker reports it in RunWorkerCompleted's Error, and
        /// ScriptTerminated is then not raised.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            ExecuteScript().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Called at construction and after a paused delay resumes; a cancelled source stays
        /// cancelled, so a new one is needed before a delay can wait again.
        /// </summary>
        private void InitializeToken()
        {
            // No timeout is set, so only pause or stop cancel the token.
            CancellationToken = new CancellationTokenSource();
            Token = CancellationToken.Token;
        }

        /// <summary>
        /// Runs passes until one is stopped; without autoRepeat, it stops after the first pass. For
        /// example, with autoRepeat false it runs one pass and then raises ScriptTerminated.
        /// </summary>
        private async Task ExecuteScript()
        {
            bool wasCanceled;
            do
            {
                wasCanceled = await RunScript();
                if (AutoRepeat && !wasCanceled)
                {
                    // Without Initialize the position would stay at ScriptLength, IsDone would be
                    // true at once, and the repeat counters would stay spent.
                    Initialize();
                    PublishScriptAutoRepeatEvent();
                }
            } while (AutoRepeat && !wasCanceled);

            PublishScriptTerminatedEvent();
        }

        /// <summary>
        /// Blocks the worker until Continue, StepOver or RequestStop sets PausedMre.
        /// </summary>
        private void PauseMode(IInstruction instruction)
        {
            PublishPausedScriptEvent(instruction);
            PausedMre.WaitOne();
            PublishScriptContinueEvent(instruction);
        }

        /// <summary>
        /// Blocks the worker until StepOver, Continue or RequestStop sets DebugMre.
        /// </summary>
        private void DebugMode(IInstruction instruction)
        {
            PublishWaitStepOverEvent();
            DebugMre.WaitOne();
            PublishScriptContinueEvent(instruction);
        }

        /// <summary>
        /// Returns true if a stop ended the pass and false if the pass reached the end. Each
        /// iteration fetches the next instruction, waits at any closed gate, runs the step unless a
        /// stop was requested, and then checks for a stop.
        /// </summary>
        private async Task<bool> RunScript()
        {
            PublishScriptBeginEvent();

            while (!IsDone())
            {
                // The position is advanced before the step runs, so a repeat step that jumps
                // overwrites the advanced value.
                var instruction = ProcessNext();

                // WaitOne(0) tests the gate without blocking; the pause gate is closed when
                // RequestPause came in since the last check.
                if (!PausedMre.WaitOne(0))
                {
                    PauseMode(instruction);
                }

                // In debug mode this gate is closed from the second step on, until Continue opens
                // it.
                if (!DebugMre.WaitOne(0))
                {
                    DebugMode(instruction);
                } 
                
                // A stop requested while paused or stepping skips the step; the cancel check after
                // the switch then ends the pass.
                if (!IsCanceled())
                {
                    PublishBeginNewStepEvent(instruction);

                    // Label steps have no case here, so they only raise the begin and complete
                    // events.
                    switch (instruction.Type)
                    {
                        case EInstruction.Command:
                            // Both the type tag and the runtime class must match; if they don't,
                            // the step does nothing but still raises the begin and complete
                            // events.
                            if (instruction is CommandInstruction)
                            {
                                var commandAsString = instruction.Value;
                                // No pre or post delay and a non-interactive request; the device's
                                // programming layer builds the message from the raw text.
                                var options = new MessageOptions()
                                {
                                    PreDelay = 0,
                                    PostDelay = 0,
                                    IsInteractive = false,
                                };
                                var commandMessage = Device.Programming.GetSetTerminalMessage(commandAsString, options);

                                PublishPreWriteReadOperationEvent(instruction, commandMessage);
                                PublishExecutingStepEvent(instruction);
                                // HandleRequest runs synchronously without the token, so a pause
                                // or stop takes effect only after it returns; any return without
                                // an exception counts as Succeeded, and the reply is not
                                // inspected.
                                var received = Device.HandleRequest(commandMessage);

                                instruction.Result = EInstructionResult.Succeeded;
                                instruction.ResultMessage = SucceededTitle;

                                PublishCommandStepDoneEvent(instruction, received);
                            }
                            break;
                        case EInstruction.Query:
                            if (instruction is QueryInstruction)
                            {
                                var queryAsString = instruction.Value;
                                var options = new MessageOptions()
                                {
                                    PreDelay = 0,
                                    PostDelay = 0,
                                    IsInteractive = false,
                                };
                                var queryMessage = Device.Programming.GetQueryTerminalMessage(queryAsString, options);

                                PublishPreWriteReadOperationEvent(instruction, queryMessage);
                                PublishExecutingStepEvent(instruction);
                                // Same as the command path: a synchronous device call, after which
                                // Result is Succeeded whenever it returns.
                                var received = Device.HandleRequest(queryMessage);

                                instruction.Result = EInstructionResult.Succeeded;
                                instruction.ResultMessage = SucceededTitle;
                                PublishQueryStepDoneEvent(instruction, received);
                            }
                            break;
                        case EInstruction.Delay:
                            if (instruction is DelayInstruction delayInstruction)
                            {
                                // delayTime holds the milliseconds still to wait and shrinks after
                                // each pause.
                                var delayTime = delayInstruction.Delay;

                                // True after a pause inside this delay, so each resumed wait
                                // raises ScriptContinue before waiting again.
                                bool justResumed = false;
                                PublishExecutingStepEvent(instruction);

                                // Loops only to resume after a pause; a full wait or a stop leaves
                                // through break.
                                while (delayTime > 0 && !IsCanceled())
                                {
                                    if (justResumed)
                                    {
                                        PublishScriptContinueEvent(instruction);
                                    }

                                    // Start time of this wait, used to work out how much of it
                                    // passed before a pause.
                                    var currentTime = DateTime.Now;
                                    try
                                    {
                                        // Cancelling Token makes this throw, which the catch below
                                        // handles.
                                        await Task.Delay(delayTime, Token);

                                        instruction.Result = EInstructionResult.Succeeded;
                                        instruction.ResultMessage = SucceededTitle;
                                        break;
                                    }
                                    catch
                                    {
                                        // Pause: subtract the elapsed time, then block until
                                        // resumed. For example, a 1000 ms delay paused after 300
                                        // ms leaves delayTime at 700, so the resumed wait is 700
                                        // ms. If the elapsed time used up the whole delay, the
                                        // loop ends without another wait.
                                        if (UserAskPause)
                                        {
                                            UserAskPause = false;
                                            justResumed = true;
                                            delayTime -= (int)((DateTime.Now - currentTime).TotalMilliseconds);

                                            PauseMode(instruction);

                                            // The old source is cancelled, so the next Task.Delay
                                            // needs a new token.
                                            InitializeToken();
                                        }
                                        else {
                                            // Not a pause, so the cancel came from a stop: Result
                                            // becomes Failed, and the cancel check after the
                                            // switch ends the pass.
                                            instruction.Result = EInstructionResult.Failed;
                                            break;
                                        }
                                    }
                                }

                                PublishDelayStepDoneEvent(instruction);
                            }

                            break;
                        case EInstruction.Repeat:
                            if (instruction is RepeatInstruction repeatInstruction)
                            {
                                PublishExecutingStepEvent(instruction);

                                // The count is read before it changes, so the message and
                                // iteration below use the value from before this jump.
                                var currentRepeat = RepeatBinding[instruction];
                                var id = Guid.Empty;
                                if (currentRepeat > 0)
                                {
                                    // A null TargetLabel jumps to index 0; any string, including
                                    // an empty one, is looked up in the label map.
                                    int newIndex = repeatInstruction.TargetLabel is string target
                                        ? ReconfigureExecutingPosition(target)
                                        : ReconfigureExecutingPosition2Start();

                                    // The jump succeeded, so one repetition is used up. For
                                    // example, with Repeat 3 the first visit sees 3, sets "3
                                    // left", reports iteration 1 and leaves 2; the fourth visit
                                    // sees 0 and takes the success branch below.
                                    if (newIndex >= 0)
                                    {
                                        RepeatBinding[instruction] -= 1;
                                        instruction.Result = EInstructionResult.Executing;
                                        instruction.ResultMessage = string.Format(RepeatPattern, currentRepeat);
                                        id = GetInstructionId(newIndex);
                                    }
                                    else
                                    {
                                        // Unknown label: the counter and the position stay as they
                                        // are, so execution moves on past this repeat step with
                                        // Result set to Failed.
                                        instruction.Result = EInstructionResult.Failed;
                                        instruction.ResultMessage = LabelNotFound;
                                    }

                                    // Raised for both outcomes; id stays Guid.Empty when the label
                                    // lookup fails.
                                    PublishRepeatStepDoneEvent(instruction, id, repeatInstruction.Repeat - currentRepeat + 1);
                                }
                                // Counter spent: execution moves on past the repeat step. The
                                // counter stays 0 until Initialize restores it, and a negative
                                // starting count matches neither branch, so no result is set.
                                if (currentRepeat == 0)
                                {
                                    instruction.Result = EInstructionResult.Succeeded;
                                    instruction.ResultMessage = SucceededTitle;
                                    PublishRepeatStepDoneEvent(instruction, id, 0);
                                }
                            }
                            break;
                    }

                    PublishCompleteStepEvent(instruction);
                }
                // Checked after the step as well, so a stop during a delay or a device call ends
                // the pass here; the current instruction's message is overwritten with Canceled.
                if (IsCanceled())
                {
                    instruction.ResultMessage = CanceledTitle;
                    PublishScriptCanceledEvent(instruction);
                    return true;
                }

                // Runs after the first step of the first pass: in debug mode the step gate closes,
                // so the second step waits for StepOver.
                if (IsFirstTime)
                {
                    IsFirstTime = false;
                    if (StartWithDebug)
                    {
                        DebugMre.Reset();
                    }
                }
            }
            // Reached only when the position hits the end of the list; returning false lets
            // ExecuteScript start another pass when autoRepeat is on.
            PublishScriptCompleteEvent();
            return false;
        }
    }
}
