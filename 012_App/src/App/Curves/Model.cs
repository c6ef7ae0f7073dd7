/*
 * Defines a periodic timer base and several plain code tables. PollingTimer wraps a
 * System.Threading.Timer: after Start, it invokes the overridable OnTimerTick immediately and then
 * every 20 ms on thread-pool threads until Stop. The code classes hold only readonly integer
 * fields, each equal to the number in its name, and CodeBook creates one instance of each table.
 */
namespace App.Curves
{
	internal class PollingTimer
	{
		private System.Threading.Timer timer;
		public PollingTimer()
		{
		}

		private void CreateTimer()
		{
			// A due time of 0 fires the first tick at once. Ticks can overlap if OnTimerTick runs
			// longer than the 20 ms period.
			this.timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.OnTimerTick), null, 0, 20);
		}

		private void DisposeTimer()
		{
			if ((this.timer != null))
			{
				// Disabling the timer before Dispose stops further ticks being scheduled, and
				// clearing the field makes a second Stop do nothing.
				this.timer.Change(-1, -1);
				this.timer.Dispose();
				this.timer = null;
			}
		}

		protected virtual void OnTimerTick(object state)
		{
		}

		public void Start()
		{
			this.CreateTimer();
		}

		public void Stop()
		{
			this.DisposeTimer();
		}
	}

	internal class ChannelCodes
	{
		public readonly int Code0 = 0;
		public readonly int Code1 = 1;
		public readonly int Code2 = 2;
		public readonly int Code3 = 3;
		public readonly int Code4 = 4;
		public readonly int Code5 = 5;
		public readonly int Code6 = 6;
		public readonly int Code7 = 7;
		public readonly int Code8 = 8;
		public readonly int Code9 = 9;
		public readonly int Code10 = 10;
		public readonly int Code11 = 11;
		public readonly int Code12 = 12;
		public readonly int Code13 = 13;
		public readonly int Code14 = 14;
		public readonly int Code15 = 15;
		public ChannelCodes()
		{
		}
	}

	internal class ChannelOffsets
	{
		public readonly int Code1 = 1;
		public readonly int Code2 = 2;
		public readonly int Code3 = 3;
		public readonly int Code4 = 4;
		public readonly int Code5 = 5;
		public readonly int Code6 = 6;
		public readonly int Code7 = 7;
		public readonly int Code8 = 8;
		public readonly int Code9 = 9;
		public readonly int Code10 = 10;
		public readonly int Code11 = 11;
		public readonly int Code12 = 12;
		public readonly int Code13 = 13;
		public readonly int Code14 = 14;
		public readonly int Code15 = 15;
		public ChannelOffsets()
		{
		}
	}

	internal class CodeBook
	{
		public App.Curves.ChannelCodes Channels;
		public App.Curves.ChannelOffsets Offsets;
		public App.Curves.RangeCodes Ranges;
		public App.Curves.AddressCodes Addresses;
		public CodeBook()
		{
			this.Channels = new App.Curves.ChannelCodes();
			this.Offsets = new App.Curves.ChannelOffsets();
			this.Ranges = new App.Curves.RangeCodes();
			this.Addresses = new App.Curves.AddressCodes();
		}
	}

	/// <summary>
	/// The values are not contiguous: codes 1 and 6 are absent.
	/// </summary>
	internal class RangeCodes
	{
		public readonly int Code0 = 0;
		public readonly int Code2 = 2;
		public readonly int Code3 = 3;
		public readonly int Code4 = 4;
		public readonly int Code5 = 5;
		public readonly int Code7 = 7;
		public RangeCodes()
		{
		}
	}

	/// <summary>
	/// The values are not contiguous: Code1 is absent.
	/// </summary>
	internal class AddressCodes
	{
		public readonly int Code0 = 0;
		public readonly int Code2 = 2;
		public readonly int Code3 = 3;
		public readonly int Code4 = 4;
		public readonly int Code5 = 5;
		public readonly int Code6 = 6;
		public readonly int Code7 = 7;
		public AddressCodes()
		{
		}
	}
}
