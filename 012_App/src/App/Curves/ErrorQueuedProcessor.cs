/*
 * Keeps a bounded, mutex-guarded error queue and drives the per-message flow for a processor.
 * ProcessMessage splits text into calls, finds the first handler that claims each one and passes
 * it to the subclass's ProcessCommand. Answers are joined into one queued response, while a
 * failure goes into the error queue and an error-returning result pops the oldest entry. Before
 * and after each message, the model's error monitor is refreshed with pending-response state and
 * queue length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VirtualControlPanel.Communications.Simulator;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;
using VirtualControlPanel.Communications.Simulator.Sequencer;

namespace App.Curves
{
    internal abstract class ErrorQueuedProcessor : CommandHandlerBase
    {
        private const string _NO_ERROR = "0,\"No error\"";
        /// <summary>
        /// Replaces the newest entry once the queue already holds ten errors.
        /// </summary>
        private const string _QUEUE_OVERFLOW = "-350,\"Queue Overflow; address 6\"";
        /// <summary>
        /// Oldest error first; it is reached only through ErrorQueue, and every access holds
        /// _errorMutex.
        /// </summary>
        private IList<string> _errors;
        private Mutex _errorMutex;

        public ErrorQueuedProcessor(IEnumerable<MessageHandler> messageHandlers) 
            : base(messageHandlers)
        {
            this._errorMutex = new Mutex();
        }

        #region Error Management
        /// <summary>
        /// Created lazily on first access, so the list exists before any enqueue, dequeue, count or
        /// clear.
        /// </summary>
        private IList<string> ErrorQueue
        {
            get
            {
                if (_errors == null)
                {
                    this._errors = new List<string>();
                }
                return _errors;
            }
        }

        /// <summary>
        /// A query sets the monitor's query error and a command its command error; the model is expected to
        /// implement IErrorMonitor.
        /// </summary>
        protected void NotifyModelOfHandler(IModel model, MessageHandler messageHandler)
        {
            var errorMonitor = model as IErrorMonitor;
            if (messageHandler.IsQuery)
            {
                errorMonitor.SetQueryError();
            }
            else
            {
                errorMonitor.SetCommandError();
            }
        }

        /// <summary>
        /// Only the last character of the first token is parsed, so a first token "CH3" gives 3,
        /// while a first token that ends in a letter or is blank gives null.
        /// </summary>
        protected uint? ParseChannelNumber(string callValue)
        {
            var callCommnads = callValue.Split(separators);
            if(callCommnads.Length != 0)
            {
                var firatCommand = callCommnads[0];
                if(!string.IsNullOrEmpty(firatCommand) && !string.IsNullOrWhiteSpace(firatCommand))
                {
                    if(uint.TryParse(firatCommand[firatCommand.Length - 1].ToString(), out uint channelNumber))
                    {
                        return channelNumber;
                    }
                }
            }
            return null;
        }

        private MessageHandler FindMessageHandler(string expression)
        {
            // Handlers are tried in order and the first that claims the expression wins; null
            // means no handler matched.
            foreach (var messageHandler in this.Handlers)
            {
                if (messageHandler.IsAssociatedMessage(expression))
                {
                    return messageHandler;
                }
            }
            return null;
        }

        public override void ProcessMessage(string expression, IModel model)
        {
            // A model that should not respond gets no status refresh, no queued errors and no
            // response.
            if (!model.ShouldRespond)
            {
                return;
            }
            this.VerifyErrorAndAlarmStatus(model);
            expression = expression?.Trim();
            var expressionArray = expression.Split(new string[] { StringValues.s_CALL_SEPARATOR }, StringSplitOptions.None);
            var answer = new List<string>();

            foreach (var valueExpression in expressionArray)
            {
                var messageHandler = this.FindMessageHandler(valueExpression);
                if (messageHandler == null)
                {
                    // An unmatched call ends processing of the remaining calls, but the answers
                    // gathered so far are still sent.
                    break;
                }
                var result = this.ProcessCommand(valueExpression, messageHandler, model);
                if (result != null)
                {
                    if (result.Succeded)
                    {
                        if (result.ReturnError)
                        {
                            // Answers with the oldest queued error, or the no-error string when
                            // the queue is empty, and stops the loop.
                            answer.Add(this.DequeueError());
                            break;
                        }
                        else
                        {
                            var val = result.Answer;
                            if (!string.IsNullOrEmpty(val) && !string.IsNullOrWhiteSpace(val))
                            {
                                answer.Add(val);
                            }
                        }
                    }
                    else
                    {
                        // A failure discards every earlier answer in this message, so nothing is
                        // sent, and it queues the error.
                        answer.Clear();
                        var error = result.Error;
                        this.EnqueueError(error);
                        break;
                    }
                }
            }
            // This second refresh lets the monitor see errors queued during this message; the
            // response is queued only afterwards, so message-available reflects earlier responses
            // only.
            this.VerifyErrorAndAlarmStatus(model);
            if (answer.Count() > 0)
            {
                base.EnqueueResponse(string.Join(StringValues.s_SUPER_MESSAGE_SEPARATOR, answer));
            }
        }
        private void EnqueueError(string error)
        {
            this._errorMutex.WaitOne();
            if (!string.IsNullOrEmpty(error) && !string.IsNullOrWhiteSpace(error))
            {
                // With ten or more entries, the newest is replaced by the overflow entry and the
                // new error is dropped, so ten queued errors plus one more still leave ten. Blank
                // errors are ignored.
                if (this.ErrorQueue.Count() > 9)
                {
                    this.ErrorQueue.RemoveAt(this.ErrorQueue.Count() - 1);
                    this.ErrorQueue.Add(_QUEUE_OVERFLOW);
                }
                else
                {
                    this.ErrorQueue.Add(error);
                }
            }
            this._errorMutex.ReleaseMutex();
        }
        private string DequeueError()
        {
            string error = null;
            this._errorMutex.WaitOne();
            // Entries leave from the front, so errors come out in the order they were queued.
            if (this.ErrorQueue.Count() > 0)
            {
                error = this.ErrorQueue[0];
                this.ErrorQueue.RemoveAt(0);
            }
            else
            {
                error = _NO_ERROR;
            }
            this._errorMutex.ReleaseMutex();
            return error;
        }
        private int GetErrorQueueSize()
        {
            this._errorMutex.WaitOne();
            var count = this.ErrorQueue.Count();
            this._errorMutex.ReleaseMutex();
            return count;
        }

        protected void OnClearErrors(object sender, ClearErrorsEvent e)
        {
            this._errorMutex.WaitOne();
            this.ErrorQueue.Clear();
            this._errorMutex.ReleaseMutex();
        }
        /// <summary>
        /// Message-available tracks pending answers in the base, the error queue length is the current queue size, and
        /// enabled is always cleared.
        /// </summary>
        private void VerifyErrorAndAlarmStatus(IModel model)
        {
            var errorMonitor = model as IErrorMonitor;
            errorMonitor.SetMessageAvailable(base.CountResponses() > 0);
            errorMonitor.SetErrorQueueLength(this.GetErrorQueueSize());
            errorMonitor.SetEnabled(false);
        }
        #endregion
    }
}
