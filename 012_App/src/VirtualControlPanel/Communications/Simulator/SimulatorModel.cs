/*
 * Simulates an instrument endpoint: callers queue command strings with AddMessage, and a dedicated
 * thread started by Start takes them one at a time in arrival order and hands each to a processor,
 * chosen with the model from the product series resolved from the identification string. Answers
 * are read back through the processor's PollAvailableAnswer and GetBytesToRead, and Flush discards
 * them. Stop cancels the shared token to end the queue thread and stops the model's timer.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using App.Curves;
using Localization;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Products;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Communications.Simulator
{
    public class SimulatorModel : ISimulator
    {
        private string _threadName = StringTable.StringSlot0();
        private CancellationTokenSource _cancellationTokenSource;
        private Thread _thread;
        private IModel _model;
        private Products.Enums.ELanguage _language;
        private BlockingCollection<string> _messages;
        private IModelBinder _processor;
        private DateTime _lastProcessed;

        public SimulatorModel(string iDN)
        {
            // Both supported series use SCPI and GPIB; they differ in the model type and the
            // processor built around it.
            ESeries eSeries = ProductResolver.ResolveESeries(iDN);

            if (eSeries == ESeries.GenesysPlusDC)
            {
                _model = new CurveFitter(iDN, EInterface.GPIB);
                _processor = new ActiveMessageProcessor(_model, _model.GetHandlers());
                _language = ELanguage.SCPI;
            }

            else if (eSeries == ESeries.GenesysPlusAC)
            {
                _model = new CommandHandler2(iDN, EInterface.GPIB);
                _processor = new ErrorClearingProcessor(_model, _model.GetHandlers());
                _language = ELanguage.SCPI;
            }

            // Runs after model selection, so the queue and token exist before Start or AddMessage
            // can use them.
            Initialize();
        }

        private void Enqueue(string message) => _messages.Add(message);

        /// <summary>
        /// Blocks until a message arrives; once the token is cancelled it throws
        /// OperationCanceledException, which the outer catch turns into leaving the loop.
        /// </summary>
        private string Dequeue() => _messages.Take(_cancellationTokenSource.Token);

        private bool IsCancelled() => _cancellationTokenSource.IsCancellationRequested;

        public void Start()
        {
            _model.StartSimulation();
            StartThread();
        }

        public void Stop()
        {
            // Cancelling first wakes the thread waiting in Take so it exits.
            Cancel();
            _model.StopSimulation();
        }

        private void Cancel() => _cancellationTokenSource.Cancel();

        private void StartThread()
        {
            _thread = new Thread(ProcessQueue) { Name = _threadName };
            _thread.Start();
        }

        private void Initialize()
        {
            _messages = new BlockingCollection<string>();
            // No timeout is set, so only Stop cancels the token and ends the processing thread.
            _cancellationTokenSource = new CancellationTokenSource();
            _lastProcessed = DateTime.Now;
        }

        public int GetBytesToRead() => _processor.GetBytesToRead();

        public void Flush() { while (_processor.PollAvailableAnswer() != null) { } }

        public string PollAvailableAnswer() => _processor.PollAvailableAnswer();

        /// <summary>
        /// Adds a message to the simulator by the queue.
        /// </summary>
        /// <param name="message">Incoming message.</param>
        public void AddMessage(string message) => Enqueue(message);

        private async void ProcessQueue()
        {
            while (true)
            {
                try
                {
                    string text = Dequeue();
                    if (IsCancelled())
                        break;

                    try
                    {
                        // Keeps at least 10 ms between messages: processed 4 ms ago gives a 6 ms
                        // wait, 15 ms ago gives -5 and no wait.
                        int num = 10 - (int)(DateTime.Now - _lastProcessed).TotalMilliseconds;
                        if (num > 0)
                            await Task.Delay(num);
                        _processor.ProcessMessage(text, _model);
                        // Taken after ProcessMessage returns, so the gap counts from the end of
                        // processing, not the start.
                        _lastProcessed = DateTime.Now;
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        // A failing message is logged and skipped, and _lastProcessed keeps its
                        // old value, so the next message is paced from the last success.
                        System.Diagnostics.Trace.TraceError($"Failed to process message '{text}': {ex}");
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }
    }
}
