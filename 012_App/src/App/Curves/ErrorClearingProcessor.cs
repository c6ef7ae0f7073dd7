/*
 * Runs a parsed command against one channel or all channels of the model. ProcessCommand extracts
 * and upper-cases the argument. ProcessForChannel then picks the ChillerSimulator for each
 * channel, calls the handler's query or set delegate when the model state allows it, and triggers
 * IRunnable.Run after a set. ApplyStatusFlags formats errors with the device's status flags, and
 * errors are dropped unless the model reports one pending. The model must be a CommandHandler2
 * that also implements IFlagStore and IErrorMonitor, because each as-cast result is used without a
 * null check. The constructor subscribes OnClearErrors to the model's clear-errors event.
 */
namespace App.Curves
{
	internal class ErrorClearingProcessor : App.Curves.ErrorQueuedProcessor
	{
		public ErrorClearingProcessor(VirtualControlPanel.Communications.Simulator.Interfaces.IModel model, System.Collections.Generic.IEnumerable<VirtualControlPanel.Communications.Simulator.Models.MessageHandlers.MessageHandler> handlers) : base(handlers)
		{
			App.Curves.IErrorMonitor errorMonitor = model as App.Curves.IErrorMonitor;
			errorMonitor.SubscribeClearErrors(new VirtualControlPanel.Communications.Simulator.Sequencer.ClearErrorsEventHandler(this.OnClearErrors));
		}

		protected override VirtualControlPanel.Communications.Simulator.Models.ProcessResult ProcessCommand(string message, VirtualControlPanel.Communications.Simulator.Models.MessageHandlers.MessageHandler handler, VirtualControlPanel.Communications.Simulator.Interfaces.IModel model)
		{
			App.Curves.ParameterMessageHandler parameterHandler = handler as App.Curves.ParameterMessageHandler;
			VirtualControlPanel.Communications.Simulator.Models.ProcessResult result = null;
			string argument = base.ExtractArgument(message);
			// A null argument stays null through ?., and every other argument reaches the handlers
			// in upper case.
			argument = argument?.ToUpper();
			App.Curves.IFlagStore flagStore = model as App.Curves.IFlagStore;
			uint channelCount = flagStore.GetChannelCount();
			// When the message carries a code, only that channel runs, and only if the flag store
			// has it. Otherwise the store's UnknownChannelError becomes the error.
			System.Nullable<uint> channelNumber = this.ParseChannelNumber(message);
			if (channelNumber.HasValue)
			{
				if (flagStore.HasChannel(channelNumber.Value))
				{
					result = this.ProcessForChannel(argument, parameterHandler, channelNumber.Value, model);
				}
				else
				{
					result = new VirtualControlPanel.Communications.Simulator.Models.ProcessResult(null, flagStore.UnknownChannelError());
				}
			}
			else
			{
				// Without a code, channels 0 to channelCount-1 run in order and stop at the first
				// failure. The reply is from the last channel run. With zero channels, result
				// stays null.
				for (uint index = 0; (index < channelCount); index++)
				{
					result = this.ProcessForChannel(argument, parameterHandler, index, model);
					if (result == null || !result.Succeded)
					{
						break;
					}
				}
			}
			App.Curves.IErrorMonitor errorMonitor = model as App.Curves.IErrorMonitor;
			// When no error is pending, the error text is dropped and only the answer is kept, so
			// ("1", err) becomes ("1", null). A null result passes through unchanged.
			if (result != null && !errorMonitor.IsErrorPending())
			{
				result = new VirtualControlPanel.Communications.Simulator.Models.ProcessResult(result.Answer, null);
			}
			return result;
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult InvokeQuery(string argument, App.Curves.ParameterMessageHandler handler, App.Curves.ChillerSimulator device)
		{
			// A handler registered with a message-only delegate runs without the channel.
			if ((handler.GetQueryMessage() == null))
			{
				return handler.GetQueryMessageWithArgs().Invoke(argument);
			}
			return handler.GetQueryMessage().Invoke(argument, device);
		}

		/// <summary>
		/// Mirrors InvokeQuery for set delegates, falling back to the argument-only delegate when
		/// the device-taking one is null.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult InvokeSet(string argument, App.Curves.ParameterMessageHandler handler, App.Curves.ChillerSimulator device)
		{
			if ((handler.GetSetMessage() == null))
			{
				return handler.GetSetMessageWithArgs().Invoke(argument);
			}
			return handler.GetSetMessage().Invoke(argument, device);
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ProcessForChannel(string argument, App.Curves.ParameterMessageHandler handler, uint channel, VirtualControlPanel.Communications.Simulator.Interfaces.IModel model)
		{
			App.Curves.ChillerSimulator device = (model as App.Curves.CommandHandler2).FindChannel(channel);
			VirtualControlPanel.Communications.Simulator.Models.ProcessResult result = null;
			// Queries run only on an active model, while sets also run on an inactive one when the
			// handler IsSuperMessage. When neither holds, the result stays null, which also ends
			// the all-channels loop in ProcessCommand.
			if (handler.IsQuery)
			{
				if (model.IsActive())
				{
					result = this.InvokeQuery(argument, handler, device);
				}
			}
			else
			{
				if ((model.IsActive() || handler.IsSuperMessage))
				{
					result = this.InvokeSet(argument, handler, device);
					// Run is triggered after any non-null set result, including one that carries
					// an error.
					if ((result != null))
					{
						App.Curves.IRunnable runnable = model as App.Curves.IRunnable;
						if ((runnable != null))
						{
							runnable.Run();
						}
					}
				}
			}
			if ((result != null))
			{
				result = this.ApplyStatusFlags(result, device);
			}
			return result;
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ApplyStatusFlags(VirtualControlPanel.Communications.Simulator.Models.ProcessResult result, App.Curves.ChillerSimulator device)
		{
			// Applies only to an unpowered device: the error is used as a format string with
			// StatusFlags as {0}. For example, "E{0}" with flags formatting to 4 becomes "E4", and
			// an error without placeholders comes out unchanged.
			if (!device.IsPowered && result.Error != null)
			{
				string error = string.Format(result.Error, device.StatusFlags);
				result = new VirtualControlPanel.Communications.Simulator.Models.ProcessResult(result.Answer, error);
			}
			return result;
		}
	}
}
