/*
 * Holds one cell's power-supply settings as plain mutable properties. Only Cell is fixed at
 * construction. Every other property starts at its type's default, which is false, 0, or null for
 * FoldbackMode.
 */
namespace VirtualControlPanel.Communications.Simulator.Models.DC
{
	public class GenesysPlusConfiguration
	{
		public int Cell { get; private set; }

		public bool AutoStart { get; set; }

		public double ProgrammingVoltage { get; set; }
		public double ProgrammingCurrent { get; set; }

		public double OVP { get; set; }

		public double UVL { get; set; }

		public bool UVP { get; set; }
		public double UVPDelay { get; set; }

		public string FoldbackMode { get; set; }
		public double FoldbackDelay { get; set; }

		public double Power { get; set; }

		public bool PowerState { get; set; }

		public double InternalResistance { get; set; }
		public bool InternalResistanceState { get; set; }

		public bool Relay1 { get; set; }
		public bool Relay2 { get; set; }

		public GenesysPlusConfiguration(int cell)
		{
			this.Cell = cell;
		}
	}
}
