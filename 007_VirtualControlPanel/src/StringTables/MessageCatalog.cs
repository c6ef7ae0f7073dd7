/*
 * Holds 69 text entries packed into one byte array and turns each into a string on first use. The
 * static constructor allocates the cache and reverses a per-byte XOR over the whole array. Each
 * public accessor then returns its cached string or calls Decode with a fixed index, byte offset
 * and byte length. Decode converts that slice with UTF-8 and stores the result, so later calls for
 * the same index skip decoding. The slices lie end to end: each offset is the previous offset plus
 * the previous length, from 0 up to byte 1845.
 */
using System.Runtime.InteropServices;

namespace StringTables
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class MessageCatalog
    {
        /// <summary>
        /// Created by the static constructor and rewritten in place by its XOR loop. The accessors
        /// read byte ranges from it only after that loop has run, because the runtime finishes the
        /// static constructor before any static member is used.
        /// </summary>
        internal static byte[] EncodedBytes;

        /// <summary>
        /// Has one slot per accessor, indices 0 to 68. A null slot means the entry has not been
        /// decoded yet, which is why each accessor tests with the null-coalescing operator instead
        /// of a separate flag.
        /// </summary>
        internal static string[] CachedStrings;

        /// <summary>
        /// Reads length bytes starting at offset, not characters, so a slice that holds multi-byte
        /// UTF-8 sequences yields a string shorter than length. The result is written to
        /// CachedStrings[index] before it is returned, and that store is what lets the next call
        /// skip decoding. An offset or length outside EncodedBytes makes GetString throw before the
        /// assignment, so nothing is cached in that case.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string text = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length);
            CachedStrings[index] = text;
            return text;
        }

        /// <summary>
        /// The first entry covers bytes 0 to 23. The index passed to Decode must match the slot
        /// tested on the left. Otherwise the decoded text is stored in another accessor's slot and
        /// this slot stays null.
        /// </summary>
        public static string ResourceText00()
        {
            // Any non-null value already in slot 0 is returned as is, without reading
            // EncodedBytes.
            return CachedStrings[0] ?? Decode(0, 0, 24);
        }

        public static string ResourceText01()
        {
            // Covers bytes 24 to 34. Offset 24 is where entry 0 ends (0 + 24), and 24 + 11 = 35 is
            // the offset of entry 2.
            return CachedStrings[1] ?? Decode(1, 24, 11);
        }

        public static string ResourceText02()
        {
            return CachedStrings[2] ?? Decode(2, 35, 4);
        }

        public static string ResourceText03()
        {
            return CachedStrings[3] ?? Decode(3, 39, 13);
        }

        public static string ResourceText04()
        {
            // The shortest slice, 2 bytes at offsets 52 and 53, so the string has at most 2
            // characters.
            return CachedStrings[4] ?? Decode(4, 52, 2);
        }

        public static string ResourceText05()
        {
            return CachedStrings[5] ?? Decode(5, 54, 3);
        }

        public static string ResourceText06()
        {
            return CachedStrings[6] ?? Decode(6, 57, 12);
        }

        public static string ResourceText07()
        {
            return CachedStrings[7] ?? Decode(7, 69, 4);
        }

        public static string ResourceText08()
        {
            // Takes 38 bytes from offset 73, covering bytes 73 to 110, so entry 9 starts at 111.
            return CachedStrings[8] ?? Decode(8, 73, 38);
        }

        public static string ResourceText09()
        {
            return CachedStrings[9] ?? Decode(9, 111, 5);
        }

        public static string ResourceText10()
        {
            return CachedStrings[10] ?? Decode(10, 116, 10);
        }

        public static string ResourceText11()
        {
            return CachedStrings[11] ?? Decode(11, 126, 5);
        }

        public static string ResourceText12()
        {
            // Takes 19 bytes from 131, covering bytes 131 to 149, and entry 13 continues at 150.
            return CachedStrings[12] ?? Decode(12, 131, 19);
        }

        public static string ResourceText13()
        {
            return CachedStrings[13] ?? Decode(13, 150, 20);
        }

        public static string ResourceText14()
        {
            return CachedStrings[14] ?? Decode(14, 170, 16);
        }

        public static string ResourceText15()
        {
            return CachedStrings[15] ?? Decode(15, 186, 36);
        }

        public static string ResourceText16()
        {
            return CachedStrings[16] ?? Decode(16, 222, 18);
        }

        public static string ResourceText17()
        {
            // Spans bytes 240 to 258, which crosses index 256. At that point the index part of the
            // XOR mask wraps back to 0, because the cast to byte keeps only the low 8 bits.
            return CachedStrings[17] ?? Decode(17, 240, 19);
        }

        public static string ResourceText18()
        {
            return CachedStrings[18] ?? Decode(18, 259, 18);
        }

        public static string ResourceText19()
        {
            return CachedStrings[19] ?? Decode(19, 277, 14);
        }

        public static string ResourceText20()
        {
            // Takes 30 bytes from 291, covering bytes 291 to 320, and entry 21 begins at 321.
            return CachedStrings[20] ?? Decode(20, 291, 30);
        }

        public static string ResourceText21()
        {
            return CachedStrings[21] ?? Decode(21, 321, 27);
        }

        public static string ResourceText22()
        {
            return CachedStrings[22] ?? Decode(22, 348, 20);
        }

        public static string ResourceText23()
        {
            return CachedStrings[23] ?? Decode(23, 368, 31);
        }

        public static string ResourceText24()
        {
            return CachedStrings[24] ?? Decode(24, 399, 20);
        }

        public static string ResourceText25()
        {
            return CachedStrings[25] ?? Decode(25, 419, 34);
        }

        public static string ResourceText26()
        {
            return CachedStrings[26] ?? Decode(26, 453, 27);
        }

        public static string ResourceText27()
        {
            return CachedStrings[27] ?? Decode(27, 480, 37);
        }

        public static string ResourceText28()
        {
            return CachedStrings[28] ?? Decode(28, 517, 34);
        }

        public static string ResourceText29()
        {
            return CachedStrings[29] ?? Decode(29, 551, 27);
        }

        public static string ResourceText30()
        {
            return CachedStrings[30] ?? Decode(30, 578, 38);
        }

        public static string ResourceText31()
        {
            return CachedStrings[31] ?? Decode(31, 616, 31);
        }

        public static string ResourceText32()
        {
            return CachedStrings[32] ?? Decode(32, 647, 38);
        }

        public static string ResourceText33()
        {
            return CachedStrings[33] ?? Decode(33, 685, 31);
        }

        public static string ResourceText34()
        {
            // Takes 47 bytes from 716, and 716 + 47 = 763 is the offset used by entry 35.
            return CachedStrings[34] ?? Decode(34, 716, 47);
        }

        public static string ResourceText35()
        {
            return CachedStrings[35] ?? Decode(35, 763, 30);
        }

        public static string ResourceText36()
        {
            // The second-longest slice, 58 bytes covering offsets 793 to 850.
            return CachedStrings[36] ?? Decode(36, 793, 58);
        }

        public static string ResourceText37()
        {
            return CachedStrings[37] ?? Decode(37, 851, 41);
        }

        public static string ResourceText38()
        {
            return CachedStrings[38] ?? Decode(38, 892, 46);
        }

        public static string ResourceText39()
        {
            return CachedStrings[39] ?? Decode(39, 938, 32);
        }

        public static string ResourceText40()
        {
            return CachedStrings[40] ?? Decode(40, 970, 50);
        }

        public static string ResourceText41()
        {
            return CachedStrings[41] ?? Decode(41, 1020, 36);
        }

        public static string ResourceText42()
        {
            return CachedStrings[42] ?? Decode(42, 1056, 49);
        }

        public static string ResourceText43()
        {
            return CachedStrings[43] ?? Decode(43, 1105, 35);
        }

        public static string ResourceText44()
        {
            // Takes 10 bytes, 1140 to 1149, which is much shorter than its neighbours of 35 and 43
            // bytes.
            return CachedStrings[44] ?? Decode(44, 1140, 10);
        }

        public static string ResourceText45()
        {
            return CachedStrings[45] ?? Decode(45, 1150, 43);
        }

        public static string ResourceText46()
        {
            return CachedStrings[46] ?? Decode(46, 1193, 31);
        }

        public static string ResourceText47()
        {
            return CachedStrings[47] ?? Decode(47, 1224, 46);
        }

        public static string ResourceText48()
        {
            return CachedStrings[48] ?? Decode(48, 1270, 34);
        }

        public static string ResourceText49()
        {
            // The longest slice, 59 bytes covering offsets 1304 to 1362.
            return CachedStrings[49] ?? Decode(49, 1304, 59);
        }

        public static string ResourceText50()
        {
            return CachedStrings[50] ?? Decode(50, 1363, 36);
        }

        public static string ResourceText51()
        {
            return CachedStrings[51] ?? Decode(51, 1399, 48);
        }

        public static string ResourceText52()
        {
            return CachedStrings[52] ?? Decode(52, 1447, 19);
        }

        public static string ResourceText53()
        {
            return CachedStrings[53] ?? Decode(53, 1466, 30);
        }

        public static string ResourceText54()
        {
            return CachedStrings[54] ?? Decode(54, 1496, 49);
        }

        public static string ResourceText55()
        {
            return CachedStrings[55] ?? Decode(55, 1545, 31);
        }

        public static string ResourceText56()
        {
            return CachedStrings[56] ?? Decode(56, 1576, 55);
        }

        public static string ResourceText57()
        {
            return CachedStrings[57] ?? Decode(57, 1631, 37);
        }

        public static string ResourceText58()
        {
            return CachedStrings[58] ?? Decode(58, 1668, 37);
        }

        public static string ResourceText59()
        {
            return CachedStrings[59] ?? Decode(59, 1705, 56);
        }

        public static string ResourceText60()
        {
            // Entries 60 to 66 are short slices of 3 to 9 bytes. This one is 8 bytes, covering
            // 1761 to 1768.
            return CachedStrings[60] ?? Decode(60, 1761, 8);
        }

        public static string ResourceText61()
        {
            return CachedStrings[61] ?? Decode(61, 1769, 9);
        }

        public static string ResourceText62()
        {
            return CachedStrings[62] ?? Decode(62, 1778, 6);
        }

        public static string ResourceText63()
        {
            return CachedStrings[63] ?? Decode(63, 1784, 9);
        }

        public static string ResourceText64()
        {
            return CachedStrings[64] ?? Decode(64, 1793, 9);
        }

        public static string ResourceText65()
        {
            // Takes 3 bytes at 1802 to 1804. Entries 65 and 66 have the same length but different
            // offsets, so they decode separate byte ranges.
            return CachedStrings[65] ?? Decode(65, 1802, 3);
        }

        public static string ResourceText66()
        {
            return CachedStrings[66] ?? Decode(66, 1805, 3);
        }

        public static string ResourceText67()
        {
            return CachedStrings[67] ?? Decode(67, 1808, 25);
        }

        public static string ResourceText68()
        {
            // The last entry, 12 bytes from 1833 to 1844. A new entry would start at offset 1845
            // and would need a 70th cache slot.
            return CachedStrings[68] ?? Decode(68, 1833, 12);
        }

        /// <summary>
        /// Runs once, before the first access to any static member of the class. CachedStrings must
        /// be allocated before any accessor runs, because the ?? test would throw on a null array.
        /// The XOR loop must also finish before Decode reads bytes, and the static-constructor rule
        /// guarantees that order.
        /// </summary>
        static MessageCatalog()
        {
            // Creates 69 slots, one for each accessor from ResourceText00 to ResourceText68. A new
            // string array starts with every element null, which marks every entry as not yet
            // decoded.
            CachedStrings = new string[69];
            // The literal bytes are stored masked and become the UTF-8 input for Decode only after
            // the loop below.
            EncodedBytes = new byte[]{
                209, 208, 136, 218, 142, 146, 140, 214, 146, 222, 140, 129, 200, 210, 201, 133, 135, 155, 195,
                136, 195, 159, 193, 192, 211, 215, 212, 145, 216, 210, 195, 149, 225, 238, 241, 194, 235, 246, 172,
                173, 173, 163, 198, 224, 239, 235, 225, 225, 186, 239, 247, 185, 164, 191, 188, 178, 178, 179, 227,
                228, 245, 244, 241, 240, 142, 142, 140, 211, 206, 157, 137, 140, 134, 128, 143, 148, 138, 131, 138,
                194, 142, 219, 158, 144, 144, 155, 220, 144, 147, 135, 147, 153, 214, 148, 152, 156, 175, 165, 188,
                233, 168, 160, 190, 237, 182, 171, 165, 225, 173, 162, 189, 178, 168, 178, 172, 188, 149, 186, 185,
                173, 242, 146, 188, 184, 160, 178, 178, 185, 95, 88, 64, 78, 75, 91, 12, 67, 87, 78, 66, 68, 84, 7,
                75, 67, 26, 89, 65, 77, 91, 76, 95, 81, 93, 64, 85, 17, 66, 95, 81, 21, 105, 100, 102, 103, 107, 108,
                120, 100, 109, 109, 99, 109, 105, 116, 97, 37, 121, 116, 118, 119, 123, 124, 104, 116, 125, 125, 115,
                121, 115, 116, 127, 53, 29, 3, 13, 29, 6, 10, 30, 77, 22, 11, 5, 65, 5, 8, 10, 11, 31, 24, 12, 16,
                17, 17, 92, 20, 1, 83, 31, 1, 19, 25, 23, 26, 36, 37, 45, 42, 58, 38, 35, 35, 98, 42, 51, 97, 41, 55,
                33, 43, 57, 52, 54, 55, 59, 60, 40, 52, 61, 61, 112, 56, 37, 119, 55, 57, 197, 216, 205, 218, 203,
                219, 140, 217, 202, 198, 128, 194, 201, 201, 202, 192, 217, 207, 209, 214, 208, 216, 217, 201, 146,
                208, 223, 223, 216, 210, 215, 193, 227, 228, 230, 250, 235, 251, 172, 239, 227, 246, 228, 161, 244,
                230, 240, 224, 186, 239, 247, 185, 229, 175, 225, 189, 225, 230, 243, 242, 243, 242, 240, 240, 142,
                152, 141, 157, 206, 141, 141, 152, 134, 195, 146, 128, 146, 130, 196, 145, 149, 219, 131, 201, 131,
                223, 154, 156, 155, 159, 149, 149, 133, 146, 128, 213, 168, 170, 189, 173, 238, 189, 173, 185, 167,
                227, 166, 160, 175, 171, 161, 161, 189, 190, 172, 249, 170, 183, 185, 253, 176, 178, 165, 181, 246,
                165, 181, 161, 79, 11, 83, 25, 83, 15, 95, 88, 65, 64, 69, 68, 66, 66, 64, 66, 95, 79, 24, 91, 95,
                74, 88, 29, 64, 82, 68, 84, 22, 81, 85, 92, 102, 110, 108, 110, 107, 123, 44, 72, 118, 107, 101, 115,
                69, 70, 80, 37, 123, 127, 124, 107, 123, 108, 111, 61, 105, 35, 109, 49, 101, 98, 119, 118, 15, 14,
                12, 12, 10, 8, 9, 25, 66, 38, 20, 9, 3, 21, 39, 36, 46, 91, 25, 29, 26, 13, 25, 14, 1, 83, 22, 16,
                31, 27, 17, 17, 57, 46, 60, 105, 11, 59, 36, 40, 48, 0, 1, 21, 102, 38, 32, 33, 40, 62, 43, 42, 126,
                43, 51, 125, 41, 99, 45, 113, 37, 34, 55, 54, 207, 206, 204, 204, 202, 220, 201, 217, 130, 230, 212,
                201, 195, 213, 231, 228, 238, 155, 217, 221, 218, 205, 217, 206, 193, 147, 196, 222, 150, 204, 132,
                200, 170, 237, 233, 224, 226, 234, 232, 254, 231, 247, 160, 196, 242, 239, 225, 247, 217, 218, 204,
                185, 255, 251, 248, 239, 247, 224, 227, 177, 240, 246, 253, 249, 143, 143, 155, 140, 154, 207, 169,
                153, 138, 134, 146, 162, 167, 179, 196, 182, 150, 154, 142, 156, 222, 172, 136, 156, 134, 150, 208,
                138, 198, 138, 212, 134, 191, 168, 171, 172, 171, 171, 169, 169, 177, 166, 180, 225, 131, 179, 172,
                160, 168, 152, 153, 141, 254, 140, 176, 188, 164, 182, 240, 130, 162, 182, 160, 176, 10, 77, 73, 64,
                66, 74, 72, 74, 71, 87, 0, 100, 82, 79, 65, 87, 121, 122, 108, 25, 109, 83, 93, 75, 87, 19, 99, 69,
                87, 67, 81, 21, 113, 59, 117, 41, 125, 122, 111, 110, 103, 102, 100, 100, 98, 96, 97, 113, 58, 94,
                108, 113, 123, 109, 95, 92, 70, 51, 67, 125, 119, 97, 113, 53, 57, 31, 9, 29, 11, 79, 10, 12, 11, 15,
                5, 5, 20, 2, 7, 10, 20, 29, 17, 30, 94, 58, 8, 21, 23, 1, 51, 48, 34, 87, 39, 25, 43, 61, 45, 105,
                61, 58, 47, 46, 39, 38, 36, 36, 34, 107, 100, 54, 46, 58, 44, 60, 126, 54, 47, 125, 41, 99, 45, 35,
                51, 52, 59, 59, 204, 194, 207, 137, 235, 219, 196, 200, 208, 224, 225, 245, 134, 244, 200, 196, 204,
                222, 152, 223, 223, 214, 208, 216, 214, 242, 198, 208, 223, 219, 213, 215, 230, 238, 168, 232, 234,
                235, 254, 232, 241, 240, 229, 242, 166, 194, 240, 237, 255, 233, 219, 216, 202, 191, 207, 241, 243,
                229, 245, 177, 229, 226, 247, 246, 143, 142, 140, 140, 138, 195, 204, 158, 150, 130, 148, 132, 198,
                142, 151, 197, 129, 203, 133, 184, 136, 158, 149, 145, 147, 145, 156, 148, 214, 150, 144, 145, 184,
                174, 187, 186, 171, 188, 236, 136, 182, 171, 165, 179, 133, 134, 144, 229, 137, 183, 185, 175, 187,
                255, 186, 188, 187, 191, 181, 181, 146, 178, 162, 188, 73, 78, 102, 72, 67, 74, 12, 104, 86, 75, 69,
                83, 101, 102, 112, 5, 105, 87, 89, 79, 91, 31, 79, 72, 81, 80, 85, 84, 82, 82, 80, 25, 42, 120, 124,
                104, 122, 106, 44, 100, 113, 35, 68, 100, 112, 110, 103, 96, 84, 122, 117, 124, 62, 90, 104, 117,
                119, 97, 83, 80, 66, 55, 71, 121, 11, 29, 13, 73, 8, 14, 5, 1, 7, 7, 45, 0, 8, 18, 2, 4, 25, 15, 13,
                11, 27, 13, 53, 25, 82, 54, 4, 25, 19, 5, 55, 52, 30, 107, 27, 37, 47, 57, 41, 109, 49, 54, 35, 34,
                35, 34, 32, 32, 62, 119, 120, 42, 42, 62, 40, 56, 114, 58, 35, 113, 27, 54, 58, 32, 204, 202, 203,
                221, 219, 221, 201, 223, 235, 199, 128, 228, 210, 207, 193, 215, 249, 250, 236, 153, 237, 211, 221,
                203, 215, 147, 214, 208, 223, 219, 209, 209, 201, 228, 230, 239, 231, 232, 205, 233, 230, 241, 229,
                242, 245, 167, 193, 241, 242, 254, 234, 218, 223, 203, 188, 206, 254, 242, 230, 244, 182, 228, 225,
                246, 137, 142, 141, 141, 139, 139, 192, 205, 145, 151, 129, 149, 131, 199, 141, 150, 218, 184, 151,
                151, 152, 150, 155, 188, 150, 151, 130, 148, 133, 132, 212, 176, 190, 163, 173, 187, 141, 142, 152,
                237, 145, 175, 161, 183, 163, 231, 162, 164, 179, 183, 189, 189, 172, 186, 177, 178, 164, 182, 240,
                186, 179, 174, 146, 180, 67, 71, 77, 77, 14, 91, 67, 13, 65, 81, 69, 64, 82, 66, 4, 75, 95, 76, 24,
                109, 125, 111, 28, 94, 94, 90, 85, 95, 66, 23, 82, 90, 120, 43, 124, 97, 107, 47, 69, 93, 34, 69, 97,
                104, 106, 98, 96, 37, 110, 116, 56, 122, 108, 122, 125, 105, 119, 51, 126, 116, 97, 55, 64, 86, 58,
                75, 11, 5, 7, 10, 2, 25, 36, 2, 9, 13, 3, 3, 68, 17, 21, 91, 27, 11, 27, 30, 8, 24, 82, 29, 21, 6,
                86, 58, 27, 17, 40, 62, 59, 105, 45, 35, 37, 40, 44, 55, 96, 39, 41, 53, 100, 49, 50, 62, 120, 16,
                14, 127, 26, 60, 59, 63, 53, 53, 118, 35, 59, 117, 201, 217, 205, 200, 218, 202, 140, 195, 199, 212,
                128, 236, 201, 195, 198, 208, 201, 155, 219, 213, 215, 218, 210, 201, 244, 210, 217, 221, 211, 211,
                148, 193, 229, 171, 235, 251, 235, 238, 248, 232, 162, 237, 229, 246, 166, 194, 240, 237, 255, 233,
                219, 216, 202, 191, 255, 241, 251, 246, 254, 229, 182, 241, 251, 231, 202, 159, 128, 140, 206, 166,
                130, 153, 135, 145, 134, 128, 133, 130, 170, 132, 151, 158, 216, 191, 159, 150, 144, 152, 150, 211,
                132, 158, 214, 148, 134, 144, 171, 191, 173, 233, 160, 170, 187, 237, 135, 183, 168, 164, 180, 132,
                133, 145, 250, 184, 180, 176, 187, 177, 168, 155, 179, 186, 188, 180, 178, 247, 160, 186, 10, 72, 90,
                76, 79, 91, 73, 13, 76, 70, 87, 1, 116, 84, 4, 70, 86, 82, 93, 87, 74, 31, 90, 82, 64, 19, 68, 89, 83,
                23, 119, 122, 71, 38, 88, 102, 124, 123, 44, 45, 99, 109, 100, 33, 114, 111, 97, 37, 120, 122, 109,
                125, 51, 109, 125, 105, 119, 51, 86, 112, 127, 123, 113, 113, 74, 31, 7, 73, 13, 29, 9, 12, 22, 6,
                64, 15, 3, 16, 68, 55, 9, 91, 27, 21, 23, 26, 18, 9, 52, 18, 25, 29, 19, 19, 84, 1, 37, 107, 43, 59,
                43, 46, 56, 40, 98, 45, 37, 54, 102, 18, 23, 7, 122, 56, 52, 48, 59, 49, 40, 125, 52, 60, 34, 113,
                34, 63, 49, 117, 233, 228, 229, 132, 254, 192, 222, 217, 130, 229, 193, 200, 202, 194, 192, 133, 206,
                212, 152, 218, 204, 218, 221, 201, 215, 147, 222, 212, 193, 151, 225, 230, 200, 171, 235, 229, 231,
                234, 226, 249, 196, 226, 233, 237, 227, 227, 164, 241, 245, 187, 251, 235, 251, 254, 232, 248, 178,
                253, 245, 230, 182, 208, 196, 220, 168, 196, 161, 172, 171, 170, 204, 142, 142, 138, 133, 143, 146,
                199, 130, 138, 136, 219, 140, 145, 155, 223, 174, 152, 129, 156, 133, 131, 149, 146, 212, 179, 171,
                162, 164, 172, 170, 239, 184, 162, 226, 160, 178, 164, 167, 179, 161, 229, 180, 190, 175, 249, 153,
                143, 149, 159, 253, 154, 149, 148, 147, 247, 183, 185, 67, 78, 70, 93, 104, 78, 69, 65, 71, 71, 0,
                85, 73, 7, 71, 87, 95, 90, 76, 92, 30, 81, 89, 74, 18, 96, 89, 92, 67, 91, 85, 65, 101, 121, 40,
                106, 98, 102, 105, 99, 118, 69, 97, 104, 106, 98, 96, 37, 110, 116, 56, 122, 108, 122, 125, 105, 119,
                51, 107, 33, 107, 55, 119, 121, 3, 14, 6, 29, 66, 79, 31, 8, 7, 67, 12, 14, 1, 0, 1, 23, 90, 29, 23,
                11, 94, 18, 19, 15, 23, 83, 20, 20, 2, 22, 29, 25, 57, 14, 60, 33, 43, 61, 15, 12, 22, 4, 16, 8, 4,
                104, 13, 0, 31, 30, 21, 54, 58, 61, 41, 46, 0, 0, 98, 98, 100, 120, 96, 109, 159, 248, 193, 196, 219,
                195, 205, 217, 205, 209, 244, 226, 246, 242, 247, 231, 249, 218, 214, 158, 202, 159, 218, 212, 220,
                215, 144, 197, 222, 210, 148, 220, 228, 255, 237, 251, 232, 238, 239, 232, 162, 223, 196, 228, 240,
                238, 231, 224, 198, 213, 200, 223, 193
            };
            // Visits every byte once, so the cost grows with the table size and is paid at type
            // initialization rather than on each accessor call.
            for (int i = 0; i < EncodedBytes.Length; i++)
            {
                // XORing with the same i and 170 twice cancels out, so this loop must run exactly
                // once over the array. The int result is cast to byte, which keeps the low 8 bits.
                // For i = 300, 300 ^ 170 is 390, whose low byte is 134, so that position is
                // effectively XORed with 134.
                EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 170);
            }
        }
    }
}
