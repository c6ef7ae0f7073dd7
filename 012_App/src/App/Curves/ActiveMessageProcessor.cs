/*
 * Runs parameterized query and command messages against a model, gated on whether the model is
 * active. The base processor splits incoming text and calls ProcessCommand for each call; here the
 * argument is extracted and upper-cased, and RunMessageCall picks the handler's query or set
 * delegate. Commands that produce a result also start the model when it can run. Calls that run
 * nothing make the model's error monitor flag a query or command error.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.Communications.Simulator.Interfaces;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;
using VirtualControlPanel.Communications.Simulator.Sequencer;

namespace App.Curves
{
    internal class ActiveMessageProcessor : ErrorQueuedProcessor
    {
        public ActiveMessageProcessor(IModel model, IEnumerable<MessageHandler> messageHandlers)
            : base(messageHandlers)
        {
            // The model is used as an error monitor, and subscribing lets a clear-errors event
            // from the model empty the base's error queue.
            var errorMonitor = model as IErrorMonitor;
            errorMonitor.SubscribeClearErrors(new ClearErrorsEventHandler(this.OnClearErrors));
        }

        protected override ProcessResult ProcessCommand(string expression, MessageHandler mesasgeHandler, IModel model)
        {
            var subMessageHandler = mesasgeHandler as ParameterMessageHandler;
            var validationResult = base.ExtractArgument(expression);
            // The argument reaches the delegates upper-cased, so "on" arrives as "ON"; a null
            // argument passes through as null.
            validationResult = validationResult?.ToUpper();
            var result = this.RunMessageCall(validationResult, subMessageHandler, model);
            var errorMonitor = model as IErrorMonitor;
            // With no error pending, a result is rebuilt from its answer alone, with a null second
            // argument, before it is returned.
            if (result != null && !errorMonitor.IsErrorPending())
            {
                result = new ProcessResult(result.Answer, null);
            }
            // A null result here means no action ran, because the model was inactive, and the
            // monitor then gets a query or command error.
            if (result == null)
            {
                base.NotifyModelOfHandler(model, mesasgeHandler);
            }
            return result;
        }

        public override void ProcessMessage(string expression, IModel model)
        {
            base.ProcessMessage(expression, model);
        }

        private ProcessResult ExecuteQueryAction(string expression, ParameterMessageHandler messageHandler)
        {
            return messageHandler.GetQueryMessageWithArgs().Invoke(expression);
        }
        private ProcessResult ExecuteCommandAvailableAction(string expression, ParameterMessageHandler messageHandler)
        {
            return messageHandler.GetSetMessageWithArgs().Invoke(expression);
        }

        private ProcessResult RunMessageCall(string expression, ParameterMessageHandler subMessageHandler, IModel model)
        {
            var isActive = model.IsActive();
            // Queries run only on an active model. Commands also run on an inactive model if the
            // handler is a super message; anything else returns null.
            if (subMessageHandler.IsQuery)
            {
                if (isActive)
                {
                    return this.ExecuteQueryAction(expression, subMessageHandler);
                }
            }
            else
            {
                if (isActive || subMessageHandler.IsSuperMessage)
                {
                    var result = this.ExecuteCommandAvailableAction(expression, subMessageHandler);
                    if (result != null)
                    {
                        // Only a command that produced a result starts the model, and only when
                        // the model implements IRunnable.
                        var runnable = model as IRunnable;
                        runnable?.Run();
                    }
                    return result;
                }
            }
            return null;
        }
    }
}
