/*
 * Chart time scales; each value is the number of milliseconds in one division, e.g.
 * MinutePerDivision = 60 × 1000 = 60000.
 */
namespace VirtualControlPanel.CrossPlatform.Enums {
	public enum ETimeScale {
		HundredMillePerDivision = 100,
		SeconedPerDivision = 1000,
		MinutePerDivision = 60000,
		HourPerDivision = 3600000
	}
}
