/*
 * Turns control-panel requests into command objects for a device reached over EtherCAT. Each
 * public CommandNNN override does the same few steps. It takes a parameter key from
 * Strings.StringTable, optionally turns the caller's text into a parameter value, and wraps key
 * and value in a read or write message through the EtherCATHelper wrappers. It then passes that
 * message to a CommandFactoryBase builder. Writes go to BuildCommand, or to
 * BuildCommandWithPostDelay with one of the wait constants, and reads go to BuildDefaultCommand.
 * Many keys are used by both a write method and a read method, so changing a key in one usually
 * means changing its partner too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.Products.Enums;

namespace DeviceProgramming
{
    internal class EtherCatDeviceController
        : CommandFactoryBase
    {
        #region Constants

        #region Command parameters constants

        #region Wait for message times

        /// <summary>
        /// Milliseconds passed to BuildCommandWithPostDelay as the time to wait for the device's
        /// answer. Reads never pass a wait here; they go through BuildDefaultCommand.
        /// </summary>
        private const int LongWaitTimeInMs = 100;
        /// <summary>
        /// 10 ms wait, used by Command112. Command119 doubles it to 20 ms, which equals
        /// MediumWaitTimeInMs.
        /// </summary>
        private const int ShortWaitTimeInMs = 10;
        /// <summary>
        /// 20 ms wait, used only by Command011.
        /// </summary>
        private const int MediumWaitTimeInMs = 20;
        /// <summary>
        /// 250 ms, the longest wait in the class, used only by Command176 after its mapped write.
        /// </summary>
        private const int PortConfigurationOperationCompleteWaitTimeInMs = 250;

        #endregion

        #region Bool parameters

        private const string BoolParameterFalseAsString = "0";

        private const string BoolParameterTrueAsString = "1";

        private const string OffOnControlParameterOff = "off";
        private const string OffOnControlParameterOn = "on";

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Hands ELanguage.SDOPDO and the fixed arguments 5 and 0 to CommandFactoryBase. The class
        /// adds no fields of its own, so every command method works only from its arguments, the
        /// string table and the base builders.
        /// </summary>
        public EtherCatDeviceController()
            : base(ELanguage.SDOPDO, 5, 0)
        {
        }

        #region Helper Methods

        /// <summary>
        /// Three-argument form. For the float writes (Command070, 071, 073, 074) the third argument
        /// is a sub-index string. For the list writes (Command113, 115, 117, 128, 130, 132) it is
        /// an item count.
        /// </summary>
        private string CreateWriteMessage(string parameter, string value, string additionalValue)
        {
            return EtherCATHelper.CreateWriteMessageStructure(parameter, value, additionalValue);
        }

        /// <summary>
        /// Value form, used by most setters. The value may be null when a mapping method found no
        /// match or the caller passed null, and most callers test the returned message for null
        /// before building.
        /// </summary>
        private string CreateWriteMessage(string parameter, string value)
        {
            return EtherCATHelper.CreateWriteMessageStructure(parameter, value);
        }

        /// <summary>
        /// Key-only form, used by writes that carry no value, such as Command002, Command045 or
        /// Command114.
        /// </summary>
        private string CreateWriteMessage(string parameter)
        {
            return EtherCATHelper.CreateWriteMessageStructure(parameter);
        }

        /// <summary>
        /// Sub-indexed read. The sub-index strings all come from the string table, and each one is
        /// chosen to match a write elsewhere in the class or a fixed slot of a read-only key.
        /// </summary>
        private string CreateReadMessage(string parameter, string subIndex)
        {
            return EtherCATHelper.CreateReadMessageStructure(parameter, subIndex);
        }

        private string CreateReadMessage(string parameter)
        {
            return EtherCATHelper.CreateReadMessageStructure(parameter);
        }

        /// <summary>
        /// Used by the value-list writes. Their count comes from a separate values.Count() call, so
        /// the payload and the count are produced by two passes over the same sequence.
        /// </summary>
        private string CreateParameterFromValues(IEnumerable<string> values)
        {
            return EtherCATHelper.CreateParameterFromValues(values);
        }

        /// <summary>
        /// Used by the time-list writes, whose callers send a count of two per time entry. For
        /// example, three times give a count of 6.
        /// </summary>
        private string CreateParameterFromTimes(IEnumerable<string> times)
        {
            return EtherCATHelper.CreateParameterFromTimes(times);
        }

        /// <summary>
        /// Used both on the caller's raw text and on fixed table strings that the mapping methods
        /// choose, such as GetCachedString12 or GetCachedString13.
        /// </summary>
        private string ConvertIntParameter(string value)
        {
            return EtherCATHelper.ConvertIntParameterToString(value);
        }

        /// <summary>
        /// Used only by the four sub-indexed float writes, Command070, 071, 073 and 074.
        /// </summary>
        private string ConvertFloatParameter(string value)
        {
            return EtherCATHelper.ConvertFloatParameterToString(value);
        }

        /// <summary>
        /// Converts a caller's boolean text for the many on/off setters. The result goes straight
        /// into the value form of CreateWriteMessage.
        /// </summary>
        private string ConvertBoolParameter(string value)
        {
            return EtherCATHelper.ConvertBoolParameterToString(value);
        }

        #endregion

        #region Commands - CLI "R/W" Algorithm

        /// <summary>
        /// Integer write whose key Command012 reads back. When the helper yields no message, the
        /// method returns null rather than a command, so callers must be ready for a null result.
        /// </summary>
        public override IProgramContent Command001(string value)
        {
            string parameter = Strings.StringTable.GetCachedString521();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Sends its key with no value. Command015 reads the same key.
        /// </summary>
        public override IProgramContent Command002()
        {
            string parameter = Strings.StringTable.GetCachedString522();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Boolean write. Command017 reads the same key.
        /// </summary>
        public override IProgramContent Command003(string value)
        {
            string parameter = Strings.StringTable.GetCachedString523();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write followed by a LongWaitTimeInMs (100 ms) post delay. No read method in this
        /// class uses its key.
        /// </summary>
        public override IProgramContent Command004(string value)
        {
            string parameter = Strings.StringTable.GetCachedString524();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? BuildCommandWithPostDelay(message, LongWaitTimeInMs) : null;
        }

        /// <summary>
        /// Key-only write. No read method in this class uses its key.
        /// </summary>
        public override IProgramContent Command005()
        {
            string parameter = Strings.StringTable.GetCachedString525();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Integer write with the 100 ms post delay, like Command004. Its key is not read anywhere
        /// in this class.
        /// </summary>
        public override IProgramContent Command006(string value)
        {
            string parameter = Strings.StringTable.GetCachedString526();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Integer write with no delay. Command018 reads the same key.
        /// </summary>
        public override IProgramContent Command007(string value)
        {
            string parameter = Strings.StringTable.GetCachedString527();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Key-only write. It is not read back here, and neither are the keys of Command009 and
        /// Command010 below.
        /// </summary>
        public override IProgramContent Command008()
        {
            string parameter = Strings.StringTable.GetCachedString528();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Key-only write with no partner read.
        /// </summary>
        public override IProgramContent Command009()
        {
            string parameter = Strings.StringTable.GetCachedString529();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Key-only write with no partner read.
        /// </summary>
        public override IProgramContent Command010()
        {
            string parameter = Strings.StringTable.GetCachedString530();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Key-only write that waits MediumWaitTimeInMs (20 ms) afterwards, the only key-only
        /// command that asks for a delay.
        /// </summary>
        public override IProgramContent Command011()
        {
            string parameter = Strings.StringTable.GetCachedString531();
            string message = CreateWriteMessage(parameter);
            return BuildCommandWithPostDelay(message, MediumWaitTimeInMs);
        }

        /// <summary>
        /// Reads the key written by Command001.
        /// </summary>
        public override IProgramContent Command012()
        {
            string parameter = Strings.StringTable.GetCachedString521();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key: no write method in this class uses GetCachedString532.
        /// </summary>
        public override IProgramContent Command013()
        {
            string parameter = Strings.StringTable.GetCachedString532();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads with the sub-index from GetCachedString309, the only place that sub-index appears
        /// in the class.
        /// </summary>
        public override IProgramContent Command014()
        {
            string parameter = Strings.StringTable.GetCachedString533();
            string subIndex = Strings.StringTable.GetCachedString309();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the key sent by Command002.
        /// </summary>
        public override IProgramContent Command015()
        {
            string parameter = Strings.StringTable.GetCachedString522();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command016()
        {
            string parameter = Strings.StringTable.GetCachedString534();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command003.
        /// </summary>
        public override IProgramContent Command017()
        {
            string parameter = Strings.StringTable.GetCachedString523();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command007.
        /// </summary>
        public override IProgramContent Command018()
        {
            string parameter = Strings.StringTable.GetCachedString527();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command019()
        {
            string parameter = Strings.StringTable.GetCachedString535();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command020()
        {
            string parameter = Strings.StringTable.GetCachedString536();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Boolean write. Command027 reads the same key.
        /// </summary>
        public override IProgramContent Command025(string value)
        {
            string parameter = Strings.StringTable.GetCachedString537();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the boolean written by Command025.
        /// </summary>
        public override IProgramContent Command027()
        {
            string parameter = Strings.StringTable.GetCachedString537();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Boolean write. Command028 reads the same key.
        /// </summary>
        public override IProgramContent Command023(string value)
        {
            string parameter = Strings.StringTable.GetCachedString538();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the boolean written by Command023.
        /// </summary>
        public override IProgramContent Command028()
        {
            string parameter = Strings.StringTable.GetCachedString538();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Boolean write whose key no read method here uses.
        /// </summary>
        public override IProgramContent Command024(string value)
        {
            string parameter = Strings.StringTable.GetCachedString539();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with no partner read.
        /// </summary>
        public override IProgramContent Command021()
        {
            string parameter = Strings.StringTable.GetCachedString540();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Boolean write. Command026 reads the same key.
        /// </summary>
        public override IProgramContent Command022(string value)
        {
            string parameter = Strings.StringTable.GetCachedString541();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the boolean written by Command022.
        /// </summary>
        public override IProgramContent Command026()
        {
            string parameter = Strings.StringTable.GetCachedString541();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command031()
        {
            string parameter = Strings.StringTable.GetCachedString542();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command039()
        {
            string parameter = Strings.StringTable.GetCachedString543();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command038()
        {
            string parameter = Strings.StringTable.GetCachedString544();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command040()
        {
            string parameter = Strings.StringTable.GetCachedString545();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Boolean write. Command063 reads the same key.
        /// </summary>
        public override IProgramContent Command051(string value)
        {
            string parameter = Strings.StringTable.GetCachedString546();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command053 reads the same key.
        /// </summary>
        public override IProgramContent Command041(string value)
        {
            string parameter = Strings.StringTable.GetCachedString547();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command054 reads the same key.
        /// </summary>
        public override IProgramContent Command043(string value)
        {
            string parameter = Strings.StringTable.GetCachedString548();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command055 reads the same key.
        /// </summary>
        public override IProgramContent Command042(string value)
        {
            string parameter = Strings.StringTable.GetCachedString549();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Two-way mapping. After lowercasing, input equal to GetCachedString336, 12 or 14 sends
        /// the integer form of GetCachedString12, and input equal to GetCachedString337, 13 or 15
        /// sends GetCachedString13. Any other text, and null, leaves parameterValue null.
        /// Command056 reads the key.
        /// </summary>
        public override IProgramContent Command044(string value)
        {
            string parameter = Strings.StringTable.GetCachedString550();
            string parameterValue = null;
            if (value != null)
            {
                // ToLower follows the current culture, and the comparisons below are ordinal ==. A
                // table string containing capital letters could therefore never match.
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString336()) || (value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString14()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString337()) || (value == Strings.StringTable.GetCachedString13())
                         || (value == Strings.StringTable.GetCachedString15()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
            }
            // An unmatched or null input reaches CreateWriteMessage with a null value, and only
            // the null test on the returned message decides whether a command is built.
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with no partner read.
        /// </summary>
        public override IProgramContent Command045()
        {
            string parameter = Strings.StringTable.GetCachedString551();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Three-way mapping. GetCachedString12 or 14 sends 12, GetCachedString13 or 340 sends 13,
        /// and GetCachedString307 or 341 sends 307, each through ConvertIntParameter. Command236
        /// reads the key back.
        /// </summary>
        public override IProgramContent Command046(string value)
        {
            string parameter = Strings.StringTable.GetCachedString552();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString14()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString340()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString341()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command057 reads the same key.
        /// </summary>
        public override IProgramContent Command047(string value)
        {
            string parameter = Strings.StringTable.GetCachedString553();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command060 reads the same key.
        /// </summary>
        public override IProgramContent Command048(string value)
        {
            string parameter = Strings.StringTable.GetCachedString554();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command061 reads the same key.
        /// </summary>
        public override IProgramContent Command049(string value)
        {
            string parameter = Strings.StringTable.GetCachedString555();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Three-way mapping with the same outputs as Command046, but the aliases for the second
        /// and third values are GetCachedString346 and 224, not 340 and 341. The two methods
        /// therefore cannot share one table. Command062 reads the key.
        /// </summary>
        public override IProgramContent Command050(string value)
        {
            string parameter = Strings.StringTable.GetCachedString556();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString14()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString346()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString224()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the boolean written by Command051.
        /// </summary>
        public override IProgramContent Command063()
        {
            string parameter = Strings.StringTable.GetCachedString546();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command041.
        /// </summary>
        public override IProgramContent Command053()
        {
            string parameter = Strings.StringTable.GetCachedString547();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command043.
        /// </summary>
        public override IProgramContent Command054()
        {
            string parameter = Strings.StringTable.GetCachedString548();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command042.
        /// </summary>
        public override IProgramContent Command055()
        {
            string parameter = Strings.StringTable.GetCachedString549();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command052()
        {
            string parameter = Strings.StringTable.GetCachedString557();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command044.
        /// </summary>
        public override IProgramContent Command056()
        {
            string parameter = Strings.StringTable.GetCachedString550();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read partner of Command046, using the same key from GetCachedString552.
        /// </summary>
        public override IProgramContent Command236()
        {
            string parameter = Strings.StringTable.GetCachedString552();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command047.
        /// </summary>
        public override IProgramContent Command057()
        {
            string parameter = Strings.StringTable.GetCachedString553();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command048.
        /// </summary>
        public override IProgramContent Command060()
        {
            string parameter = Strings.StringTable.GetCachedString554();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command049.
        /// </summary>
        public override IProgramContent Command061()
        {
            string parameter = Strings.StringTable.GetCachedString555();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command050.
        /// </summary>
        public override IProgramContent Command062()
        {
            string parameter = Strings.StringTable.GetCachedString556();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Integer write with an alias step. Lowercased input equal to GetCachedString94 or 349 is
        /// replaced by GetCachedString350 before conversion. When a message results, the command
        /// waits ShortWaitTimeInMs (10 ms). Command137 reads the key.
        /// </summary>
        public override IProgramContent Command112(string value)
        {
            string parameter = Strings.StringTable.GetCachedString558();
            if (value != null)
            {
                value = value.ToLower();

                // Unlike the other mapping methods, unmatched text is not dropped here. It stays
                // as the lowercased input and still goes to ConvertIntParameter.
                if ((value == Strings.StringTable.GetCachedString94()) || (value == Strings.StringTable.GetCachedString349()))
                    value = Strings.StringTable.GetCachedString350();
            }
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? BuildCommandWithPostDelay(message, ShortWaitTimeInMs) : null;
        }

        /// <summary>
        /// Value-list write. The payload comes from CreateParameterFromValues, and the third
        /// argument is the item count as text, so four values give "4". A null list gives a null
        /// count. The command waits 100 ms, and Command138 reads the key at sub-index 368.
        /// </summary>
        public override IProgramContent Command113(IEnumerable<string> values)
        {
            string parameter = Strings.StringTable.GetCachedString559();
            // Count() walks values here and CreateParameterFromValues walks it again. The count
            // matches the payload only when both passes yield the same items.
            string count = values != null ? values.Count().ToString() : null;
            string message = CreateWriteMessage(parameter, CreateParameterFromValues(values), count);
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Time-list write whose count is two per entry: three times give 2 * 3 = 6. The command
        /// waits 100 ms, and Command139 reads the key at sub-index 369.
        /// </summary>
        public override IProgramContent Command115(IEnumerable<string> times)
        {
            string parameter = Strings.StringTable.GetCachedString560();
            // Making count an int? lets a null times skip times.Count(), which would throw on
            // null, and leaves count without a value.
            int? count = (times == null)
                            ? (int?)null
                            : 2 * times.Count();
            // ToString on a Nullable<int> with no value does not throw, so a null times still
            // reaches the message helper.
            string message = CreateWriteMessage(parameter, CreateParameterFromTimes(times), count.ToString());
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Value-list write like Command113, with the count taken from values.Count(). Command140
        /// reads it at sub-index 368.
        /// </summary>
        public override IProgramContent Command117(IEnumerable<string> values)
        {
            string parameter = Strings.StringTable.GetCachedString561();
            string count = values != null ? values.Count().ToString() : null;
            string message = CreateWriteMessage(parameter, CreateParameterFromValues(values), count);
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Integer write that waits ShortWaitTimeInMs * 2 = 20 ms. Command141 reads the key.
        /// </summary>
        public override IProgramContent Command119(string value)
        {
            string parameter = Strings.StringTable.GetCachedString562();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? BuildCommandWithPostDelay(message, ShortWaitTimeInMs * 2) : null;
        }

        /// <summary>
        /// Two-way mapping. GetCachedString356 or 12 sends 12, and GetCachedString337 or 13 sends
        /// 13. GetCachedString337 is also an alias in Command044, with the same target. Command144
        /// reads the key.
        /// </summary>
        public override IProgramContent Command122(string value)
        {
            string parameter = Strings.StringTable.GetCachedString563();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString356()) || (value == Strings.StringTable.GetCachedString12()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString337()) || (value == Strings.StringTable.GetCachedString13()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write with the 100 ms post delay. No read method here uses its key.
        /// </summary>
        public override IProgramContent Command125(string value)
        {
            string parameter = Strings.StringTable.GetCachedString564();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? BuildCommandWithPostDelay(message, LongWaitTimeInMs) : null;
        }

        /// <summary>
        /// Value-list write, same steps as Command113. Command146 reads it at sub-index 368.
        /// </summary>
        public override IProgramContent Command128(IEnumerable<string> values)
        {
            string parameter = Strings.StringTable.GetCachedString565();
            string count = values != null ? values.Count().ToString() : null;
            string message = CreateWriteMessage(parameter, CreateParameterFromValues(values), count);
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Time-list write mirroring Command115, including the count of two per entry. Command145
        /// reads it at sub-index 369.
        /// </summary>
        public override IProgramContent Command130(IEnumerable<string> times)
        {
            string parameter = Strings.StringTable.GetCachedString566();
            int? count = (times == null)
                            ? (int?)null
                            : 2 * times.Count();
            string message = CreateWriteMessage(parameter, CreateParameterFromTimes(times), count.ToString());
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Value-list write, same steps as Command113. Command147 reads it at sub-index 368.
        /// </summary>
        public override IProgramContent Command132(IEnumerable<string> values)
        {
            string parameter = Strings.StringTable.GetCachedString567();
            string count = values != null ? values.Count().ToString() : null;
            string message = CreateWriteMessage(parameter, CreateParameterFromValues(values), count);
            return BuildCommandWithPostDelay(message, LongWaitTimeInMs);
        }

        /// <summary>
        /// Key-only write that returns null when no message is built. Its key is not read back
        /// here.
        /// </summary>
        public override IProgramContent Command114()
        {
            string parameter = Strings.StringTable.GetCachedString568();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command116()
        {
            string parameter = Strings.StringTable.GetCachedString569();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command118()
        {
            string parameter = Strings.StringTable.GetCachedString570();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command129()
        {
            string parameter = Strings.StringTable.GetCachedString571();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command131()
        {
            string parameter = Strings.StringTable.GetCachedString572();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command133()
        {
            string parameter = Strings.StringTable.GetCachedString573();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command148 reads the same key.
        /// </summary>
        public override IProgramContent Command134(string value)
        {
            string parameter = Strings.StringTable.GetCachedString574();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the key written by Command112, with no sub-index.
        /// </summary>
        public override IProgramContent Command137()
        {
            string parameter = Strings.StringTable.GetCachedString558();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command113's value list at sub-index 368. Command140, 146 and 147 use the same
        /// sub-index for the other value lists.
        /// </summary>
        public override IProgramContent Command138()
        {
            string parameter = Strings.StringTable.GetCachedString559();
            string subIndex = Strings.StringTable.GetCachedString368();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command115's time list at sub-index 369. Both time-list keys use that sub-index,
        /// the other in Command145.
        /// </summary>
        public override IProgramContent Command139()
        {
            string parameter = Strings.StringTable.GetCachedString560();
            string subIndex = Strings.StringTable.GetCachedString369();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command117's value list at sub-index 368.
        /// </summary>
        public override IProgramContent Command140()
        {
            string parameter = Strings.StringTable.GetCachedString561();
            string subIndex = Strings.StringTable.GetCachedString368();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command119.
        /// </summary>
        public override IProgramContent Command141()
        {
            string parameter = Strings.StringTable.GetCachedString562();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command122.
        /// </summary>
        public override IProgramContent Command144()
        {
            string parameter = Strings.StringTable.GetCachedString563();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command130's time list at sub-index 369.
        /// </summary>
        public override IProgramContent Command145()
        {
            string parameter = Strings.StringTable.GetCachedString566();
            string subIndex = Strings.StringTable.GetCachedString369();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command128's value list at sub-index 368.
        /// </summary>
        public override IProgramContent Command146()
        {
            string parameter = Strings.StringTable.GetCachedString565();
            string subIndex = Strings.StringTable.GetCachedString368();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads Command132's value list at sub-index 368.
        /// </summary>
        public override IProgramContent Command147()
        {
            string parameter = Strings.StringTable.GetCachedString567();
            string subIndex = Strings.StringTable.GetCachedString368();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command134.
        /// </summary>
        public override IProgramContent Command148()
        {
            string parameter = Strings.StringTable.GetCachedString574();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Boolean write. Command096 reads the same key.
        /// </summary>
        public override IProgramContent Command069(string value)
        {
            string parameter = Strings.StringTable.GetCachedString575();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Three-way mapping. GetCachedString12 or 372 sends 12, GetCachedString13 or 373 sends 13,
        /// and GetCachedString307 or 374 sends 307. Command079 uses the identical table for another
        /// key. Command107 reads this one.
        /// </summary>
        public override IProgramContent Command078(string value)
        {
            string parameter = Strings.StringTable.GetCachedString576();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();

                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString372()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString373()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString374()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Passes the caller's text unconverted as the value. Command087 reads the same key.
        /// </summary>
        public override IProgramContent Command067(string value)
        {
            string parameter = Strings.StringTable.GetCachedString577();
            string message = CreateWriteMessage(parameter, value);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Float write at the fixed sub-index GetCachedString307. Command097 reads back at that
        /// same sub-index.
        /// </summary>
        public override IProgramContent Command070(string value)
        {
            string parameter = Strings.StringTable.GetCachedString578();
            string subIndex = Strings.StringTable.GetCachedString307();
            string parameterValue = ConvertFloatParameter(value);
            // The argument order is key, value, sub-index. Swapping the last two would send the
            // sub-index as the value.
            string message = CreateWriteMessage(parameter, parameterValue, subIndex);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Float write at sub-index 307, read back by Command098.
        /// </summary>
        public override IProgramContent Command071(string value)
        {
            string parameter = Strings.StringTable.GetCachedString579();
            string subIndex = Strings.StringTable.GetCachedString307();
            string parameterValue = ConvertFloatParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue, subIndex);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Three-way mapping. GetCachedString12 or 319 sends 12, GetCachedString13 or 379 sends 13,
        /// and GetCachedString307 or 380 sends 307. Command075 shares this table, and Command099
        /// reads this key.
        /// </summary>
        public override IProgramContent Command072(string value)
        {
            string parameter = Strings.StringTable.GetCachedString580();
            string parameterValue = null;

            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString319()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString379()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString380()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Same three-way table as Command078, applied to the key from GetCachedString581.
        /// Command108 reads it back.
        /// </summary>
        public override IProgramContent Command079(string value)
        {
            string parameter = Strings.StringTable.GetCachedString581();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();

                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString372()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString373()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString374()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Passes the raw text as the value. Command090 reads the same key.
        /// </summary>
        public override IProgramContent Command066(string value)
        {
            string parameter = Strings.StringTable.GetCachedString582();
            string message = CreateWriteMessage(parameter, value);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Float write at sub-index 307, read back by Command100.
        /// </summary>
        public override IProgramContent Command073(string value)
        {
            string parameter = Strings.StringTable.GetCachedString583();
            string subIndex = Strings.StringTable.GetCachedString307();
            string parameterValue = ConvertFloatParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue, subIndex);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Float write at sub-index 307, read back by Command101.
        /// </summary>
        public override IProgramContent Command074(string value)
        {
            string parameter = Strings.StringTable.GetCachedString584();
            string subIndex = Strings.StringTable.GetCachedString307();
            string parameterValue = ConvertFloatParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue, subIndex);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Same three-way table as Command072, applied to its own key. Command102 reads it back.
        /// </summary>
        public override IProgramContent Command075(string value)
        {
            string parameter = Strings.StringTable.GetCachedString585();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString319()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString379()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString380()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Passes the raw text as the value. Command081 reads the same key.
        /// </summary>
        public override IProgramContent Command065(string value)
        {
            string parameter = Strings.StringTable.GetCachedString586();
            string message = CreateWriteMessage(parameter, value);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Integer write. Command103 reads the same key.
        /// </summary>
        public override IProgramContent Command076(string value)
        {
            string parameter = Strings.StringTable.GetCachedString587();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command109 reads the same key.
        /// </summary>
        public override IProgramContent Command080(string value)
        {
            string parameter = Strings.StringTable.GetCachedString588();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Passes the raw text as the value, with a null check on the message. Command084 reads the
        /// key.
        /// </summary>
        public override IProgramContent Command064(string value)
        {
            string parameter = Strings.StringTable.GetCachedString589();
            string message = CreateWriteMessage(parameter, value);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command106 reads the same key.
        /// </summary>
        public override IProgramContent Command077(string value)
        {
            string parameter = Strings.StringTable.GetCachedString590();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Passes the raw text as the value. Command093 reads the same key.
        /// </summary>
        public override IProgramContent Command068(string value)
        {
            string parameter = Strings.StringTable.GetCachedString591();
            string message = CreateWriteMessage(parameter, value);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Reads the boolean written by Command069.
        /// </summary>
        public override IProgramContent Command096()
        {
            string parameter = Strings.StringTable.GetCachedString575();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command078.
        /// </summary>
        public override IProgramContent Command107()
        {
            string parameter = Strings.StringTable.GetCachedString576();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the raw value written by Command067.
        /// </summary>
        public override IProgramContent Command087()
        {
            string parameter = Strings.StringTable.GetCachedString577();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index 307, the slot Command070 writes.
        /// </summary>
        public override IProgramContent Command097()
        {
            string parameter = Strings.StringTable.GetCachedString578();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index 307, the slot Command071 writes.
        /// </summary>
        public override IProgramContent Command098()
        {
            string parameter = Strings.StringTable.GetCachedString579();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command072.
        /// </summary>
        public override IProgramContent Command099()
        {
            string parameter = Strings.StringTable.GetCachedString580();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command079.
        /// </summary>
        public override IProgramContent Command108()
        {
            string parameter = Strings.StringTable.GetCachedString581();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the raw value written by Command066.
        /// </summary>
        public override IProgramContent Command090()
        {
            string parameter = Strings.StringTable.GetCachedString582();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index 307, the slot Command073 writes.
        /// </summary>
        public override IProgramContent Command100()
        {
            string parameter = Strings.StringTable.GetCachedString583();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index 307, the slot Command074 writes.
        /// </summary>
        public override IProgramContent Command101()
        {
            string parameter = Strings.StringTable.GetCachedString584();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command075.
        /// </summary>
        public override IProgramContent Command102()
        {
            string parameter = Strings.StringTable.GetCachedString585();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the raw value written by Command065.
        /// </summary>
        public override IProgramContent Command081()
        {
            string parameter = Strings.StringTable.GetCachedString586();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command076.
        /// </summary>
        public override IProgramContent Command103()
        {
            string parameter = Strings.StringTable.GetCachedString587();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command080.
        /// </summary>
        public override IProgramContent Command109()
        {
            string parameter = Strings.StringTable.GetCachedString588();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the raw value written by Command064.
        /// </summary>
        public override IProgramContent Command084()
        {
            string parameter = Strings.StringTable.GetCachedString589();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command077.
        /// </summary>
        public override IProgramContent Command106()
        {
            string parameter = Strings.StringTable.GetCachedString590();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the raw value written by Command068.
        /// </summary>
        public override IProgramContent Command093()
        {
            string parameter = Strings.StringTable.GetCachedString591();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Integer write. Command153 reads the same key.
        /// </summary>
        public override IProgramContent Command149(string value)
        {
            string parameter = Strings.StringTable.GetCachedString592();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command156 reads the same key.
        /// </summary>
        public override IProgramContent Command150(string value)
        {
            string parameter = Strings.StringTable.GetCachedString593();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command151()
        {
            string parameter = Strings.StringTable.GetCachedString594();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command152()
        {
            string parameter = Strings.StringTable.GetCachedString595();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command149.
        /// </summary>
        public override IProgramContent Command153()
        {
            string parameter = Strings.StringTable.GetCachedString592();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command154()
        {
            string parameter = Strings.StringTable.GetCachedString596();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command155()
        {
            string parameter = Strings.StringTable.GetCachedString597();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command150.
        /// </summary>
        public override IProgramContent Command156()
        {
            string parameter = Strings.StringTable.GetCachedString593();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Five-way mapping in which each group sends a different table string than the one it
        /// matched. For example, input equal to GetCachedString13 (or 400) sends
        /// GetCachedString308, and 307 or 401 sends 12. Then 308 or 402 sends 13, 403 or 404 sends
        /// 307, and 405, 406 or 407 sends 403. Command188 reads the key.
        /// </summary>
        public override IProgramContent Command161(string value)
        {
            string parameter = Strings.StringTable.GetCachedString598();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                // Command176 accepts exactly these input groups but sends each group's own first
                // string. Editing a right-hand side here changes the device value without touching
                // the accepted spellings.
                if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString400()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString308());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString401()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString308()) || (value == Strings.StringTable.GetCachedString402()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString403()) || (value == Strings.StringTable.GetCachedString404()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
                else if ((value == Strings.StringTable.GetCachedString405()) || (value == Strings.StringTable.GetCachedString406())
                         || (value == Strings.StringTable.GetCachedString407()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString403());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Same five input groups as Command161, but each group sends its own first string, so
        /// GetCachedString13 sends 13. A message that is built waits
        /// PortConfigurationOperationCompleteWaitTimeInMs (250 ms). No read method here uses the
        /// key.
        /// </summary>
        public override IProgramContent Command176(string value = null)
        {
            string parameter = Strings.StringTable.GetCachedString599();
            string parameterValue = null;
            // With the default null argument, no branch runs and CreateWriteMessage receives a
            // null value.
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString400()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString401()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
                else if ((value == Strings.StringTable.GetCachedString308()) || (value == Strings.StringTable.GetCachedString402()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString308());
                else if ((value == Strings.StringTable.GetCachedString403()) || (value == Strings.StringTable.GetCachedString404()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString403());
                else if ((value == Strings.StringTable.GetCachedString405()) || (value == Strings.StringTable.GetCachedString406())
                         || (value == Strings.StringTable.GetCachedString407()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString405());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null
                       ? BuildCommandWithPostDelay(message, PortConfigurationOperationCompleteWaitTimeInMs)
                       : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command165()
        {
            string parameter = Strings.StringTable.GetCachedString600();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with a null-checked message and no partner read.
        /// </summary>
        public override IProgramContent Command166()
        {
            string parameter = Strings.StringTable.GetCachedString601();
            string message = CreateWriteMessage(parameter);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command198 reads the same key.
        /// </summary>
        public override IProgramContent Command167(string value)
        {
            string parameter = Strings.StringTable.GetCachedString602();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command199 reads the same key.
        /// </summary>
        public override IProgramContent Command168(string value)
        {
            string parameter = Strings.StringTable.GetCachedString603();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Accepts only two spellings and no numeric alias. Lowercased input equal to
        /// GetCachedString405 sends 12, and GetCachedString414 sends 13. GetCachedString405 is also
        /// accepted by Command161 and Command176, where it leads to other values. Command216 reads
        /// the key.
        /// </summary>
        public override IProgramContent Command178(string value)
        {
            string parameter = Strings.StringTable.GetCachedString604();
            string parameterValue = null;

            if (value != null)
            {
                value = value.ToLower();

                if (value == Strings.StringTable.GetCachedString405())
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if (value == Strings.StringTable.GetCachedString414())
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command217 reads the same key.
        /// </summary>
        public override IProgramContent Command179(string value)
        {
            string parameter = Strings.StringTable.GetCachedString605();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command202 reads the same key.
        /// </summary>
        public override IProgramContent Command169(string value)
        {
            string parameter = Strings.StringTable.GetCachedString606();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command205 reads the same key.
        /// </summary>
        public override IProgramContent Command170(string value)
        {
            string parameter = Strings.StringTable.GetCachedString607();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Three-way mapping. GetCachedString12 or 419 sends 12, GetCachedString13 or 420 sends 13,
        /// and GetCachedString307 or 421 sends 307. Command184 reads the key.
        /// </summary>
        public override IProgramContent Command157(string value)
        {
            string parameter = Strings.StringTable.GetCachedString608();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString419()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString420()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString421()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Two-way mapping that shares aliases 419 and 420 with Command157 for the same first two
        /// targets, and adds GetCachedString14 and 15. Command206 reads the key.
        /// </summary>
        public override IProgramContent Command171(string value)
        {
            string parameter = Strings.StringTable.GetCachedString609();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString419()) || (value == Strings.StringTable.GetCachedString14()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString420()) || (value == Strings.StringTable.GetCachedString15()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Three-way mapping. GetCachedString12 or 14 sends 12, GetCachedString13 or 424 sends 13,
        /// and GetCachedString307 or 425 sends 307. Command207 reads the key.
        /// </summary>
        public override IProgramContent Command172(string value)
        {
            string parameter = Strings.StringTable.GetCachedString610();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString12()) || (value == Strings.StringTable.GetCachedString14()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString13()) || (value == Strings.StringTable.GetCachedString424()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
                else if ((value == Strings.StringTable.GetCachedString307()) || (value == Strings.StringTable.GetCachedString425()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString307());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Key-only write with no partner read.
        /// </summary>
        public override IProgramContent Command173()
        {
            string parameter = Strings.StringTable.GetCachedString611();
            string message = CreateWriteMessage(parameter);
            return base.BuildCommand(message);
        }

        /// <summary>
        /// Writes a scaled integer. Text that float.TryParse rejects, including null, makes the
        /// method return null without building a message. Parsing follows the current culture's
        /// number format, so the accepted decimal separator depends on that culture. Command210
        /// reads the key.
        /// </summary>
        public override IProgramContent Command174(string value)
        {
            string parameter = Strings.StringTable.GetCachedString612();
            float number;
            if (float.TryParse(value, out number))
            {
                // Dividing by 10.0 and then multiplying by 10000 scales by 1000 in double
                // arithmetic, and the result is rounded to the nearest integer. So 2.5 becomes 2500,
                // 3.7 becomes 3700, and -0.0004 becomes 0. If the scaled result falls outside the int
                // range, or the input is NaN or infinity, this unchecked cast gives an unspecified
                // value.
                int scaledNumber = (int)Math.Round(number / 10.0 * 10000);
                string parameterValue = ConvertIntParameter(scaledNumber.ToString());
                string message = CreateWriteMessage(parameter, parameterValue);
                return message != null ? base.BuildCommand(message) : null;
            }
            // Reached only when parsing failed.
            return null;
        }

        /// <summary>
        /// Two-way mapping. GetCachedString429 or 12 sends 12, and GetCachedString430 or 13 sends
        /// 13. Command213 reads the key.
        /// </summary>
        public override IProgramContent Command175(string value)
        {
            string parameter = Strings.StringTable.GetCachedString613();
            string parameterValue = null;
            if (value != null)
            {
                value = value.ToLower();
                if ((value == Strings.StringTable.GetCachedString429()) || (value == Strings.StringTable.GetCachedString12()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString12());
                else if ((value == Strings.StringTable.GetCachedString430()) || (value == Strings.StringTable.GetCachedString13()))
                    parameterValue = ConvertIntParameter(Strings.StringTable.GetCachedString13());
            }
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Boolean write. Command218 reads the same key.
        /// </summary>
        public override IProgramContent Command180(string value)
        {
            string parameter = Strings.StringTable.GetCachedString614();
            string parameterValue = ConvertBoolParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Integer write. Command219 reads the same key.
        /// </summary>
        public override IProgramContent Command181(string value)
        {
            string parameter = Strings.StringTable.GetCachedString615();
            string parameterValue = ConvertIntParameter(value);
            string message = CreateWriteMessage(parameter, parameterValue);
            return message != null ? base.BuildCommand(message) : null;
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command185()
        {
            string parameter = Strings.StringTable.GetCachedString616();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command187()
        {
            string parameter = Strings.StringTable.GetCachedString617();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command161. Command176 writes another key.
        /// </summary>
        public override IProgramContent Command188()
        {
            string parameter = Strings.StringTable.GetCachedString598();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index GetCachedString435, which Command194 also uses.
        /// </summary>
        public override IProgramContent Command193()
        {
            string parameter = Strings.StringTable.GetCachedString618();
            string subIndex = Strings.StringTable.GetCachedString435();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index GetCachedString437, used nowhere else in the class.
        /// </summary>
        public override IProgramContent Command214()
        {
            string parameter = Strings.StringTable.GetCachedString619();
            string subIndex = Strings.StringTable.GetCachedString437();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index 435, the same as Command193, but for another key.
        /// </summary>
        public override IProgramContent Command194()
        {
            string parameter = Strings.StringTable.GetCachedString620();
            string subIndex = Strings.StringTable.GetCachedString435();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key, read without a sub-index.
        /// </summary>
        public override IProgramContent Command195()
        {
            string parameter = Strings.StringTable.GetCachedString621();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads at sub-index GetCachedString441, used only here.
        /// </summary>
        public override IProgramContent Command215()
        {
            string parameter = Strings.StringTable.GetCachedString622();
            string subIndex = Strings.StringTable.GetCachedString441();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key at sub-index 307, the sub-index the float writes also use.
        /// </summary>
        public override IProgramContent Command196()
        {
            string parameter = Strings.StringTable.GetCachedString623();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key at sub-index 307.
        /// </summary>
        public override IProgramContent Command197()
        {
            string parameter = Strings.StringTable.GetCachedString624();
            string subIndex = Strings.StringTable.GetCachedString307();
            string message = CreateReadMessage(parameter, subIndex);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command167.
        /// </summary>
        public override IProgramContent Command198()
        {
            string parameter = Strings.StringTable.GetCachedString602();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command168.
        /// </summary>
        public override IProgramContent Command199()
        {
            string parameter = Strings.StringTable.GetCachedString603();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command178.
        /// </summary>
        public override IProgramContent Command216()
        {
            string parameter = Strings.StringTable.GetCachedString604();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command179.
        /// </summary>
        public override IProgramContent Command217()
        {
            string parameter = Strings.StringTable.GetCachedString605();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command169.
        /// </summary>
        public override IProgramContent Command202()
        {
            string parameter = Strings.StringTable.GetCachedString606();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command170.
        /// </summary>
        public override IProgramContent Command205()
        {
            string parameter = Strings.StringTable.GetCachedString607();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command157.
        /// </summary>
        public override IProgramContent Command184()
        {
            string parameter = Strings.StringTable.GetCachedString608();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command171.
        /// </summary>
        public override IProgramContent Command206()
        {
            string parameter = Strings.StringTable.GetCachedString609();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command172.
        /// </summary>
        public override IProgramContent Command207()
        {
            string parameter = Strings.StringTable.GetCachedString610();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Read-only key with no writer in this class.
        /// </summary>
        public override IProgramContent Command208()
        {
            string parameter = Strings.StringTable.GetCachedString625();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the scaled integer written by Command174, so the value read back is in the scaled
        /// units, not the text passed to Command174.
        /// </summary>
        public override IProgramContent Command210()
        {
            string parameter = Strings.StringTable.GetCachedString612();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the mapped value written by Command175.
        /// </summary>
        public override IProgramContent Command213()
        {
            string parameter = Strings.StringTable.GetCachedString613();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the boolean written by Command180.
        /// </summary>
        public override IProgramContent Command218()
        {
            string parameter = Strings.StringTable.GetCachedString614();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }

        /// <summary>
        /// Reads the integer written by Command181.
        /// </summary>
        public override IProgramContent Command219()
        {
            string parameter = Strings.StringTable.GetCachedString615();
            string message = CreateReadMessage(parameter);
            return base.BuildDefaultCommand(message);
        }
        #endregion
    }
}
