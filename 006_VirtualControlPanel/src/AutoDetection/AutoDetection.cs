namespace AutoDetection
{
	/// <summary>
	/// Eight members, 0 to 7, the values a three-bit field can hold.
	/// </summary>
	internal enum Tribit
	{
		Value0 = 0,
		Value1 = 1,
		Value2 = 2,
		Value3 = 3,
		Value4 = 4,
		Value5 = 5,
		Value6 = 6,
		Value7 = 7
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
