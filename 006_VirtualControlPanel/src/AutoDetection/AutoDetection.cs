namespace AutoDetection
{
	/// <summary>
	/// The stage a scan is in: discovery, then one probing stage per interface; the reads and
	/// checks branch on it. Value1 is set nowhere.
	/// </summary>
	internal enum ScanStage
	{
		Discovery = 0,
		Value1 = 1,
		Lan = 2,
		Usb = 3,
		Rs = 4,
		Ieee = 5,
		EtherCat = 6,
		Modbus = 7
	}
	/// <summary>
	/// Sixteen members, 0 to 15; casting any other int still yields an unnamed value.
	/// </summary>
	internal enum Nibble
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
		Value7 = 7,
		Value8 = 8,
		Value9 = 9,
		Value10 = 10,
		Value11 = 11,
		Value12 = 12,
		Value13 = 13,
		Value14 = 14,
		Value15 = 15
	}
}
