/*
 * Base for command processors that holds the message handlers and a response queue. Producers fill
 * the queue with EnqueueResponse and readers drain it with PollAvailableAnswer. The StateLock
 * mutex guards every queue access in this class, including the lazy creation of the list. Each
 * queued string gets StringSlot2 appended, so GetBytesToRead counts those characters too.
 * Subclasses implement ProcessCommand and may override the empty ProcessMessage.
 */
namespace App.Curves
{
	internal abstract class CommandHandlerBase : App.Curves.IModelBinder
	{
		public System.Threading.Mutex StateLock;
		private System.Collections.Generic.IList<string> responses;
		protected char[] separators = new char[]
		{
			' '
		};
		protected readonly System.Collections.Generic.IEnumerable<VirtualControlPanel.Communications.Simulator.Models.MessageHandlers.MessageHandler> Handlers;
		public CommandHandlerBase(System.Collections.Generic.IEnumerable<VirtualControlPanel.Communications.Simulator.Models.MessageHandlers.MessageHandler> handlers)
		{
			this.StateLock = new System.Threading.Mutex();
			this.Handlers = handlers;
		}

		/// <summary>
		/// This class calls it only while holding StateLock, so the lazy creation cannot run on two
		/// threads at once from here.
		/// </summary>
		protected System.Collections.Generic.IList<string> GetResponseQueue()
		{
			if ((this.responses == null))
			{
				this.responses = new System.Collections.Generic.List<string>();
			}
			return this.responses;
		}

		public virtual void ProcessMessage(string message, VirtualControlPanel.Communications.Simulator.Interfaces.IModel model)
		{
		}

		/// <summary>
		/// Splits on single spaces and returns the second part only when there are exactly two
		/// parts. For example, "CMD 5" gives "5"; "CMD" and "CMD 5 6" give null; "CMD  5" with two
		/// spaces splits into three parts and also gives null.
		/// </summary>
		protected string ExtractArgument(string message)
		{
			if ((string.IsNullOrEmpty(message) || string.IsNullOrWhiteSpace(message)))
			{
				return null;
			}
			else
			{
				var parts = message.Split(this.separators);
				if ((System.Linq.Enumerable.Count(parts) == 2))
				{
					return parts[1];
				}
				else
				{
					return null;
				}
			}
		}

		protected abstract VirtualControlPanel.Communications.Simulator.Models.ProcessResult ProcessCommand(string message, VirtualControlPanel.Communications.Simulator.Models.MessageHandlers.MessageHandler handler, VirtualControlPanel.Communications.Simulator.Interfaces.IModel model);
		/// <summary>
		/// Counts characters, not encoded bytes, and each entry includes its appended StringSlot2
		/// text.
		/// </summary>
		public int GetBytesToRead()
		{
			int total = 0;
			this.StateLock.WaitOne();
			foreach (var response in this.GetResponseQueue())
			{
				total += response.Length;
			}
			this.StateLock.ReleaseMutex();
			return total;
		}

		/// <summary>
		/// Works first in, first out: it removes and returns the oldest entry, or returns null when
		/// the queue is empty.
		/// </summary>
		private string DequeueResponse()
		{
			string response = null;
			this.StateLock.WaitOne();
			if ((System.Linq.Enumerable.Count(this.GetResponseQueue()) > 0))
			{
				response = this.GetResponseQueue()[0];
				this.GetResponseQueue().RemoveAt(0);
			}
			this.StateLock.ReleaseMutex();
			return response;
		}

		protected void EnqueueResponse(string response)
		{
			this.StateLock.WaitOne();
			this.GetResponseQueue().Add((response + Localization.StringTable.StringSlot2()));
			this.StateLock.ReleaseMutex();
		}

		protected int CountResponses()
		{
			this.StateLock.WaitOne();
			int count = System.Linq.Enumerable.Count(this.GetResponseQueue());
			this.StateLock.ReleaseMutex();
			return count;
		}

		public string PollAvailableAnswer()
		{
			return this.DequeueResponse();
		}
	}
}
