/*
 * Declares delegate and interface contracts shared with the imported simulator types; nothing here
 * has behavior, so implementations decide every outcome. Handler delegates take a message string
 * and return a ProcessResult, while the sender-style delegates carry Sequencer event-args types.
 */
namespace App.Curves
{
    using VirtualControlPanel.Communications.Simulator.Interfaces;
    using VirtualControlPanel.Communications.Simulator.Models;
    using VirtualControlPanel.Communications.Simulator.Sequencer;

    /// <summary>
    /// Any parameterless method returning a double can be bound here.
    /// </summary>
    internal delegate double MeasureProvider();

    internal interface IResultProvider
    {
        ProcessResult Process();
    }

    internal interface IFlagStore
    {
        uint GetChannelCount();

        string UnknownChannelError();

        bool HasChannel(uint channel);
    }

    internal interface IModelBinder
    {
        /// <summary>
        /// Exposes the same byte-count and polling calls as ISimulator next to message processing.
        /// </summary>
        void ProcessMessage(string message, IModel model);

        int GetBytesToRead();

        string PollAvailableAnswer();
    }

    /// <summary>
    /// Same signature as the response handler, yet a distinct delegate type, so instances are not
    /// interchangeable without wrapping.
    /// </summary>
    internal delegate ProcessResult ProcessRequestHandler(string message, ChillerSimulator simulator);

    internal delegate ProcessResult ProcessResponseHandler(string message, ChillerSimulator simulator);

    internal delegate void StateChangedHandler(object sender, StepEventArgs e);

    internal delegate void DataReceivedHandler(object sender, StoppedEventArgs e);

    internal delegate void ErrorOccurredHandler(object sender, CompletedEventArgs e);

    internal delegate void ProgressHandler(object sender, IdleEventArgs e);

    internal interface IRunnable
    {
        void Run();
    }

    internal delegate ProcessResult CommandHandler(string message);

    internal delegate ProcessResult QueryHandler(string message);

    /// <summary>
    /// Deriving from IRunnable means every implementation must also provide Run.
    /// </summary>
    internal interface IErrorMonitor : IRunnable
    {
        void SetEnabled(bool enabled);

        void SetErrorQueueLength(int length);

        void SetMessageAvailable(bool available);

        void SetQueryError();

        void SetCommandError();

        void SubscribeClearErrors(ClearErrorsEventHandler handler);

        void UnsubscribeClearErrors(ClearErrorsEventHandler handler);

        string NoError { get; }

        bool IsErrorPending();
    }
}
