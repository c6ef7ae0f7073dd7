/*
 * Builds Modbus request contents from caller text. Each public method fetches a register key from
 * StringTable, turns the caller's value into register text through one of the ModbusHelper
 * converters, formats a read or write message and passes it to a CommandFactoryBase builder. The
 * private wrappers only forward to ModbusHelper, so message layout, value encoding and the
 * handling of null or bad input are decided there. Text choices are lowercased and mapped onto
 * fixed StringTable entries before conversion. Profile lists supply their own register count. The
 * class declares no instance fields, only constants, so the order in which methods are called does
 * not affect the results.
 */
using System.Collections.Generic;
using System.Linq;
using Strings;
using VirtualControlPanel.Communications.Modbus;
using VirtualControlPanel.Products.Enums;

namespace DeviceProgramming
{
    /// <summary>
    /// Each public member builds one Modbus request. Reads wrap a read message with
    /// BuildDefaultCommand. Writes wrap a write message with BuildCommand or BuildCommandWithPostDelay,
    /// and most of them return null when no message was built. Register keys, counts and accepted
    /// spellings all come from StringTable, so a write and its read-back stay paired only while
    /// both name the same entry.
    /// </summary>
    internal class ModbusCommands : CommandFactoryBase
    {
        private const int REGISTER_FORM_SILENT_MODE_ON  = 10;
        private const int REGISTER_FORM_SILENT_MODE_OFF = 20;

        private const string REGISTER_VALUE_SILENT_MODE_ON  = "on";
        private const string REGISTER_VALUE_SILENT_MODE_OFF = "off";
        private const string REGISTER_TEXT_SILENT_MODE_ON   = "1";
        private const string REGISTER_TEXT_SILENT_MODE_OFF  = "0";

        /// <summary>
        /// Takes no arguments and always hands the base class ELanguage.Registers and the same two
        /// numbers, so every instance is set up identically.
        /// </summary>
        public ModbusCommands()
            : base(ELanguage.Registers, 20, 0)
        {
        }

        /// <summary>
        /// Three-argument form for writes that span a given number of registers. The float writes
        /// pass GetCachedString307 as that count, and the profile writes pass a count computed from
        /// their list.
        /// </summary>
        private string WriteGeneral(string register, string value, string count)
        {
            return ModbusHelper.CreateWriteMessageStructure(register, value, count);
        }

        /// <summary>
        /// Two-argument form for single values. No count is given, so the register span is whatever
        /// ModbusHelper's two-argument overload decides.
        /// </summary>
        private string WriteGeneral(string register, string value)
        {
            return ModbusHelper.CreateWriteMessageStructure(register, value);
        }

        /// <summary>
        /// Builds a write that carries only the register key and no caller value. Every
        /// parameterless write method in this class uses it, from Command002 through Command173.
        /// </summary>
        private string WriteOnlyInt(string register)
        {
            return ModbusHelper.CreateWriteMessageStructure(register);
        }

        /// <summary>
        /// Read with an explicit register count that each caller takes from a StringTable entry,
        /// for example GetCachedString368 for the profile value reads and GetCachedString369 for
        /// the profile time reads.
        /// </summary>
        private string Read(string register, string count)
        {
            return ModbusHelper.CreateReadMessageStructure(register, count);
        }

        /// <summary>
        /// Read without a count, used by most read methods. How many registers it covers is left to
        /// the one-argument helper overload.
        /// </summary>
        private string Read(string register)
        {
            return ModbusHelper.CreateReadMessageStructure(register);
        }

        /// <summary>
        /// Packs a list of profile values into one parameter string for a multi-register write.
        /// Command113, Command117, Command128 and Command132 use it.
        /// </summary>
        private string DynamicPowerSwitchProfileValues(IEnumerable<string> values)
        {
            return ModbusHelper.CreateParameterFromValues(values);
        }

        /// <summary>
        /// Packs profile times into one parameter string. Command115 and Command130 use it, and
        /// both pass a register count equal to twice the number of entries.
        /// </summary>
        private string DynamicPowerSwitchProfileTimes(IEnumerable<string> times)
        {
            return ModbusHelper.CreateParameterFromTimes(times);
        }

        /// <summary>
        /// Integer conversion. Plain numeric writes pass the caller's text here. Each multi-branch
        /// text mapping passes a StringTable entry here instead, so the stored form comes from the
        /// table rather than from the caller.
        /// </summary>
        private string NumConv(string value)
        {
            return ModbusHelper.ConvertIntParameterToString(value);
        }

        /// <summary>
        /// Float conversion. Only Command070, Command071, Command073 and Command074 call it, and
        /// each of them also passes GetCachedString307 as the register count.
        /// </summary>
        private string FloatConv(string value)
        {
            return ModbusHelper.ConvertFloatParameterToString(value);
        }

        /// <summary>
        /// Boolean conversion. Callers pass the raw text straight in, without the lowercasing that
        /// the text-choice mappings apply first, so any case handling happens in ModbusHelper.
        /// </summary>
        private string BoolConv(string value)
        {
            return ModbusHelper.ConvertBoolParameterToString(value);
        }

        /// <summary>
        /// Integer write to the GetCachedString13 register, which Command012 reads back. NumConv's
        /// result is not checked here. Only a null write message makes this return null instead of
        /// a command.
        /// </summary>
        public override IProgramContent Command001(string value)
        {
            string register = StringTable.GetCachedString13();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Sends the GetCachedString298 register with no value, and Command015 reads that register.
        /// The message reaches BuildCommand without a null check, so a missing message is not
        /// turned into a null result here.
        /// </summary>
        public override IProgramContent Command002()
        {
            string register = StringTable.GetCachedString298();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Boolean write to the GetCachedString299 register, which Command017 reads back. A null
        /// message gives a null command.
        /// </summary>
        public override IProgramContent Command003(string value)
        {
            string register = StringTable.GetCachedString299();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Same flow as Command001 but for GetCachedString300 and through the post-delay builder
        /// with 100. No read method in this class uses this key.
        /// </summary>
        public override IProgramContent Command004(string value)
        {
            string register = StringTable.GetCachedString300();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 100);
            }
            return null;
        }

        /// <summary>
        /// Value-less write to GetCachedString301. It has no null guard and no matching read here.
        /// </summary>
        public override IProgramContent Command005()
        {
            string register = StringTable.GetCachedString301();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        public override IProgramContent Command006(string value)
        {
            string register = StringTable.GetCachedString302();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);
            // The message goes to BuildCommandWithPostDelay even when null, so this method does not
            // report a missing message as a null command.
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Integer write to GetCachedString303, which Command018 reads back. Unlike Command001
        /// there is no null guard, so BuildCommand receives whatever WriteGeneral returned.
        /// </summary>
        public override IProgramContent Command007(string value)
        {
            string register = StringTable.GetCachedString303();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Command008, Command009 and Command010 are value-less writes to GetCachedString304, 305
        /// and 306. None of them is guarded or read back by any method here.
        /// </summary>
        public override IProgramContent Command008()
        {
            string register = StringTable.GetCachedString304();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        public override IProgramContent Command009()
        {
            string register = StringTable.GetCachedString305();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        public override IProgramContent Command010()
        {
            string register = StringTable.GetCachedString306();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Value-less write to the GetCachedString12 register with post delay 20. The same entry
        /// also serves as the stored value in the two- and three-way text mappings, so editing it
        /// changes both this register key and those written values.
        /// </summary>
        public override IProgramContent Command011()
        {
            string register = StringTable.GetCachedString12();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommandWithPostDelay(writeMessage, 20);
        }

        /// <summary>
        /// Reads the register that Command001 writes. Entry 13 also doubles as a mapped value in
        /// many text choices, so editing it moves this read as well.
        /// </summary>
        public override IProgramContent Command012()
        {
            string register = StringTable.GetCachedString13();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads the GetCachedString307 register alone. The same entry is also the register count
        /// in the float reads and writes and a mapped value in the three-way choices, so one table
        /// edit affects all of them.
        /// </summary>
        public override IProgramContent Command013()
        {
            string register = StringTable.GetCachedString307();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Takes both the register (GetCachedString308) and the count (GetCachedString309) from
        /// StringTable. No method here writes this register. Entry 308 also appears as an accepted
        /// spelling and as a written value in Command161 and Command176.
        /// </summary>
        public override IProgramContent Command014()
        {
            string register = StringTable.GetCachedString308();
            string registerCount = StringTable.GetCachedString309();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the register that Command002 writes without a value.
        /// </summary>
        public override IProgramContent Command015()
        {
            string register = StringTable.GetCachedString298();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Read-only register GetCachedString310. No method in this class writes this key.
        /// </summary>
        public override IProgramContent Command016()
        {
            string register = StringTable.GetCachedString310();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the boolean written by Command003.
        /// </summary>
        public override IProgramContent Command017()
        {
            string register = StringTable.GetCachedString299();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the integer written by Command007.
        /// </summary>
        public override IProgramContent Command018()
        {
            string register = StringTable.GetCachedString303();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command019 and Command020 read GetCachedString311 and 312. Neither key has a writer in
        /// this class.
        /// </summary>
        public override IProgramContent Command019()
        {
            string register = StringTable.GetCachedString311();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command020()
        {
            string register = StringTable.GetCachedString312();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString313. Its read-back is Command027, not Command026, so the
        /// method numbers do not line up with the pairing.
        /// </summary>
        public override IProgramContent Command025(string value)
        {
            string register = StringTable.GetCachedString313();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back Command025's register.
        /// </summary>
        public override IProgramContent Command027()
        {
            string register = StringTable.GetCachedString313();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString314, which Command028 reads back.
        /// </summary>
        public override IProgramContent Command023(string value)
        {
            string register = StringTable.GetCachedString314();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back Command023's register.
        /// </summary>
        public override IProgramContent Command028()
        {
            string register = StringTable.GetCachedString314();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString315. No read method here uses this key.
        /// </summary>
        public override IProgramContent Command024(string value)
        {
            string register = StringTable.GetCachedString315();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Value-less write to GetCachedString316, passed to BuildCommand without a null check.
        /// </summary>
        public override IProgramContent Command021()
        {
            string register = StringTable.GetCachedString316();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString317, which Command026 reads back.
        /// </summary>
        public override IProgramContent Command022(string value)
        {
            string register = StringTable.GetCachedString317();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back Command022's register.
        /// </summary>
        public override IProgramContent Command026()
        {
            string register = StringTable.GetCachedString317();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Accepts exactly two spellings: GetCachedString319 writes the integer form of entry 12,
        /// and GetCachedString320 writes that of entry 13. Any other text, numeric text included,
        /// and null leave registerValue null. Whether a command still results then depends on how
        /// CreateWriteMessageStructure treats a null value.
        /// </summary>
        public override IProgramContent Command029(string value)
        {
            string register = StringTable.GetCachedString318();
            string registerValue = null;
            if (value != null)
            {
                // ToLower follows the current culture and the comparisons below are exact. An
                // accepted spelling whose table entry contains uppercase letters therefore cannot
                // be matched.
                value = value.ToLower();
                if (value == StringTable.GetCachedString319())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString320())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// This overload writes a different register than Command016() reads; Command031 reads this
        /// one back.
        /// </summary>
        public override IProgramContent Command030(string value)
        {
            string register = StringTable.GetCachedString321();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back the register that Command030 writes.
        /// </summary>
        public override IProgramContent Command031()
        {
            string register = StringTable.GetCachedString321();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Integer write to GetCachedString322 with post delay 10. No read method here covers this
        /// key.
        /// </summary>
        public override IProgramContent Command032(string value)
        {
            string register = StringTable.GetCachedString322();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 10);
            }
            return null;
        }

        /// <summary>
        /// Value-less write to GetCachedString323, unguarded.
        /// </summary>
        public override IProgramContent Command033()
        {
            string register = StringTable.GetCachedString323();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Integer write to GetCachedString324 with post delay 10, like Command032, and with no
        /// read-back here.
        /// </summary>
        public override IProgramContent Command034(string value)
        {
            string register = StringTable.GetCachedString324();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 10);
            }
            return null;
        }

        /// <summary>
        /// Passes the caller's text as the register value with no conversion, so it must already be
        /// in the form CreateWriteMessageStructure expects. The result goes to BuildCommand without
        /// a null check.
        /// </summary>
        public override IProgramContent Command035(string value)
        {
            string register = StringTable.GetCachedString325();
            string writeMessage = WriteGeneral(register, value);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString326. No read method here uses this key.
        /// </summary>
        public override IProgramContent Command036(string value)
        {
            string register = StringTable.GetCachedString326();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString327, unconverted and unguarded like Command035.
        /// </summary>
        public override IProgramContent Command037(string value)
        {
            string register = StringTable.GetCachedString327();
            string writeMessage = WriteGeneral(register, value);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Command039, Command038 and Command040 read GetCachedString328, 329 and 330. No method in
        /// this class writes these keys.
        /// </summary>
        public override IProgramContent Command039()
        {
            string register = StringTable.GetCachedString328();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command038()
        {
            string register = StringTable.GetCachedString329();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command040()
        {
            string register = StringTable.GetCachedString330();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString331. Its read-back is Command063, far from it in the
        /// numbering.
        /// </summary>
        public override IProgramContent Command051(string value)
        {
            string register = StringTable.GetCachedString331();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString332, which Command053 reads back.
        /// </summary>
        public override IProgramContent Command041(string value)
        {
            string register = StringTable.GetCachedString332();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString333, which Command054 reads back.
        /// </summary>
        public override IProgramContent Command043(string value)
        {
            string register = StringTable.GetCachedString333();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString334, which Command055 reads back.
        /// </summary>
        public override IProgramContent Command042(string value)
        {
            string register = StringTable.GetCachedString334();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Three spellings per state. GetCachedString336, 12 or 14 write the integer form of entry
        /// 12, and GetCachedString337, 13 or 15 write that of entry 13. Because entries 12 and 13
        /// match themselves, a caller may send the stored form directly. Command056 reads the
        /// register back.
        /// </summary>
        public override IProgramContent Command044(string value)
        {
            string register = StringTable.GetCachedString335();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                // Branches are tried in order, so if a table edit made one text equal to entries
                // in both branches, the first branch would win and entry 12 would be written.
                if (value == StringTable.GetCachedString336() || value == StringTable.GetCachedString12() || value == StringTable.GetCachedString14())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString337() || value == StringTable.GetCachedString13() || value == StringTable.GetCachedString15())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Value-less write to GetCachedString338, unguarded and with no read-back here.
        /// </summary>
        public override IProgramContent Command045()
        {
            string register = StringTable.GetCachedString338();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Three-way choice. Entry 12 or 14 writes 12, entry 13 or 340 writes 13, and entry 307 or
        /// 341 writes 307. Unmatched or null text leaves registerValue null. Command236 reads this
        /// register back.
        /// </summary>
        public override IProgramContent Command046(string value)
        {
            string register = StringTable.GetCachedString339();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString14())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString340())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString341())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString342, which Command057 reads back.
        /// </summary>
        public override IProgramContent Command047(string value)
        {
            string register = StringTable.GetCachedString342();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString343, which Command060 reads back.
        /// </summary>
        public override IProgramContent Command048(string value)
        {
            string register = StringTable.GetCachedString343();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString344, which Command061 reads back.
        /// </summary>
        public override IProgramContent Command049(string value)
        {
            string register = StringTable.GetCachedString344();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Same shape as Command046, but the second and third alternative spellings are
        /// GetCachedString346 and 224. Command062 reads the register back.
        /// </summary>
        public override IProgramContent Command050(string value)
        {
            string register = StringTable.GetCachedString345();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString14())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString346())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString224())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back Command051's register.
        /// </summary>
        public override IProgramContent Command063()
        {
            string register = StringTable.GetCachedString331();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command053 through Command055 read back the booleans written by Command041, Command043
        /// and Command042, in that order of keys 332, 333 and 334.
        /// </summary>
        public override IProgramContent Command053()
        {
            string register = StringTable.GetCachedString332();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command054()
        {
            string register = StringTable.GetCachedString333();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command055()
        {
            string register = StringTable.GetCachedString334();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Read-only register GetCachedString347. No method in this class writes it.
        /// </summary>
        public override IProgramContent Command052()
        {
            string register = StringTable.GetCachedString347();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the two-way choice written by Command044.
        /// </summary>
        public override IProgramContent Command056()
        {
            string register = StringTable.GetCachedString335();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the three-way choice written by Command046.
        /// </summary>
        public override IProgramContent Command236()
        {
            string register = StringTable.GetCachedString339();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command057, Command060, Command061 and Command062 read back the registers of Command047,
        /// Command048, Command049 and Command050.
        /// </summary>
        public override IProgramContent Command057()
        {
            string register = StringTable.GetCachedString342();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command060()
        {
            string register = StringTable.GetCachedString343();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command061()
        {
            string register = StringTable.GetCachedString344();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command062()
        {
            string register = StringTable.GetCachedString345();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Before conversion, the spellings GetCachedString94 and 349, after lowercasing, are
        /// replaced by entry 350, and any other text goes to NumConv unchanged. Unlike the other
        /// integer writes, this one also returns null when registerValue is null, so it yields no
        /// command even if a message was built. It uses post delay 10, and Command137 reads it
        /// back.
        /// </summary>
        public override IProgramContent Command112(string value)
        {
            string register = StringTable.GetCachedString348();
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString94() || value == StringTable.GetCachedString349())
                {
                    value = StringTable.GetCachedString350();
                }
            }
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null && registerValue != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 10);
            }
            return null;
        }

        /// <summary>
        /// Writes the whole profile list in one request, and the count is the number of values as
        /// text: four values give "4". A null list gives a null count and passes unchecked.
        /// Command138 reads back with the fixed count GetCachedString368, so both cover the same
        /// span only when the list length equals that entry.
        /// </summary>
        public override IProgramContent Command113(IEnumerable<string> values)
        {
            string register = StringTable.GetCachedString351();
            // Count() walks the sequence once and DynamicPowerSwitchProfileValues walks it again.
            // A lazily built sequence must yield the same items on both passes, or the count and
            // the packed values disagree.
            string count = values != null ? values.Count().ToString() : null;
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileValues(values), count);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Times use a register count of twice their number, so three times give length "6".
        /// Command139 reads back with the fixed count GetCachedString369 rather than this computed
        /// length.
        /// </summary>
        public override IProgramContent Command115(IEnumerable<string> times)
        {
            string register = StringTable.GetCachedString352();
            int? count = times?.Count();
            // If times is null, the lifted multiplication leaves an int? without a value, and its
            // ToString gives an empty string rather than the null that Command113 would pass as
            // its count.
            string length = (count * 2).ToString();
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileTimes(times), length);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Same flow as Command113 for the GetCachedString353 profile. Command140 reads it back
        /// with the count GetCachedString368.
        /// </summary>
        public override IProgramContent Command117(IEnumerable<string> values)
        {
            string register = StringTable.GetCachedString353();
            string count = values != null ? values.Count().ToString() : null;
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileValues(values), count);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Integer write to GetCachedString354 with post delay 20, which Command141 reads back.
        /// </summary>
        public override IProgramContent Command119(string value)
        {
            string register = StringTable.GetCachedString354();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 20);
            }
            return null;
        }

        /// <summary>
        /// Two-way choice. GetCachedString356 or 12 writes entry 12, and GetCachedString337 or 13
        /// writes entry 13. Spelling 337 is also accepted by Command044's second branch. Command144
        /// reads the register back.
        /// </summary>
        public override IProgramContent Command122(string value)
        {
            string register = StringTable.GetCachedString355();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString356() || value == StringTable.GetCachedString12())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString337() || value == StringTable.GetCachedString13())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString357 with post delay 100. No read method here uses this
        /// key.
        /// </summary>
        public override IProgramContent Command125(string value)
        {
            string register = StringTable.GetCachedString357();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 100);
            }
            return null;
        }

        /// <summary>
        /// Profile values for GetCachedString358, counted as in Command113. Command146 reads them
        /// back with the count GetCachedString368.
        /// </summary>
        public override IProgramContent Command128(IEnumerable<string> values)
        {
            string register = StringTable.GetCachedString358();
            string count = values != null ? values.Count().ToString() : null;
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileValues(values), count);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Profile times for GetCachedString359 with a doubled count, as in Command115. Command145
        /// reads them back with the count GetCachedString369.
        /// </summary>
        public override IProgramContent Command130(IEnumerable<string> times)
        {
            string register = StringTable.GetCachedString359();
            int? count = times?.Count();
            string length = (count * 2).ToString();
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileTimes(times), length);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Profile values for GetCachedString360. Command147 reads them back with the count
        /// GetCachedString368.
        /// </summary>
        public override IProgramContent Command132(IEnumerable<string> values)
        {
            string register = StringTable.GetCachedString360();
            string count = values != null ? values.Count().ToString() : null;
            string writeMessage = WriteGeneral(register, DynamicPowerSwitchProfileValues(values), count);
            return BuildCommandWithPostDelay(writeMessage, 100);
        }

        /// <summary>
        /// Command114, 116, 118, 129, 131 and 133 are value-less writes to GetCachedString361
        /// through 366. Unlike Command002, they return null when no message is built.
        /// </summary>
        public override IProgramContent Command114()
        {
            string register = StringTable.GetCachedString361();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command116()
        {
            string register = StringTable.GetCachedString362();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command118()
        {
            string register = StringTable.GetCachedString363();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command129()
        {
            string register = StringTable.GetCachedString364();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command131()
        {
            string register = StringTable.GetCachedString365();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command133()
        {
            string register = StringTable.GetCachedString366();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString367, which Command148 reads back.
        /// </summary>
        public override IProgramContent Command134(string value)
        {
            string register = StringTable.GetCachedString367();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back the register that Command112 writes.
        /// </summary>
        public override IProgramContent Command137()
        {
            string register = StringTable.GetCachedString348();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command113's profile with the fixed count GetCachedString368. Command140,
        /// Command146 and Command147 share that same count entry.
        /// </summary>
        public override IProgramContent Command138()
        {
            string register = StringTable.GetCachedString351();
            string registerCount = StringTable.GetCachedString368();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command115's times with the count GetCachedString369, which Command145 also
        /// uses.
        /// </summary>
        public override IProgramContent Command139()
        {
            string register = StringTable.GetCachedString352();
            string registerCount = StringTable.GetCachedString369();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command117's profile with the shared count GetCachedString368.
        /// </summary>
        public override IProgramContent Command140()
        {
            string register = StringTable.GetCachedString353();
            string registerCount = StringTable.GetCachedString368();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command119's integer.
        /// </summary>
        public override IProgramContent Command141()
        {
            string register = StringTable.GetCachedString354();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command122's two-way choice.
        /// </summary>
        public override IProgramContent Command144()
        {
            string register = StringTable.GetCachedString355();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command130's times with the count GetCachedString369.
        /// </summary>
        public override IProgramContent Command145()
        {
            string register = StringTable.GetCachedString359();
            string registerCount = StringTable.GetCachedString369();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command146 and Command147 read back the profiles of Command128 and Command132 with the
        /// count GetCachedString368.
        /// </summary>
        public override IProgramContent Command146()
        {
            string register = StringTable.GetCachedString358();
            string registerCount = StringTable.GetCachedString368();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command147()
        {
            string register = StringTable.GetCachedString360();
            string registerCount = StringTable.GetCachedString368();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command134's integer.
        /// </summary>
        public override IProgramContent Command148()
        {
            string register = StringTable.GetCachedString367();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Boolean write to GetCachedString370, which Command096 reads back.
        /// </summary>
        public override IProgramContent Command069(string value)
        {
            string register = StringTable.GetCachedString370();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Three-way choice. Entry 12 or 372 writes 12, entry 13 or 373 writes 13, and entry 307 or
        /// 374 writes 307. Command079 accepts the same spellings for a different register.
        /// Command107 reads this one back.
        /// </summary>
        public override IProgramContent Command078(string value)
        {
            string register = StringTable.GetCachedString371();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString372())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString373())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString374())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString375 with a null guard, unlike Command035. Command087
        /// reads it back.
        /// </summary>
        public override IProgramContent Command067(string value)
        {
            string register = StringTable.GetCachedString375();
            string writeMessage = WriteGeneral(register, value);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Float write whose register count and Command097's read count both come from
        /// GetCachedString307. That entry is also Command013's register key, so editing it changes
        /// all three at once.
        /// </summary>
        public override IProgramContent Command070(string value)
        {
            string register = StringTable.GetCachedString376();
            string registerCount = StringTable.GetCachedString307();
            string registerValue = FloatConv(value);
            string writeMessage = WriteGeneral(register, registerValue, registerCount);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Float write to GetCachedString377 with count GetCachedString307, which Command098 reads
        /// back with the same count.
        /// </summary>
        public override IProgramContent Command071(string value)
        {
            string register = StringTable.GetCachedString377();
            string registerCount = StringTable.GetCachedString307();
            string registerValue = FloatConv(value);
            string writeMessage = WriteGeneral(register, registerValue, registerCount);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Three-way choice. Entry 12 or 319 writes 12, entry 13 or 379 writes 13, and entry 307 or
        /// 380 writes 307. Spelling 319 is also Command029's first choice, and Command075 uses
        /// these same spellings. Command099 reads the register back.
        /// </summary>
        public override IProgramContent Command072(string value)
        {
            string register = StringTable.GetCachedString378();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString319())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString379())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString380())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Same spellings and stored values as Command078, but for the GetCachedString381 register,
        /// which Command108 reads back.
        /// </summary>
        public override IProgramContent Command079(string value)
        {
            string register = StringTable.GetCachedString381();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString372())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString373())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString374())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString382 with no conversion and no null guard. Command090
        /// reads it back.
        /// </summary>
        public override IProgramContent Command066(string value)
        {
            string register = StringTable.GetCachedString382();
            string writeMessage = WriteGeneral(register, value);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Float write to GetCachedString383 with count GetCachedString307, which Command100 reads
        /// back.
        /// </summary>
        public override IProgramContent Command073(string value)
        {
            string register = StringTable.GetCachedString383();
            string registerCount = StringTable.GetCachedString307();
            string registerValue = FloatConv(value);
            string writeMessage = WriteGeneral(register, registerValue, registerCount);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Float write to GetCachedString384 with count GetCachedString307, which Command101 reads
        /// back.
        /// </summary>
        public override IProgramContent Command074(string value)
        {
            string register = StringTable.GetCachedString384();
            string registerCount = StringTable.GetCachedString307();
            string registerValue = FloatConv(value);
            string writeMessage = WriteGeneral(register, registerValue, registerCount);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Same spellings as Command072, for the GetCachedString385 register, which Command102
        /// reads back.
        /// </summary>
        public override IProgramContent Command075(string value)
        {
            string register = StringTable.GetCachedString385();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString319())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString379())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString380())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString386, unconverted and unguarded. Command081 reads it
        /// back.
        /// </summary>
        public override IProgramContent Command065(string value)
        {
            string register = StringTable.GetCachedString386();
            string writeMessage = WriteGeneral(register, value);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Integer write to GetCachedString387, which Command103 reads back.
        /// </summary>
        public override IProgramContent Command076(string value)
        {
            string register = StringTable.GetCachedString387();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString388, which Command109 reads back.
        /// </summary>
        public override IProgramContent Command080(string value)
        {
            string register = StringTable.GetCachedString388();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString389 with a null guard. Command084 reads it back.
        /// </summary>
        public override IProgramContent Command064(string value)
        {
            string register = StringTable.GetCachedString389();
            string writeMessage = WriteGeneral(register, value);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString390, which Command106 reads back.
        /// </summary>
        public override IProgramContent Command077(string value)
        {
            string register = StringTable.GetCachedString390();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Raw-text write to GetCachedString391 with a null guard. Command093 reads it back.
        /// </summary>
        public override IProgramContent Command068(string value)
        {
            string register = StringTable.GetCachedString391();
            string writeMessage = WriteGeneral(register, value);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Command096 through Command093 below read back, one each, the registers written by
        /// Command069 through Command068 above, using the same StringTable keys.
        /// </summary>
        public override IProgramContent Command096()
        {
            string register = StringTable.GetCachedString370();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command107()
        {
            string register = StringTable.GetCachedString371();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command087()
        {
            string register = StringTable.GetCachedString375();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command070's float with the same count entry, GetCachedString307, that the
        /// write uses.
        /// </summary>
        public override IProgramContent Command097()
        {
            string register = StringTable.GetCachedString376();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command071's float with count GetCachedString307.
        /// </summary>
        public override IProgramContent Command098()
        {
            string register = StringTable.GetCachedString377();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command099()
        {
            string register = StringTable.GetCachedString378();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command108()
        {
            string register = StringTable.GetCachedString381();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command090()
        {
            string register = StringTable.GetCachedString382();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command100 and Command101 read back the floats of Command073 and Command074 with count
        /// GetCachedString307.
        /// </summary>
        public override IProgramContent Command100()
        {
            string register = StringTable.GetCachedString383();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command101()
        {
            string register = StringTable.GetCachedString384();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command102()
        {
            string register = StringTable.GetCachedString385();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command081()
        {
            string register = StringTable.GetCachedString386();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command103()
        {
            string register = StringTable.GetCachedString387();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command109()
        {
            string register = StringTable.GetCachedString388();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command084()
        {
            string register = StringTable.GetCachedString389();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command106()
        {
            string register = StringTable.GetCachedString390();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command093()
        {
            string register = StringTable.GetCachedString391();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Integer write to GetCachedString392, which Command153 reads back.
        /// </summary>
        public override IProgramContent Command149(string value)
        {
            string register = StringTable.GetCachedString392();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString393, which Command156 reads back.
        /// </summary>
        public override IProgramContent Command150(string value)
        {
            string register = StringTable.GetCachedString393();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Command151, Command152, Command154 and Command155 read GetCachedString394 to 397. No
        /// method in this class writes these keys.
        /// </summary>
        public override IProgramContent Command151()
        {
            string register = StringTable.GetCachedString394();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command152()
        {
            string register = StringTable.GetCachedString395();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command149's integer.
        /// </summary>
        public override IProgramContent Command153()
        {
            string register = StringTable.GetCachedString392();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command154()
        {
            string register = StringTable.GetCachedString396();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command155()
        {
            string register = StringTable.GetCachedString397();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command150's integer.
        /// </summary>
        public override IProgramContent Command156()
        {
            string register = StringTable.GetCachedString393();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Integer write to GetCachedString398, which Command185 reads back.
        /// </summary>
        public override IProgramContent Command158(string value)
        {
            string register = StringTable.GetCachedString398();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Five groups, each writing a different entry from the one it matches. Entry 13 or 400
        /// writes 308, entry 307 or 401 writes 12, entry 308 or 402 writes 13, entry 403 or 404
        /// writes 307, and 405, 406 or 407 writes 403. Command176 accepts the same spellings but
        /// stores the matched entry itself. Command188 reads this register back.
        /// </summary>
        public override IProgramContent Command161(string value)
        {
            string register = StringTable.GetCachedString399();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString400())
                {
                    registerValue = NumConv(StringTable.GetCachedString308());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString401())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString308() || value == StringTable.GetCachedString402())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString403() || value == StringTable.GetCachedString404())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
                else if (value == StringTable.GetCachedString405() || value == StringTable.GetCachedString406() || value == StringTable.GetCachedString407())
                {
                    registerValue = NumConv(StringTable.GetCachedString403());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Same spellings as Command161, but each group writes its own matched entry, for example
        /// entry 307 or 401 writes 307. Called with no argument, value is null and registerValue
        /// stays null. Post delay 250 is the largest here, and no method reads this key back.
        /// </summary>
        public override IProgramContent Command176(string value = null)
        {
            string register = StringTable.GetCachedString408();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString400())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString401())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
                else if (value == StringTable.GetCachedString308() || value == StringTable.GetCachedString402())
                {
                    registerValue = NumConv(StringTable.GetCachedString308());
                }
                else if (value == StringTable.GetCachedString403() || value == StringTable.GetCachedString404())
                {
                    registerValue = NumConv(StringTable.GetCachedString403());
                }
                else if (value == StringTable.GetCachedString405() || value == StringTable.GetCachedString406() || value == StringTable.GetCachedString407())
                {
                    registerValue = NumConv(StringTable.GetCachedString405());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommandWithPostDelay(writeMessage, 250);
            }
            return null;
        }

        /// <summary>
        /// Command165 and Command166 are guarded value-less writes to GetCachedString409 and 410.
        /// </summary>
        public override IProgramContent Command165()
        {
            string register = StringTable.GetCachedString409();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        public override IProgramContent Command166()
        {
            string register = StringTable.GetCachedString410();
            string writeMessage = WriteOnlyInt(register);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString411, which Command198 reads back.
        /// </summary>
        public override IProgramContent Command167(string value)
        {
            string register = StringTable.GetCachedString411();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString412, which Command199 reads back.
        /// </summary>
        public override IProgramContent Command168(string value)
        {
            string register = StringTable.GetCachedString412();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Accepts one spelling per state, with no numeric alternatives. GetCachedString405 writes
        /// entry 12 and GetCachedString414 writes entry 13. Spelling 405 is also the last group in
        /// Command161 and Command176. Command216 reads the register back.
        /// </summary>
        public override IProgramContent Command178(string value)
        {
            string register = StringTable.GetCachedString413();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString405())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString414())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString415, which Command217 reads back.
        /// </summary>
        public override IProgramContent Command179(string value)
        {
            string register = StringTable.GetCachedString415();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Parses with float.TryParse under the current culture, then truncates toward zero with
        /// the int cast, so "12.7" writes 12 and "-3.9" writes -3. Null or unparsable text returns
        /// null before any message is built. Command202 reads the register back.
        /// </summary>
        public override IProgramContent Command169(string value)
        {
            string register = StringTable.GetCachedString416();
            float parsedValue;
            if (float.TryParse(value, out parsedValue))
            {
                int intValue = (int)parsedValue;
                string registerValue = NumConv(intValue.ToString());
                string writeMessage = WriteGeneral(register, registerValue);

                if (writeMessage != null)
                {
                    return BuildCommand(writeMessage);
                }
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString417, which Command205 reads back.
        /// </summary>
        public override IProgramContent Command170(string value)
        {
            string register = StringTable.GetCachedString417();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Three-way choice. Entry 12 or 419 writes 12, entry 13 or 420 writes 13, and entry 307 or
        /// 421 writes 307. Command184 reads it back.
        /// </summary>
        public override IProgramContent Command157(string value)
        {
            string register = StringTable.GetCachedString418();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString419())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString420())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString421())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Two-way choice like Command044. Entry 12, 419 or 14 writes 12, and entry 13, 420 or 15
        /// writes 13. It shares spellings 419 and 420 with Command157. Command206 reads it back.
        /// </summary>
        public override IProgramContent Command171(string value)
        {
            string register = StringTable.GetCachedString422();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString419() || value == StringTable.GetCachedString14())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString420() || value == StringTable.GetCachedString15())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Three-way choice. Entry 12 or 14 writes 12, entry 13 or 424 writes 13, and entry 307 or
        /// 425 writes 307. Command207 reads it back.
        /// </summary>
        public override IProgramContent Command172(string value)
        {
            string register = StringTable.GetCachedString423();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString12() || value == StringTable.GetCachedString14())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString13() || value == StringTable.GetCachedString424())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
                else if (value == StringTable.GetCachedString307() || value == StringTable.GetCachedString425())
                {
                    registerValue = NumConv(StringTable.GetCachedString307());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Value-less write to GetCachedString426, passed to BuildCommand unchecked.
        /// </summary>
        public override IProgramContent Command173()
        {
            string register = StringTable.GetCachedString426();
            string writeMessage = WriteOnlyInt(register);
            return BuildCommand(writeMessage);
        }

        /// <summary>
        /// Same parse-and-truncate flow as Command169, for the GetCachedString427 register, which
        /// Command210 reads back.
        /// </summary>
        public override IProgramContent Command174(string value)
        {
            string register = StringTable.GetCachedString427();
            float parsedValue;
            if (float.TryParse(value, out parsedValue))
            {
                int intValue = (int)parsedValue;
                string registerValue = NumConv(intValue.ToString());
                string writeMessage = WriteGeneral(register, registerValue);

                if (writeMessage != null)
                {
                    return BuildCommand(writeMessage);
                }
            }
            return null;
        }

        /// <summary>
        /// Two-way choice. GetCachedString429 or 12 writes entry 12, and GetCachedString430 or 13
        /// writes entry 13. Command213 reads it back.
        /// </summary>
        public override IProgramContent Command175(string value)
        {
            string register = StringTable.GetCachedString428();
            string registerValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if (value == StringTable.GetCachedString429() || value == StringTable.GetCachedString12())
                {
                    registerValue = NumConv(StringTable.GetCachedString12());
                }
                else if (value == StringTable.GetCachedString430() || value == StringTable.GetCachedString13())
                {
                    registerValue = NumConv(StringTable.GetCachedString13());
                }
            }
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Boolean write to GetCachedString431, which Command218 reads back.
        /// </summary>
        public override IProgramContent Command180(string value)
        {
            string register = StringTable.GetCachedString431();
            string registerValue = BoolConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Integer write to GetCachedString432, which Command219 reads back.
        /// </summary>
        public override IProgramContent Command181(string value)
        {
            string register = StringTable.GetCachedString432();
            string registerValue = NumConv(value);
            string writeMessage = WriteGeneral(register, registerValue);

            if (writeMessage != null)
            {
                return BuildCommand(writeMessage);
            }
            return null;
        }

        /// <summary>
        /// Reads back Command158's integer.
        /// </summary>
        public override IProgramContent Command185()
        {
            string register = StringTable.GetCachedString398();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Read-only register GetCachedString433. No method in this class writes it.
        /// </summary>
        public override IProgramContent Command187()
        {
            string register = StringTable.GetCachedString433();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back the register that Command161 writes.
        /// </summary>
        public override IProgramContent Command188()
        {
            string register = StringTable.GetCachedString399();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads GetCachedString434 with the count GetCachedString435, which Command194 also uses.
        /// No method here writes either register.
        /// </summary>
        public override IProgramContent Command193()
        {
            string register = StringTable.GetCachedString434();
            string registerCount = StringTable.GetCachedString435();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads GetCachedString436 with its own count entry GetCachedString437, and has no
        /// matching write here.
        /// </summary>
        public override IProgramContent Command214()
        {
            string register = StringTable.GetCachedString436();
            string registerCount = StringTable.GetCachedString437();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command194()
        {
            string register = StringTable.GetCachedString438();
            string registerCount = StringTable.GetCachedString435();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Read-only register GetCachedString439, read without a count.
        /// </summary>
        public override IProgramContent Command195()
        {
            string register = StringTable.GetCachedString439();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads GetCachedString440 with the count GetCachedString441, and has no writer in this
        /// class.
        /// </summary>
        public override IProgramContent Command215()
        {
            string register = StringTable.GetCachedString440();
            string registerCount = StringTable.GetCachedString441();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command196 and Command197 read GetCachedString442 and 443 with count GetCachedString307,
        /// the same count the float reads use.
        /// </summary>
        public override IProgramContent Command196()
        {
            string register = StringTable.GetCachedString442();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command197()
        {
            string register = StringTable.GetCachedString443();
            string registerCount = StringTable.GetCachedString307();
            string readMessage = Read(register, registerCount);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command198 and Command199 read back Command167's boolean and Command168's integer.
        /// </summary>
        public override IProgramContent Command198()
        {
            string register = StringTable.GetCachedString411();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command199()
        {
            string register = StringTable.GetCachedString412();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command216 and Command217 read back the registers of Command178 and Command179.
        /// </summary>
        public override IProgramContent Command216()
        {
            string register = StringTable.GetCachedString413();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command217()
        {
            string register = StringTable.GetCachedString415();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command202 and Command205 read back the registers of Command169 and Command170.
        /// </summary>
        public override IProgramContent Command202()
        {
            string register = StringTable.GetCachedString416();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command205()
        {
            string register = StringTable.GetCachedString417();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Reads back Command157's three-way choice.
        /// </summary>
        public override IProgramContent Command184()
        {
            string register = StringTable.GetCachedString418();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command206 and Command207 read back the choices of Command171 and Command172.
        /// </summary>
        public override IProgramContent Command206()
        {
            string register = StringTable.GetCachedString422();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command207()
        {
            string register = StringTable.GetCachedString423();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Read-only register GetCachedString444. No method in this class writes it.
        /// </summary>
        public override IProgramContent Command208()
        {
            string register = StringTable.GetCachedString444();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command210 and Command213 read back the registers of Command174 and Command175.
        /// </summary>
        public override IProgramContent Command210()
        {
            string register = StringTable.GetCachedString427();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command213()
        {
            string register = StringTable.GetCachedString428();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        /// <summary>
        /// Command218 and Command219 read back Command180's boolean and Command181's integer, the
        /// last write/read pair in this class.
        /// </summary>
        public override IProgramContent Command218()
        {
            string register = StringTable.GetCachedString431();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }

        public override IProgramContent Command219()
        {
            string register = StringTable.GetCachedString432();
            string readMessage = Read(register);
            return BuildDefaultCommand(readMessage);
        }
    }
}
