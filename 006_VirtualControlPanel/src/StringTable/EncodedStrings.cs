/*
 * Holds a fixed table of 119 strings packed back to back in one byte array, which is restored once
 * in place and then handed out lazily. The static constructor allocates the cache, fills the
 * 2451-byte array and XORs every byte with its own position and 170. Because that runs before any
 * static member is touched, every accessor sees only rewritten bytes. Each accessor names a fixed
 * slot, byte offset and byte count. On the first call LoadString turns that slice into a UTF-8
 * string and stores it in StringCache, and later calls return the stored object.
 */
using System.Runtime.InteropServices;

namespace StringTable
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class EncodedStrings
	{
		/// <summary>
		/// Concatenated bytes for all 119 entries, in slot order with no separators. The entries
		/// tile the array exactly: each offset equals the previous offset plus count, from 0 up to
		/// 2409 + 42 = 2451, the array length. Inserting or resizing an entry therefore shifts
		/// every later offset.
		/// </summary>
		internal static byte[] EncodedData;

		/// <summary>
		/// One slot per accessor, index 0 to 118. Null means not loaded yet, so the ?? in each
		/// accessor chooses between the stored object and a fresh load.
		/// </summary>
		internal static string[] StringCache;

		/// <summary>
		/// Builds the string for one slot from count bytes starting at offset, and stores it at
		/// index before returning it. A second call to the same accessor then finds a non-null slot
		/// and never reaches this method. The three arguments must match the layout in EncodedData.
		/// A wrong offset silently yields a different string, while a slice running past the array
		/// end makes GetString throw.
		/// </summary>
		private static string LoadString(int index, int offset, int count)
		{
			// Counts are bytes, not characters. A multi-byte UTF-8 sequence gives fewer chars than
			// count, and a sequence cut at a slice edge becomes a replacement character.
			string text = System.Text.Encoding.UTF8.GetString(EncodedData, offset, count);
			// GetString never returns null, so once this store happens the slot stays filled and
			// the accessor keeps returning this same object.
			StringCache[index] = text;
			return text;
		}

		/// <summary>
		/// Slot 0 is the first 6 bytes of EncodedData, offsets 0 through 5; each later slot starts
		/// where the one before it ends.
		/// </summary>
		public static string CachedString0()
		{
			return StringCache[0] ?? LoadString(0, 0, 6);
		}

		/// <summary>
		/// Starts at 0 + 6 = 6 and takes 7 bytes, so slot 2 begins at 13.
		/// </summary>
		public static string CachedString1()
		{
			return StringCache[1] ?? LoadString(1, 6, 7);
		}

		/// <summary>
		/// 41 bytes from 13 end at 53, leaving 54 as the offset of slot 3.
		/// </summary>
		public static string CachedString2()
		{
			return StringCache[2] ?? LoadString(2, 13, 41);
		}

		public static string CachedString3()
		{
			return StringCache[3] ?? LoadString(3, 54, 10);
		}

		/// <summary>
		/// A 2-byte slice at 64 and 65; slot 5 follows at 66.
		/// </summary>
		public static string CachedString4()
		{
			return StringCache[4] ?? LoadString(4, 64, 2);
		}

		public static string CachedString5()
		{
			return StringCache[5] ?? LoadString(5, 66, 34);
		}

		/// <summary>
		/// Single byte at 100, one of six one-byte entries (slots 6, 14, 51, 52, 97 and 98).
		/// </summary>
		public static string CachedString6()
		{
			return StringCache[6] ?? LoadString(6, 100, 1);
		}

		/// <summary>
		/// 38 bytes starting at 101 run to 138, so slot 8 opens at 139.
		/// </summary>
		public static string CachedString7()
		{
			return StringCache[7] ?? LoadString(7, 101, 38);
		}

		public static string CachedString8()
		{
			return StringCache[8] ?? LoadString(8, 139, 4);
		}

		public static string CachedString9()
		{
			return StringCache[9] ?? LoadString(9, 143, 7);
		}

		/// <summary>
		/// 150 + 36 = 186, the offset that slot 11 uses.
		/// </summary>
		public static string CachedString10()
		{
			return StringCache[10] ?? LoadString(10, 150, 36);
		}

		public static string CachedString11()
		{
			return StringCache[11] ?? LoadString(11, 186, 43);
		}

		public static string CachedString12()
		{
			return StringCache[12] ?? LoadString(12, 229, 17);
		}

		public static string CachedString13()
		{
			return StringCache[13] ?? LoadString(13, 246, 26);
		}

		/// <summary>
		/// Single byte at 272, directly after the 26 bytes of slot 13 that start at 246.
		/// </summary>
		public static string CachedString14()
		{
			return StringCache[14] ?? LoadString(14, 272, 1);
		}

		public static string CachedString15()
		{
			return StringCache[15] ?? LoadString(15, 273, 21);
		}

		public static string CachedString16()
		{
			return StringCache[16] ?? LoadString(16, 294, 20);
		}

		public static string CachedString17()
		{
			return StringCache[17] ?? LoadString(17, 314, 15);
		}

		public static string CachedString18()
		{
			return StringCache[18] ?? LoadString(18, 329, 15);
		}

		public static string CachedString19()
		{
			return StringCache[19] ?? LoadString(19, 344, 20);
		}

		/// <summary>
		/// 364 + 18 = 382 is where slot 21 starts.
		/// </summary>
		public static string CachedString20()
		{
			return StringCache[20] ?? LoadString(20, 364, 18);
		}

		public static string CachedString21()
		{
			return StringCache[21] ?? LoadString(21, 382, 21);
		}

		public static string CachedString22()
		{
			return StringCache[22] ?? LoadString(22, 403, 21);
		}

		public static string CachedString23()
		{
			return StringCache[23] ?? LoadString(23, 424, 16);
		}

		public static string CachedString24()
		{
			return StringCache[24] ?? LoadString(24, 440, 17);
		}

		/// <summary>
		/// 11 bytes from 457 close at 467; slot 26 opens at 468.
		/// </summary>
		public static string CachedString25()
		{
			return StringCache[25] ?? LoadString(25, 457, 11);
		}

		public static string CachedString26()
		{
			return StringCache[26] ?? LoadString(26, 468, 15);
		}

		public static string CachedString27()
		{
			return StringCache[27] ?? LoadString(27, 483, 13);
		}

		public static string CachedString28()
		{
			return StringCache[28] ?? LoadString(28, 496, 15);
		}

		public static string CachedString29()
		{
			return StringCache[29] ?? LoadString(29, 511, 14);
		}

		public static string CachedString30()
		{
			return StringCache[30] ?? LoadString(30, 525, 19);
		}

		public static string CachedString31()
		{
			return StringCache[31] ?? LoadString(31, 544, 18);
		}

		/// <summary>
		/// Slots 32 and 33 are both 28 bytes long: 562 + 28 = 590, then 590 + 28 = 618.
		/// </summary>
		public static string CachedString32()
		{
			return StringCache[32] ?? LoadString(32, 562, 28);
		}

		public static string CachedString33()
		{
			return StringCache[33] ?? LoadString(33, 590, 28);
		}

		public static string CachedString34()
		{
			return StringCache[34] ?? LoadString(34, 618, 29);
		}

		public static string CachedString35()
		{
			return StringCache[35] ?? LoadString(35, 647, 35);
		}

		public static string CachedString36()
		{
			return StringCache[36] ?? LoadString(36, 682, 34);
		}

		public static string CachedString37()
		{
			return StringCache[37] ?? LoadString(37, 716, 41);
		}

		public static string CachedString38()
		{
			return StringCache[38] ?? LoadString(38, 757, 10);
		}

		public static string CachedString39()
		{
			return StringCache[39] ?? LoadString(39, 767, 21);
		}

		/// <summary>
		/// 31 bytes from 788 end at 818; slot 41 takes the next 3 bytes, 819 to 821.
		/// </summary>
		public static string CachedString40()
		{
			return StringCache[40] ?? LoadString(40, 788, 31);
		}

		public static string CachedString41()
		{
			return StringCache[41] ?? LoadString(41, 819, 3);
		}

		/// <summary>
		/// 44 bytes from 822 reach 865, and slot 43 starts at 866.
		/// </summary>
		public static string CachedString42()
		{
			return StringCache[42] ?? LoadString(42, 822, 44);
		}

		public static string CachedString43()
		{
			return StringCache[43] ?? LoadString(43, 866, 31);
		}

		public static string CachedString44()
		{
			return StringCache[44] ?? LoadString(44, 897, 12);
		}

		public static string CachedString45()
		{
			return StringCache[45] ?? LoadString(45, 909, 8);
		}

		public static string CachedString46()
		{
			return StringCache[46] ?? LoadString(46, 917, 10);
		}

		public static string CachedString47()
		{
			return StringCache[47] ?? LoadString(47, 927, 18);
		}

		public static string CachedString48()
		{
			return StringCache[48] ?? LoadString(48, 945, 4);
		}

		public static string CachedString49()
		{
			return StringCache[49] ?? LoadString(49, 949, 3);
		}

		/// <summary>
		/// Bytes 952 and 953; the next two slots hold one byte each, at 954 and 955.
		/// </summary>
		public static string CachedString50()
		{
			return StringCache[50] ?? LoadString(50, 952, 2);
		}

		/// <summary>
		/// Byte 954 only.
		/// </summary>
		public static string CachedString51()
		{
			return StringCache[51] ?? LoadString(51, 954, 1);
		}

		/// <summary>
		/// Byte 955 only; slot 53 then takes 956 and 957.
		/// </summary>
		public static string CachedString52()
		{
			return StringCache[52] ?? LoadString(52, 955, 1);
		}

		public static string CachedString53()
		{
			return StringCache[53] ?? LoadString(53, 956, 2);
		}

		public static string CachedString54()
		{
			return StringCache[54] ?? LoadString(54, 958, 6);
		}

		/// <summary>
		/// Second of two adjacent 6-byte runs: 958 + 6 = 964 for this slot, and 964 + 6 = 970 for
		/// slot 56.
		/// </summary>
		public static string CachedString55()
		{
			return StringCache[55] ?? LoadString(55, 964, 6);
		}

		public static string CachedString56()
		{
			return StringCache[56] ?? LoadString(56, 970, 27);
		}

		public static string CachedString57()
		{
			return StringCache[57] ?? LoadString(57, 997, 21);
		}

		public static string CachedString58()
		{
			return StringCache[58] ?? LoadString(58, 1018, 18);
		}

		/// <summary>
		/// 1036 + 28 = 1064, the offset of slot 60.
		/// </summary>
		public static string CachedString59()
		{
			return StringCache[59] ?? LoadString(59, 1036, 28);
		}

		public static string CachedString60()
		{
			return StringCache[60] ?? LoadString(60, 1064, 18);
		}

		public static string CachedString61()
		{
			return StringCache[61] ?? LoadString(61, 1082, 14);
		}

		public static string CachedString62()
		{
			return StringCache[62] ?? LoadString(62, 1096, 35);
		}

		/// <summary>
		/// 7 bytes at 1131 through 1137; slot 64 starts at 1138.
		/// </summary>
		public static string CachedString63()
		{
			return StringCache[63] ?? LoadString(63, 1131, 7);
		}

		public static string CachedString64()
		{
			return StringCache[64] ?? LoadString(64, 1138, 9);
		}

		public static string CachedString65()
		{
			return StringCache[65] ?? LoadString(65, 1147, 16);
		}

		public static string CachedString66()
		{
			return StringCache[66] ?? LoadString(66, 1163, 18);
		}

		public static string CachedString67()
		{
			return StringCache[67] ?? LoadString(67, 1181, 16);
		}

		public static string CachedString68()
		{
			return StringCache[68] ?? LoadString(68, 1197, 10);
		}

		public static string CachedString69()
		{
			return StringCache[69] ?? LoadString(69, 1207, 26);
		}

		public static string CachedString70()
		{
			return StringCache[70] ?? LoadString(70, 1233, 13);
		}

		public static string CachedString71()
		{
			return StringCache[71] ?? LoadString(71, 1246, 21);
		}

		/// <summary>
		/// 35 bytes from 1267 end at 1301, so slot 73 starts at 1302.
		/// </summary>
		public static string CachedString72()
		{
			return StringCache[72] ?? LoadString(72, 1267, 35);
		}

		public static string CachedString73()
		{
			return StringCache[73] ?? LoadString(73, 1302, 29);
		}

		public static string CachedString74()
		{
			return StringCache[74] ?? LoadString(74, 1331, 25);
		}

		public static string CachedString75()
		{
			return StringCache[75] ?? LoadString(75, 1356, 35);
		}

		/// <summary>
		/// 4 bytes at 1391; slot 77 follows at 1395 with 5 bytes.
		/// </summary>
		public static string CachedString76()
		{
			return StringCache[76] ?? LoadString(76, 1391, 4);
		}

		public static string CachedString77()
		{
			return StringCache[77] ?? LoadString(77, 1395, 5);
		}

		public static string CachedString78()
		{
			return StringCache[78] ?? LoadString(78, 1400, 12);
		}

		public static string CachedString79()
		{
			return StringCache[79] ?? LoadString(79, 1412, 28);
		}

		public static string CachedString80()
		{
			return StringCache[80] ?? LoadString(80, 1440, 6);
		}

		/// <summary>
		/// 35 bytes from 1446 stop at 1480; slot 82 begins at 1481.
		/// </summary>
		public static string CachedString81()
		{
			return StringCache[81] ?? LoadString(81, 1446, 35);
		}

		public static string CachedString82()
		{
			return StringCache[82] ?? LoadString(82, 1481, 19);
		}

		public static string CachedString83()
		{
			return StringCache[83] ?? LoadString(83, 1500, 38);
		}

		public static string CachedString84()
		{
			return StringCache[84] ?? LoadString(84, 1538, 21);
		}

		public static string CachedString85()
		{
			return StringCache[85] ?? LoadString(85, 1559, 32);
		}

		public static string CachedString86()
		{
			return StringCache[86] ?? LoadString(86, 1591, 31);
		}

		public static string CachedString87()
		{
			return StringCache[87] ?? LoadString(87, 1622, 32);
		}

		public static string CachedString88()
		{
			return StringCache[88] ?? LoadString(88, 1654, 38);
		}

		public static string CachedString89()
		{
			return StringCache[89] ?? LoadString(89, 1692, 35);
		}

		public static string CachedString90()
		{
			return StringCache[90] ?? LoadString(90, 1727, 16);
		}

		/// <summary>
		/// 64 bytes from 1743; slot 93 also spans 64 bytes, from 1875.
		/// </summary>
		public static string CachedString91()
		{
			return StringCache[91] ?? LoadString(91, 1743, 64);
		}

		/// <summary>
		/// 68 bytes from 1807 end at 1874, the second longest entry.
		/// </summary>
		public static string CachedString92()
		{
			return StringCache[92] ?? LoadString(92, 1807, 68);
		}

		public static string CachedString93()
		{
			return StringCache[93] ?? LoadString(93, 1875, 64);
		}

		public static string CachedString94()
		{
			return StringCache[94] ?? LoadString(94, 1939, 32);
		}

		public static string CachedString95()
		{
			return StringCache[95] ?? LoadString(95, 1971, 10);
		}

		public static string CachedString96()
		{
			return StringCache[96] ?? LoadString(96, 1981, 8);
		}

		/// <summary>
		/// Byte 1989 only; slot 98 is the single byte 1990.
		/// </summary>
		public static string CachedString97()
		{
			return StringCache[97] ?? LoadString(97, 1989, 1);
		}

		public static string CachedString98()
		{
			return StringCache[98] ?? LoadString(98, 1990, 1);
		}

		/// <summary>
		/// Slots 99 and 100 are 4 bytes each: 1991 to 1994, then 1995 to 1998.
		/// </summary>
		public static string CachedString99()
		{
			return StringCache[99] ?? LoadString(99, 1991, 4);
		}

		public static string CachedString100()
		{
			return StringCache[100] ?? LoadString(100, 1995, 4);
		}

		public static string CachedString101()
		{
			return StringCache[101] ?? LoadString(101, 1999, 7);
		}

		public static string CachedString102()
		{
			return StringCache[102] ?? LoadString(102, 2006, 8);
		}

		public static string CachedString103()
		{
			return StringCache[103] ?? LoadString(103, 2014, 29);
		}

		/// <summary>
		/// First of four 2-byte slots (104 to 107), which together cover bytes 2043 through 2050.
		/// </summary>
		public static string CachedString104()
		{
			return StringCache[104] ?? LoadString(104, 2043, 2);
		}

		public static string CachedString105()
		{
			return StringCache[105] ?? LoadString(105, 2045, 2);
		}

		public static string CachedString106()
		{
			return StringCache[106] ?? LoadString(106, 2047, 2);
		}

		public static string CachedString107()
		{
			return StringCache[107] ?? LoadString(107, 2049, 2);
		}

		/// <summary>
		/// The longest entry, 74 bytes from 2051 to 2124.
		/// </summary>
		public static string CachedString108()
		{
			return StringCache[108] ?? LoadString(108, 2051, 74);
		}

		public static string CachedString109()
		{
			return StringCache[109] ?? LoadString(109, 2125, 36);
		}

		public static string CachedString110()
		{
			return StringCache[110] ?? LoadString(110, 2161, 23);
		}

		public static string CachedString111()
		{
			return StringCache[111] ?? LoadString(111, 2184, 27);
		}

		public static string CachedString112()
		{
			return StringCache[112] ?? LoadString(112, 2211, 20);
		}

		/// <summary>
		/// 2231 + 37 = 2268, the start of slot 114.
		/// </summary>
		public static string CachedString113()
		{
			return StringCache[113] ?? LoadString(113, 2231, 37);
		}

		public static string CachedString114()
		{
			return StringCache[114] ?? LoadString(114, 2268, 28);
		}

		public static string CachedString115()
		{
			return StringCache[115] ?? LoadString(115, 2296, 34);
		}

		/// <summary>
		/// 40 bytes from 2330 end at 2369; slot 117 opens at 2370.
		/// </summary>
		public static string CachedString116()
		{
			return StringCache[116] ?? LoadString(116, 2330, 40);
		}

		public static string CachedString117()
		{
			return StringCache[117] ?? LoadString(117, 2370, 39);
		}

		/// <summary>
		/// Final slot: 2409 + 42 = 2451, exactly EncodedData.Length. A new entry would start at
		/// 2451 and would need both the cache and the byte array enlarged.
		/// </summary>
		public static string CachedString118()
		{
			return StringCache[118] ?? LoadString(118, 2409, 42);
		}

		/// <summary>
		/// The runtime runs this only once, before the first access to any static member. That
		/// ordering guarantees the cache exists and the bytes are already rewritten before any
		/// accessor reaches LoadString.
		/// </summary>
		static EncodedStrings()
		{
			// 119 slots match accessors 0 to 118. An accessor with a higher slot index would throw
			// IndexOutOfRangeException until this size is raised.
			StringCache = new string[119];
			// These stored values are not the final UTF-8 bytes; the loop below changes each one
			// according to its position. Any added or moved byte must therefore be prepared for
			// the exact index it lands on.
			EncodedData = new byte[2451]
			{
				198, 202, 197, 203, 202, 206, 134, 196, 198, 205,
				159, 172, 172, 226, 214, 215, 213, 201, 152, 208,
				208, 159, 209, 216, 198, 219, 223, 213, 150, 240,
				209, 193, 203, 253, 233, 224, 226, 238, 238, 225,
				231, 196, 208, 200, 196, 195, 225, 243, 243, 248,
				253, 234, 164, 191, 245, 243, 225, 231, 170, 255,
				229, 242, 248, 181, 231, 225, 171, 155, 139, 142,
				152, 136, 194, 162, 149, 149, 137, 202, 160, 128,
				142, 158, 155, 141, 151, 144, 146, 221, 144, 146,
				131, 148, 214, 132, 151, 148, 164, 165, 173, 187,
				206, 137, 163, 184, 172, 167, 224, 186, 246, 186,
				228, 168, 187, 168, 172, 188, 172, 255, 184, 184,
				164, 186, 179, 180, 165, 247, 161, 166, 67, 69,
				79, 9, 120, 119, 101, 0, 19, 18, 26, 104,
				118, 29, 4, 9, 26, 114, 124, 119, 4, 31,
				122, 82, 71, 93, 84, 17, 77, 7, 73, 21,
				103, 106, 123, 125, 107, 125, 44, 105, 103, 117,
				105, 98, 99, 116, 36, 112, 105, 114, 118, 126,
				62, 114, 88, 83, 65, 41, 86, 126, 99, 121,
				112, 53, 17, 91, 21, 73, 3, 14, 31, 25,
				7, 17, 64, 5, 3, 17, 13, 6, 31, 8,
				88, 12, 13, 22, 18, 26, 82, 50, 34, 33,
				86, 20, 27, 24, 39, 42, 38, 45, 116, 26,
				63, 40, 48, 99, 38, 40, 42, 51, 54, 36,
				46, 50, 55, 55, 45, 101, 29, 49, 62, 115,
				17, 39, 55, 62, 56, 52, 200, 199, 205, 137,
				236, 206, 217, 201, 143, 241, 193, 213, 195, 212,
				158, 133, 150, 232, 221, 213, 219, 220, 200, 216,
				214, 147, 242, 208, 195, 211, 153, 231, 235, 255,
				237, 250, 180, 175, 223, 232, 238, 230, 227, 245,
				227, 227, 164, 228, 254, 255, 234, 252, 237, 236,
				249, 238, 168, 179, 220, 208, 216, 183, 253, 251,
				158, 142, 154, 143, 143, 140, 137, 215, 194, 182,
				179, 163, 198, 142, 138, 145, 159, 137, 158, 152,
				157, 154, 198, 221, 183, 135, 152, 148, 132, 180,
				181, 161, 234, 162, 166, 189, 171, 189, 170, 172,
				161, 166, 250, 225, 139, 168, 160, 167, 175, 168,
				248, 176, 176, 171, 185, 175, 180, 178, 179, 180,
				236, 247, 147, 133, 99, 105, 7, 96, 107, 106,
				105, 13, 75, 77, 84, 68, 84, 65, 69, 70,
				95, 1, 24, 107, 109, 13, 15, 15, 29, 7,
				8, 4, 22, 94, 90, 65, 111, 121, 110, 104,
				109, 106, 54, 45, 69, 70, 78, 68, 85, 94,
				87, 37, 105, 126, 106, 112, 123, 108, 38, 61,
				85, 86, 94, 84, 69, 78, 71, 62, 74, 24,
				13, 27, 7, 10, 31, 87, 66, 57, 75, 65,
				21, 2, 22, 12, 31, 8, 66, 89, 40, 39,
				53, 80, 67, 66, 80, 30, 6, 3, 29, 26,
				36, 113, 104, 36, 10, 1, 31, 109, 45, 51,
				52, 40, 41, 41, 126, 101, 9, 24, 8, 16,
				126, 19, 61, 51, 53, 38, 49, 54, 51, 109,
				116, 18, 239, 229, 136, 229, 207, 193, 203, 216,
				195, 196, 197, 155, 134, 245, 193, 194, 211, 200,
				204, 220, 204, 159, 240, 220, 220, 212, 197, 208,
				209, 210, 142, 149, 217, 207, 199, 166, 222, 203,
				195, 173, 206, 226, 238, 230, 243, 230, 227, 224,
				160, 187, 203, 237, 255, 237, 232, 189, 211, 230,
				228, 254, 187, 211, 241, 225, 143, 136, 156, 128,
				129, 129, 204, 157, 144, 140, 131, 132, 149, 148,
				162, 138, 143, 149, 156, 217, 138, 144, 136, 156,
				158, 211, 139, 193, 139, 215, 184, 180, 132, 235,
				172, 172, 184, 166, 175, 168, 177, 249, 134, 174,
				179, 169, 160, 229, 174, 180, 172, 184, 178, 255,
				167, 237, 175, 243, 133, 130, 148, 247, 176, 176,
				92, 66, 75, 76, 93, 21, 12, 107, 77, 86,
				78, 69, 6, 83, 75, 81, 91, 87, 24, 66,
				14, 66, 28, 111, 97, 1, 3, 3, 25, 3,
				12, 0, 42, 111, 109, 127, 103, 108, 105, 126,
				56, 35, 70, 110, 115, 105, 96, 37, 110, 116,
				108, 120, 114, 63, 103, 45, 111, 51, 87, 65,
				95, 85, 59, 92, 47, 46, 45, 73, 10, 10,
				26, 4, 1, 6, 19, 91, 32, 8, 17, 11,
				30, 91, 12, 22, 10, 30, 16, 93, 9, 67,
				13, 81, 51, 35, 28, 16, 56, 8, 9, 29,
				110, 34, 45, 62, 54, 38, 50, 97, 34, 34,
				50, 44, 57, 62, 43, 99, 126, 22, 50, 41,
				55, 33, 54, 48, 53, 50, 116, 117, 221, 194,
				220, 193, 142, 219, 196, 200, 130, 194, 196, 197,
				212, 194, 215, 214, 223, 200, 130, 153, 248, 208,
				201, 211, 214, 147, 196, 222, 194, 214, 216, 149,
				241, 187, 245, 169, 195, 224, 232, 239, 247, 240,
				160, 229, 227, 241, 237, 230, 255, 232, 162, 208,
				206, 165, 210, 242, 230, 251, 249, 255, 241, 183,
				224, 250, 202, 152, 139, 136, 128, 195, 204, 128,
				131, 144, 148, 132, 148, 199, 128, 128, 140, 146,
				155, 156, 141, 223, 157, 143, 151, 157, 215, 133,
				214, 145, 155, 128, 164, 175, 137, 188, 186, 160,
				225, 137, 167, 183, 165, 162, 178, 174, 171, 171,
				250, 171, 170, 182, 189, 186, 175, 174, 242, 181,
				185, 191, 191, 164, 188, 176, 78, 66, 70, 90,
				90, 21, 66, 94, 71, 79, 31, 44, 44, 102,
				64, 65, 72, 94, 75, 74, 30, 31, 78, 88,
				65, 67, 95, 95, 82, 82, 80, 21, 108, 106,
				97, 101, 107, 107, 44, 121, 109, 35, 114, 100,
				117, 119, 107, 107, 126, 122, 124, 107, 62, 80,
				87, 16, 37, 34, 35, 32, 35, 39, 125, 113,
				4, 84, 101, 99, 28, 10, 26, 82, 111, 105,
				35, 20, 20, 21, 1, 11, 14, 91, 11, 26,
				31, 17, 92, 31, 11, 83, 29, 16, 5, 3,
				17, 7, 106, 2, 24, 115, 110, 28, 57, 46,
				33, 38, 37, 37, 35, 35, 100, 49, 53, 123,
				59, 54, 48, 49, 57, 62, 38, 115, 19, 62,
				56, 57, 49, 54, 222, 194, 199, 199, 142, 198,
				223, 141, 205, 211, 197, 207, 242, 213, 221, 204,
				212, 220, 152, 205, 209, 159, 219, 216, 198, 147,
				221, 208, 197, 195, 209, 199, 170, 234, 236, 237,
				252, 234, 255, 254, 207, 226, 243, 245, 227, 245,
				164, 228, 254, 255, 234, 252, 237, 236, 188, 244,
				225, 179, 199, 227, 255, 227, 241, 181, 139, 143,
				140, 155, 139, 156, 159, 205, 194, 151, 143, 193,
				135, 132, 144, 140, 140, 158, 216, 141, 150, 154,
				220, 148, 156, 154, 132, 152, 151, 155, 212, 133,
				165, 188, 173, 187, 238, 188, 185, 189, 178, 175,
				185, 135, 175, 169, 173, 182, 178, 251, 248, 170,
				189, 190, 178, 179, 187, 189, 183, 149, 191, 164,
				183, 186, 68, 69, 77, 74, 90, 15, 74, 95,
				77, 78, 0, 103, 71, 78, 72, 64, 94, 27,
				76, 86, 30, 92, 83, 83, 92, 86, 83, 69,
				22, 100, 87, 84, 100, 101, 97, 103, 105, 47,
				106, 108, 107, 111, 101, 101, 60, 39, 44, 99,
				115, 117, 121, 117, 114, 102, 53, 78, 102, 114,
				98, 101, 127, 121, 115, 53, 25, 8, 9, 7,
				78, 25, 5, 12, 66, 38, 20, 9, 3, 21,
				39, 36, 46, 40, 12, 22, 14, 95, 15, 30,
				19, 29, 30, 24, 24, 16, 55, 0, 56, 57,
				45, 39, 58, 111, 63, 46, 35, 45, 96, 35,
				63, 103, 10, 12, 25, 97, 120, 13, 44, 38,
				53, 51, 53, 115, 36, 62, 118, 52, 59, 59,
				196, 206, 203, 221, 142, 234, 216, 197, 199, 209,
				227, 224, 242, 135, 197, 193, 222, 201, 221, 202,
				205, 159, 239, 200, 209, 208, 213, 212, 210, 210,
				208, 149, 254, 228, 168, 234, 225, 225, 226, 232,
				225, 247, 160, 224, 226, 227, 246, 224, 233, 232,
				184, 218, 242, 240, 239, 248, 178, 214, 228, 249,
				243, 229, 215, 212, 190, 203, 139, 134, 128, 129,
				137, 142, 150, 138, 143, 143, 178, 149, 157, 140,
				148, 156, 216, 141, 145, 223, 155, 152, 134, 211,
				185, 181, 184, 215, 146, 135, 165, 166, 232, 189,
				166, 170, 236, 172, 166, 167, 178, 164, 181, 180,
				228, 253, 235, 226, 238, 144, 154, 145, 230, 253,
				147, 183, 180, 241, 183, 179, 176, 167, 79, 88,
				91, 9, 14, 91, 67, 13, 86, 75, 69, 1,
				69, 82, 86, 87, 95, 85, 76, 25, 83, 74,
				80, 73, 91, 30, 84, 67, 89, 71, 20, 29,
				35, 43, 100, 96, 125, 123, 74, 108, 107, 111,
				101, 101, 38, 115, 107, 37, 125, 126, 108, 57,
				87, 91, 82, 61, 116, 97, 127, 124, 54, 99,
				124, 112, 74, 10, 12, 13, 28, 10, 31, 30,
				66, 34, 4, 5, 20, 2, 23, 22, 31, 8,
				88, 13, 17, 95, 15, 30, 19, 29, 74, 81,
				48, 24, 1, 27, 46, 107, 51, 121, 51, 111,
				40, 40, 52, 42, 35, 36, 53, 103, 51, 44,
				46, 51, 120, 45, 54, 58, 124, 48, 51, 32,
				36, 52, 36, 119, 47, 100, 215, 145, 211, 153,
				211, 149, 140, 214, 147, 222, 140, 129, 199, 195,
				192, 215, 223, 200, 203, 153, 197, 141, 193, 238,
				198, 210, 194, 197, 223, 217, 211, 149, 199, 254,
				228, 253, 231, 162, 200, 255, 237, 243, 160, 242,
				229, 230, 234, 165, 236, 242, 249, 185, 210, 222,
				210, 206, 230, 242, 226, 229, 255, 249, 243, 181,
				167, 158, 132, 157, 135, 194, 168, 159, 141, 147,
				192, 146, 133, 134, 138, 197, 140, 146, 153, 217,
				172, 172, 175, 137, 147, 129, 132, 152, 152, 144,
				212, 184, 191, 167, 188, 160, 227, 139, 190, 162,
				178, 227, 179, 162, 167, 169, 228, 179, 179, 186,
				248, 140, 141, 157, 143, 169, 179, 161, 164, 184,
				184, 176, 244, 152, 95, 71, 92, 64, 3, 107,
				94, 66, 82, 3, 83, 66, 71, 73, 4, 83,
				83, 90, 24, 126, 110, 118, 126, 18, 123, 118,
				117, 116, 101, 67, 85, 71, 126, 98, 102, 110,
				46, 66, 121, 97, 118, 106, 45, 69, 116, 104,
				116, 37, 105, 120, 121, 119, 62, 105, 117, 124,
				50, 94, 127, 117, 116, 98, 103, 66, 24, 4,
				6, 14, 78, 6, 2, 25, 7, 17, 6, 0,
				5, 2, 68, 49, 8, 2, 17, 23, 25, 95,
				8, 18, 82, 16, 2, 20, 23, 3, 17, 85,
				36, 46, 63, 105, 42, 42, 58, 36, 33, 38,
				96, 39, 41, 53, 100, 49, 50, 62, 120, 56,
				58, 59, 46, 56, 33, 32, 112, 42, 102, 42,
				116, 34, 195, 223, 192, 137, 218, 199, 201, 141,
				235, 231, 238, 155, 221, 150, 217, 235, 223, 204,
				152, 221, 219, 201, 213, 222, 215, 147, 214, 222,
				196, 151, 192, 221, 239, 171, 233, 237, 234, 253,
				233, 254, 241, 163, 251, 177, 251, 167, 243, 236,
				238, 243, 184, 237, 246, 250, 188, 212, 214, 221,
				170, 234, 167, 234, 180, 246, 152, 142, 137, 157,
				139, 139, 204, 158, 151, 128, 131, 132, 149, 148,
				130, 144, 150, 151, 129, 191, 159, 150, 144, 152,
				150, 211, 132, 158, 214, 148, 134, 144, 171, 191,
				173, 233, 160, 170, 187, 237, 166, 166, 182, 168,
				165, 162, 228, 163, 181, 169, 248, 173, 182, 186,
				252, 188, 182, 183, 162, 180, 165, 164, 244, 174,
				26, 86, 8, 94, 71, 91, 68, 13, 86, 75,
				69, 1, 111, 99, 106, 31, 65, 10, 69, 127,
				95, 86, 80, 88, 86, 19, 68, 94, 22, 80,
				81, 65, 42, 89, 77, 95, 46, 105, 126, 98,
				111, 35, 116, 105, 99, 39, 77, 65, 84, 33,
				56, 41, 102, 47, 44, 91, 84, 35, 32, 87,
				80, 80, 113, 123, 15, 24, 17, 26, 69, 71,
				69, 95, 87, 83, 84, 55, 47, 35, 59, 38,
				27, 11, 12, 16, 17, 17, 56, 24, 4, 26,
				19, 20, 63, 51, 39, 16, 38, 46, 43, 61,
				110, 101, 108, 11, 48, 44, 45, 97, 17, 46,
				42, 118, 104, 4, 8, 55, 14, 26, 50, 41,
				59, 39, 41, 9, 100, 103, 100, 100, 147, 237,
				145, 239, 207, 198, 192, 200, 198, 131, 212, 206,
				134, 192, 193, 209, 154, 218, 206, 216, 215, 211,
				221, 223, 222, 214, 144, 213, 211, 193, 221, 214,
				239, 248, 168, 252, 253, 230, 226, 234, 162, 194,
				210, 209, 166, 228, 235, 232, 247, 250, 246, 253,
				190, 232, 245, 233, 250, 179, 228, 249, 243, 183,
				241, 231, 152, 132, 154, 201, 131, 138, 159, 158,
				131, 132, 133, 219, 198, 164, 150, 128, 155, 143,
				157, 217, 191, 138, 136, 146, 223, 183, 149, 133,
				147, 148, 128, 156, 165, 165, 232, 133, 167, 161,
				169, 172, 176, 227, 179, 162, 167, 169, 170, 160,
				168, 136, 172, 184, 172, 171, 252, 174, 177, 178,
				190, 191, 191, 185, 179, 245, 75, 79, 76, 91,
				75, 92, 95, 13, 97, 86, 82, 83, 67, 73,
				80, 5, 73, 88, 89, 87, 30, 93, 69, 29,
				95, 82, 67, 69, 83, 69, 20, 103, 89, 49,
				40, 41, 121, 102, 120, 101, 34, 119, 104, 100,
				38, 101, 101, 112, 126, 54, 106, 120, 106, 122,
				60, 61, 123, 96, 48, 114, 99, 100, 96, 122,
				7, 71, 72, 30, 7, 3, 0, 77, 0, 6,
				64, 19, 3, 10, 11, 19, 31, 31, 88, 31,
				12, 16, 17, 93, 30, 26, 3, 5, 53, 2,
				6, 7, 47, 37, 60, 105, 61, 44, 45, 35,
				98, 33, 57, 97, 43, 38, 55, 49, 63, 41,
				120, 12, 13, 29, 102, 125, 17, 38, 34, 35,
				51, 57, 32, 117, 217, 200, 201, 199, 142, 205,
				213, 141, 207, 194, 211, 213, 195, 213, 132, 226,
				234, 242, 250, 150, 247, 250, 249, 248, 136, 147,
				243, 196, 196, 197, 209, 219, 254, 171, 235, 225,
				239, 230, 226, 173, 240, 230, 243, 241, 233, 233,
				224, 224, 254, 187, 236, 246, 190, 204, 223, 205,
				219, 179, 252, 240, 248, 240, 225, 244, 141, 142,
				171, 156, 156, 157, 137, 131, 150, 195, 131, 137,
				135, 142, 138, 197, 136, 158, 139, 137, 145, 145,
				152, 152, 150, 211, 132, 158, 214, 176, 177, 187,
				234, 167, 169, 167, 169, 186, 173, 170, 167, 128,
				181, 179, 180, 162, 170, 177, 250, 184, 176, 184,
				183, 177, 252, 175, 183, 160, 160, 190, 184, 179,
				177, 177, 10, 95, 71, 9, 99, 64, 72, 79,
				87, 80, 0, 83, 67, 64, 77, 86, 78, 94,
				74
			};
			// Walks the whole array once, so all 2451 bytes are rewritten before any slice is
			// read.
			for (int index = 0; index < EncodedData.Length; index++)
			{
				// XOR with the int index keeps only its low 8 bits after the cast to byte, so
				// positions 0 and 256 share a mask. For example, index 300 has low byte 44, and 44
				// ^ 170 = 134. Applying the same XOR a second time would restore the stored
				// values, so the loop must run exactly once.
				EncodedData[index] = (byte)(EncodedData[index] ^ index ^ 170);
			}
		}
	}
}
