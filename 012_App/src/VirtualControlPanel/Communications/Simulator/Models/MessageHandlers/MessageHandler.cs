/*
 * Base class for simulator message handlers. It holds a delegate that yields the associated
 * message, the protocol language and a super-message flag, and it decides whether an incoming
 * message belongs to this handler. IsAssociatedMessage asks the delegate for the text on each
 * call, trims the subclass's separator from both ends, and lets the subclass compare only when the
 * language is SCPI.
 */
using VirtualControlPanel.Communications.Simulator.Delegates;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.Communications.Simulator.Models.MessageHandlers
{
	public abstract class MessageHandler
	{
		private readonly ELanguage language;
		
		protected abstract char ParameterSeparator { get; }

		public bool IsQuery { get; protected set; }
		public bool IsSuperMessage { get; private set; }

		/// <summary>
		/// This delegate is invoked on every IsAssociatedMessage call, so the text it returns may
		/// differ from one call to the next.
		/// </summary>
		public GetAssociatedMessage AssociatedMessage { get; protected set; }

		public MessageHandler(GetAssociatedMessage associatedMessage, ELanguage language, bool isSuperMessage = false)
		{
			this.AssociatedMessage = associatedMessage;
			this.IsSuperMessage = isSuperMessage;
			this.language = language;
		}

		public bool IsAssociatedMessage(string message)
		{
			var associatedMessage = this.AssociatedMessage();

			// Remove parameter separator from both ends
			associatedMessage = associatedMessage.Trim(this.ParameterSeparator);

			// Any language other than SCPI returns false without parsing, so such handlers never
			// match any message.
			switch (this.language)
			{
				case ELanguage.SCPI:
					return this.IsSameMessageParserd(message, associatedMessage);

				default:
					return false;
			}
		}

		protected abstract bool IsSameMessageParserd(string message, string associatedMessage);
	}
}
