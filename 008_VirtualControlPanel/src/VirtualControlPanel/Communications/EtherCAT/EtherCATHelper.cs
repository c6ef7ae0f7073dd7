/*
 * Builds and parses the separated text used for EtherCAT register messages. The Parse methods
 * split a string on '~', and ParseRegisterIntArray keeps only the parts that are ints. The
 * ConvertRegister methods take the low two bytes of each of those ints as one 16-bit register and
 * rebuild text, a 16-bit value, a 32-bit value or a float from them. The Create methods go the
 * other way and join the register, quantity and parameter fields with SeparatorToStr. The
 * Convert…ParameterToString methods turn one int, float or bool text into a single int field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.Communications.EtherCAT;
using Strings;

namespace VirtualControlPanel.Communications.EtherCAT
{
    public static class EtherCATHelper
    {
        /// <summary>
        /// Used only for splitting. Messages are built with SeparatorToStr, which comes from
        /// StringTable.
        /// </summary>
        public static readonly char[] SeparatorToChar = { '~' };
        public static readonly string SeparatorToStr = StringTable.GetText0();

        public const int HighByte = 1;
        public const int LowByte = 0;
        public const int HighRegister = 1;
        public const int LowRegister = 0;

        /// <summary>
        /// Returns null for null input. Each int gives its two lowest bytes, low byte first, and
        /// each byte is widened to one char. Every occurrence of StringTable.GetText1 is then
        /// removed. For example, "16961~67" is 0x4241 and 0x0043, which give the chars 0x41, 0x42,
        /// 0x43, 0x00.
        /// </summary>
        public static string ConvertRegisterToString(string Registers)
        {
            string s = null;
            if (Registers != null)
            {
                //Convert 转化为Int数组作为一个中间过度，方便拆分
                var intRegisters = ParseRegisterIntArray(Registers);
                var chars = new List<char>();
                foreach (var intRegister in intRegisters)
                {
                    // BitConverter follows the machine byte order, so on little-endian Windows
                    // bytes[0] is the low byte.
                    byte[] bytes = BitConverter.GetBytes(intRegister);
                    chars.Add((char)bytes[0]);
                    chars.Add((char)bytes[1]);
                }
                s = string.Join(string.Empty, chars);
                if (s != null) s = s.Replace(StringTable.GetText1(), string.Empty);
            }
            return s;
        }
        /// <summary>
        /// Needs exactly two ints, otherwise it returns null. The second int supplies the low 16
        /// bits and the first the high 16 bits of a signed Int32. For example, "1~2" gives 2 +
        /// 1·65536 = 65538, and a first register of 0x8000 or more gives a negative result.
        /// </summary>
        public static string ConvertRegisterToUint32(string Register)
        {
            if (Register != null)
            {
                var intRegisters = ParseRegisterIntArray(Register);
                if (intRegisters.Length == 2)
                {
                    byte[] bytesHigh = BitConverter.GetBytes(intRegisters[1]);
                    byte[] bytesLow = BitConverter.GetBytes(intRegisters[0]);
                    var intValue = BitConverter.ToInt32(new byte[] { bytesHigh[0], bytesHigh[1], bytesLow[0], bytesLow[1] }, 0);
                    return intValue.ToString();
                }

            }
            return null;
        }
        /// <summary>
        /// Needs exactly one int. Only its low two bytes are kept and read as a signed Int16, so
        /// "65535" gives "-1" and "65536" gives "0".
        /// </summary>
        public static string ConvertRegisterToUint16(string Register)
        {
            if (Register != null)
            {
                var intRegisters = ParseRegisterIntArray(Register);
                if (intRegisters.Length == 1)
                {
                    byte[] bytes = BitConverter.GetBytes(intRegisters[0]);
                    var intValue = BitConverter.ToInt16(new byte[] { bytes[0], bytes[1] }, 0);
                    return intValue.ToString();
                }

            }
            return null;
        }
        /// <summary>
        /// Needs exactly two ints. Here the first int gives the low 16 bits and the second the high
        /// 16 bits of an IEEE single, the opposite order to ConvertRegisterToUint32. For example,
        /// "0~16256" gives the bits 0x3F800000, which is 1. The result is formatted with the
        /// current culture.
        /// </summary>
        public static string ConvertRegisterToFloat(string Registers)
        {
            if (Registers != null)
            {
                var intRegisters = ParseRegisterIntArray(Registers);
                if (intRegisters.Length == 2)
                {
                    byte[] bytesHigh = BitConverter.GetBytes(intRegisters[0]);
                    byte[] bytesLow = BitConverter.GetBytes(intRegisters[1]);
                    var float_ = BitConverter.ToSingle(new byte[] { bytesHigh[0], bytesHigh[1], bytesLow[0], bytesLow[1] }, 0);
                    return float_.ToString();
                }
            }
            return null;
        }
        /// <summary>
        /// Throws on null input, so callers check for null first. Parts that are not ints,
        /// including empty parts, are dropped without error: "5~x~7" gives {5, 7}, which passes a
        /// length check of 2.
        /// </summary>
        public static int[] ParseRegisterIntArray(string Register)
        {
            return Register.Split(SeparatorToChar)
                .Where((str) => int.TryParse(str, out int num))
                .Select(str => int.Parse(str)).ToArray();
        }
        /// <summary>
        /// Keeps every part, empty ones included. Null input returns null.
        /// </summary>
        public static string[] ParseRegisterStrArray(string Register)
        {
            if (Register == null) return null;
            return Register.Split(SeparatorToChar).ToArray();
        }
        /// <summary>
        /// Fields are written as register, quantity, parameter, which is not the order of the
        /// arguments. If either optional value is null, both fields are left empty: register,
        /// separator, separator.
        /// </summary>
        public static string CreateWriteMessageStructure(string Register, string Parameter, string Quantity)
        {
            if (Parameter == null || Quantity == null) return Register + SeparatorToStr + string.Empty + SeparatorToStr + string.Empty;
            return Register + SeparatorToStr + Quantity + SeparatorToStr + Parameter;
        }
        /// <summary>
        /// Fills the quantity field with StringTable.GetText2. A null parameter gives the same two
        /// empty fields as the overload above.
        /// </summary>
        public static string CreateWriteMessageStructure(string Register, string Parameter)
        {
            if (Parameter == null) return Register + SeparatorToStr + string.Empty + SeparatorToStr + string.Empty;
            return Register + SeparatorToStr + StringTable.GetText2() + SeparatorToStr + Parameter;
        }
        /// <summary>
        /// The parameter is GetText2 passed through ConvertIntParameterToString. If that text is
        /// not an int, the result is null and the field comes out empty.
        /// </summary>
        public static string CreateWriteMessageStructure(string Register)
        {
            return Register + SeparatorToStr + StringTable.GetText2() + SeparatorToStr + ConvertIntParameterToString(StringTable.GetText2());
        }
        /// <summary>
        /// Read requests carry only register and quantity, with no parameter field.
        /// </summary>
        public static string CreateReadMessageStructure(string Register, string Quantity)
        {
            return Register + SeparatorToStr + Quantity;
        }
        public static string CreateReadMessageStructure(string Register)
        {
            return Register + SeparatorToStr + StringTable.GetText2();
        }
        /// <summary>
        /// Appends a separator after every item, then removes the final one. Null or empty input
        /// gives an empty string, and null items become empty fields.
        /// </summary>
        public static string CreateParameterFromValues(IEnumerable<string> Values)
        {
            string retStr = string.Empty;
            if (Values != null)
            {
                foreach (var item in Values)
                {
                    retStr += item + SeparatorToStr;
                }
                if (retStr.Count() > 0) retStr = retStr.Remove(retStr.Length - SeparatorToStr.Length);
            }
            return retStr;
        }
        /// <summary>
        /// Works like CreateParameterFromValues, but each value is first turned into the int form
        /// of its float bits, so "1" becomes "1065353216". Text that is not a float becomes an
        /// empty field.
        /// </summary>
        public static string CreateParameterFromTimes(IEnumerable<string> Values)
        {
            string retStr = string.Empty;
            if (Values != null)
            {
                foreach (var item in Values)
                {
                    retStr += ConvertFloatParameterToString(item) + SeparatorToStr;
                }
                if (retStr.Count() > 0) retStr = retStr.Remove(retStr.Length - SeparatorToStr.Length);
            }
            return retStr;
        }
        /// <summary>
        /// An empty array gives an empty string, and {1, 2} gives "1", the separator, then "2". A
        /// null array throws.
        /// </summary>
        public static string CreateParametersStructure(int[] Parameters)
        {
            string retStr = string.Empty;
            if (Parameters.Length > 0)
            {
                foreach (var item in Parameters)
                {
                    retStr += item.ToString() + SeparatorToStr;
                }
                retStr = retStr.Remove(retStr.Length - SeparatorToStr.Length);
            }
            return retStr;
        }
        /// <summary>
        /// Returns null when the text is not an int. Otherwise it returns the int's own decimal
        /// text, because a one-element structure has no separator, so " 42" gives "42".
        /// </summary>
        public static string ConvertIntParameterToString(string Parameters)
        {
            if (int.TryParse(Parameters, out int value))
            {
                return CreateParametersStructure(new int[] { value });
            }
            return null;
        }
        /// <summary>
        /// Parses with the current culture and returns the IEEE bit pattern as signed int text. For
        /// example, "-2" has the bits 0xC0000000 and gives "-1073741824".
        /// </summary>
        public static string ConvertFloatParameterToString(string Parameters)
        {
            if (float.TryParse(Parameters, out float value))
            {
                var byteArray = BitConverter.GetBytes(value);
                return CreateParametersStructure(new int[] { BitConverter.ToInt32(byteArray, 0) });
            }
            return null;
        }
        /// <summary>
        /// Lower-cases the input, then maps each of two pairs of texts onto the int text of
        /// GetText3 or of GetText2. Any other text, and null, returns null.
        /// </summary>
        public static string ConvertBoolParameterToString(string Parameter)
        {
            if (Parameter != null)
            {
                Parameter = Parameter.ToLower();
                if (Parameter == StringTable.GetText3() || Parameter == StringTable.GetText4()) return ConvertIntParameterToString(StringTable.GetText3());
                if (Parameter == StringTable.GetText2() || Parameter == StringTable.GetText5()) return ConvertIntParameterToString(StringTable.GetText2());
            }
            return null;
        }
    }
}
