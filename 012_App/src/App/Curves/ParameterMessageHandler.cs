/*
 * Decides whether an incoming command text matches this handler's associated message, and stores
 * one of four handler delegate kinds. The constructor used picks the delegate and sets IsQuery:
 * request and command handlers make it false, response and query handlers make it true. The base
 * class trims spaces off the associated message and, for SCPI only, calls IsSameMessageParserd to
 * compare it with the incoming text. The comparison keeps only the text before the first space,
 * splits it on colons and compares node by node, ignoring case.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Localization;
using VirtualControlPanel.Communications.Simulator.Delegates;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;
using VirtualControlPanel.Products.Enums;

namespace App.Curves
{
	internal class ParameterMessageHandler : MessageHandler
	{
		/// <summary>
		/// Each constructor sets only one of these four delegates, so the getters for the other
		/// three return null.
		/// </summary>
		private ProcessRequestHandler setMessage;
		private ProcessResponseHandler queryMessage;
		private CommandHandler setMessageWithArgs;
		private QueryHandler queryMessageWithArgs;

		private readonly char[] separator
			= new[] { ' ' };

		private readonly char[] subSeparator 
			= new[] { ':' };

		/// <summary>
		/// Used only while matching, and only on the associated node after a plain case-insensitive
		/// comparison has failed; whatever this pattern matches is removed before the two nodes are
		/// compared again.
		/// </summary>
		private Regex colChannelRegexReplacer
			= new Regex(StringTable.StringSlot1());

		public ParameterMessageHandler(GetAssociatedMessage associatedMessage, ProcessRequestHandler handler, ELanguage language, bool isSuperMessage = false) : base(associatedMessage, language, isSuperMessage)
		{
			this.SetSetMessage(handler);
			base.IsQuery = false;
		}

		public ParameterMessageHandler(GetAssociatedMessage associatedMessage, ProcessResponseHandler handler, ELanguage language, bool isSuperMessage = false) : base(associatedMessage, language, isSuperMessage)
		{
			this.SetQueryMessage(handler);
			base.IsQuery = true;
		}

		public ParameterMessageHandler(GetAssociatedMessage associatedMessage, CommandHandler handler, ELanguage language, bool isSuperMessage = false) : base(associatedMessage, language, isSuperMessage)
		{
			this.SetSetMessageWithArgs(handler);
			base.IsQuery = false;
		}

		public ParameterMessageHandler(GetAssociatedMessage associatedMessage, QueryHandler handler, ELanguage language, bool isSuperMessage = false) : base(associatedMessage, language, isSuperMessage)
		{
			this.SetQueryMessageWithArgs(handler);
			base.IsQuery = true;
		}

		public ProcessRequestHandler GetSetMessage()
		{
			return this.setMessage;
		}

		private void SetSetMessage(ProcessRequestHandler handler)
		{
			this.setMessage = handler;
		}

		public ProcessResponseHandler GetQueryMessage()
		{
			return this.queryMessage;
		}

		private void SetQueryMessage(ProcessResponseHandler handler)
		{
			this.queryMessage = handler;
		}

		public CommandHandler GetSetMessageWithArgs()
		{
			return this.setMessageWithArgs;
		}

		private void SetSetMessageWithArgs(CommandHandler handler)
		{
			this.setMessageWithArgs = handler;
		}

		public QueryHandler GetQueryMessageWithArgs()
		{
			return this.queryMessageWithArgs;
		}

		private void SetQueryMessageWithArgs(QueryHandler handler)
		{
			this.queryMessageWithArgs = handler;
		}

		protected override char ParameterSeparator
		{
			// The base class trims this space from both ends of the associated message before
			// matching.
			get { return separator[0]; }
		}

		protected override bool IsSameMessageParserd(string message, string associatedMessage)
		{
			string[] messageParts = message.Split(this.separator); // Split into command and parameters
			string[] associatedParts = associatedMessage.Split(this.separator);

			string associatedCommand;
			if (associatedParts.Count() > 0)
			{
				associatedCommand = associatedParts[0]; // Only need first entry (other parameters irrelevant for function selection)
			}	
			else
			{
				return false;
			}

			string command = messageParts[0]; // Only need first entry (other parameters irrelevant for function selection)

			string[] commandNodes = command.Split(this.subSeparator); // Split into command nodes
			string[] associatedNodes = associatedCommand.Split(this.subSeparator);

			// Both commands need the same number of nodes; for example "MEAS:VOLT" against
			// "MEAS:VOLT:DC" gives 2 against 3 and fails at once.
			if (commandNodes.Count() != associatedNodes.Count() || associatedNodes.Count() <= 0)
			{
				return false;
			}

			for (int i = 0; i < associatedNodes.Count(); i++)
			{
				// Only the incoming node is lowercased here, because the pattern below must run on
				// the associated node in its original case.
				string node = commandNodes[i].ToLower();
				string associatedNode = associatedNodes[i];
				string associatedNodeLower = associatedNode.ToLower();

				if (node == associatedNodeLower)
				{
					continue;
				}

				// This is the second chance to match: the associated node with the pattern's
				// matches removed, lowercased, must equal the incoming node exactly.
				string strippedNode = colChannelRegexReplacer.Replace(associatedNode, string.Empty).ToLower();

				if (node != strippedNode)
				{
					return false;
				}
			}

			// Every node matched, and parameters after the first space were never compared, so
			// "VOLT 5" matches an associated "VOLT 10".
			return true;
		}
	}
}
