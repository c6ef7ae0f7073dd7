/*
 * Converts between register strings, whose integer values are joined by the Modbus separator, and
 * string, integer, unsigned and float values, handing the register encoding itself to
 * ModbusClientLowLevel. It also builds message strings: a read is Register and Quantity joined by
 * the separator, and a write adds a parameter field after those. Parameter fields are themselves
 * separator-joined register values, so a write message ends up as one flat separator-delimited
 * string. Most converters return null for null input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VirtualControlPanel.Communications.Modbus
{
    public static partial class ModbusHelper
    {
        /// <summary>
        /// Split needs a char array and concatenation needs a string, so the separator is kept in
        /// both forms.
        /// </summary>
        public static readonly char[] SeparatorToChar = { MODBUS_SEPRATOR_CHAR };
        public static readonly string SeparatorToStr = MODBUS_SEPRATOR_STRING;

        public static string ConvertRegisterToString(string Register)
        {
            string Str = null;
            if (Register == null)
                return Str;

            int[] Registers = ParseRegisterIntArray(Register);
            Str = ModbusClientLowLevel.ConvertRegistersToString(Registers, 0, Registers.Length);

            //딘가에서 오류가 있다. 문자일률배치가 안맞아 들어가서 붙는 뒤에붙는 쓰래기 문자제거
            if (Str != null)
            {
                // Replace strips every occurrence of that character, not only the ones at the end
                // of the string.
                Str = Str.Replace(TRAIL_CHARACTER_IN_STRING_BYTE_ARRAY, string.Empty);
            }
            return Str;
        }

        public static string ConvertRegisterToUint32(string Register)
        {
            if (Register == null)
                return null;

            int[] Registers = ParseRegisterIntArray(Register);
            return ModbusClientLowLevel.ConvertRegistersToInt(Registers).ToString();
        }

        public static string ConvertRegisterToUint16(string Register)
        {
            if (Register == null)
                return null;

            int[] Registers = ParseRegisterIntArray(Register);
            // Accepts exactly one register whose value fits 0 to 65535; "70000", "-1" or two
            // registers all give null.
            if (Registers.Length == 1 && ushort.TryParse(Registers[0].ToString(), out ushort temp))
            {
                // The value is passed as the first of two registers, with the second set to 0.
                int value = ModbusClientLowLevel.ConvertRegistersToInt(new int[] { temp, 0 });
                return (value).ToString();
            }
            else
            {
                return null;
            }
        }

        public static string ConvertRegisterToFloat(string Register)
        {
            if (Register == null)
                return null;

            int[] Registers = ParseRegisterIntArray(Register);
            return ModbusClientLowLevel.ConvertRegistersToFloat(Registers).ToString();
        }

        /// <summary>
        /// Tokens that do not parse as int are dropped silently, e.g. tokens "12", "x", "7" give
        /// {12, 7}; a null Register throws here, so the converters check for null first.
        /// </summary>
        public static int[] ParseRegisterIntArray(string Register)
        {
            return Register.Split(SeparatorToChar).Where(d => int.TryParse(d, out int temp)).Select(p => int.Parse(p)).ToArray();
        }

        public static string[] ParseRegisterStrArray(string Register)
        {
            if (Register == null)
                return null;
            else
                return Register.Split(SeparatorToChar);
        }

        #region write messageStructure

        public static string CreateWriteMessageStructure(string Register, string Parameter, string Quantity)
        {
            // A missing parameter or quantity still yields three fields, the last two empty, so
            // the message keeps its shape.
            if (Parameter == null || Quantity == null)
                return Register + SeparatorToStr + string.Empty + SeparatorToStr + string.Empty;

            return Register + SeparatorToStr + Quantity + SeparatorToStr + Parameter;
        }

        public static string CreateWriteMessageStructure(string Register, string Parameter)
        {
            if (Parameter == null)
                return Register + SeparatorToStr + string.Empty + SeparatorToStr + string.Empty;

            // When only a parameter is given, the quantity is MODBUS_INT16_QUANTITY.
            return Register + SeparatorToStr + MODBUS_INT16_QUANTITY + SeparatorToStr + Parameter;
        }

        public static string CreateWriteMessageStructure(string Register)
        {
            // The quantity constant is used twice: as the quantity field and, converted to
            // registers, as the written value; if it does not parse as int the last field is
            // empty, because concatenating null adds nothing.
            return Register + SeparatorToStr + MODBUS_INT16_QUANTITY + SeparatorToStr + ConvertIntParameterToString(MODBUS_INT16_QUANTITY);
        }

        public static string CreateReadMessageStructure(string Register, string Quantity)
        {
            return Register + SeparatorToStr + Quantity;
        }

        public static string CreateReadMessageStructure(string Register)
        {
            return Register + SeparatorToStr + MODBUS_INT16_QUANTITY;
        }

        /// <summary>
        /// Appends each value followed by a separator, then removes the last separator; null or
        /// empty input gives an empty string, and a null value becomes an empty field.
        /// </summary>
        public static string CreateParameterFromValues(IEnumerable<string> Values)
        {
            string PemameterStr = string.Empty;

            if (Values == null)
                return PemameterStr;

            foreach (string value in Values)
            {
                PemameterStr += value + SeparatorToStr;
            }

            // Count() counts characters through LINQ; the guard keeps Remove from getting a
            // negative start index on an empty string.
            if (PemameterStr.Count() > 0)
                PemameterStr = PemameterStr.Remove(PemameterStr.Length - SeparatorToStr.Length);

            return PemameterStr;
        }

        public static string CreateParameterFromTimes(IEnumerable<string> Values)
        {
            string PemameterStr = string.Empty;

            if (Values == null)
                return PemameterStr;

            foreach (string value in Values)
            {
                // Each value is parsed as a float and expanded into its registers, all flattened
                // into one list; an unparsable value contributes an empty field.
                PemameterStr += ConvertFloatParameterToString(value) + SeparatorToStr;
            }

            if (PemameterStr.Count() > 0)
                PemameterStr = PemameterStr.Remove(PemameterStr.Length - SeparatorToStr.Length);

            return PemameterStr;
        }

        /// <summary>
        /// Joins integers with the separator, e.g. {3, 5} gives "3", separator, "5"; an empty array
        /// gives an empty string and a null array throws.
        /// </summary>
        public static string CreateParametersStructure(int[] Parameters)
        {
            string ParemeterStr = string.Empty;

            if (Parameters.Length <= 0)
                return ParemeterStr;

            foreach (var Parameter in Parameters)
            {
                ParemeterStr += Parameter.ToString() + SeparatorToStr;
            }

            ParemeterStr = ParemeterStr.Remove(ParemeterStr.Length - SeparatorToStr.Length);

            return ParemeterStr;
        }

        /// <summary>
        /// Parses an int, encodes it as registers through ModbusClientLowLevel and returns them
        /// separator-joined, or null if parsing fails.
        /// </summary>
        public static string ConvertIntParameterToString(string Parameters)
        {
            if (int.TryParse(Parameters, out int value))
                return CreateParametersStructure(ModbusClientLowLevel.ConvertIntToRegisters(value));
            else
                return null;
        }

        public static string ConvertFloatParameterToString(string Parameters)
        {
            if (float.TryParse(Parameters, out float value))
                return CreateParametersStructure(ModbusClientLowLevel.ConvertFloatToRegisters(value));
            else
                return null;
        }

        public static string ConvertBoolParameterToString(string Parameter)
        {
            // Input is lowercased before comparison, so the match ignores case only when the
            // constants are themselves lowercase.
            if (Parameter != null && (Parameter = Parameter.ToLower()) != null)
            {
                // Either accepted spelling is reduced to the first one, which is then converted as
                // an int, so MODBUS_BOOL_TRUE_STRING_1 and MODBUS_BOOL_FALSE_STRING_1 have to be
                // integer strings or the result is null.
                if (Parameter == MODBUS_BOOL_TRUE_STRING_1|| Parameter == MODBUS_BOOL_TRUE_STRING_2)
                    return ConvertIntParameterToString(MODBUS_BOOL_TRUE_STRING_1);
                else if (Parameter == MODBUS_BOOL_FALSE_STRING_1 || Parameter == MODBUS_BOOL_FALSE_STRING_2)
                    return ConvertIntParameterToString(MODBUS_BOOL_FALSE_STRING_1);
            }

            // Null input and any unrecognised spelling give null.
            return null;
        }

        #endregion
    }
}
