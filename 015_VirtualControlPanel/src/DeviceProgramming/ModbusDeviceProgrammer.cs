/*
 * Adapts the shared programming interface to a device whose parameters and replies are Modbus
 * register values. Setters scale a user value into a register count, pass it to a Commands
 * builder, and then either send the message or return it unsent. Query handlers reverse that step:
 * they rescale the answer or decode raw registers through ModbusHelper, may swap a decoded code
 * for another StringTable entry, store the result with SetAnswer, and always finish with
 * ProcessValidatedResponse. The public scale fields are shared state that the scaled conversions
 * read, so they must be assigned before scaled commands or queries run. When a command builder
 * throws NotImplementedException, the method calls NotifySetFailure and returns false or null.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.Communications.Modbus;
using Strings;

namespace DeviceProgramming
{
    /// <summary>
    /// The write path divides by a scale and multiplies by 53 620. The read path multiplies by the
    /// scale and divides by 53 620. A value written and then read back therefore returns to the
    /// input, except for truncation when sending and three-digit rounding when reading.
    /// </summary>
    internal class ModbusDeviceProgrammer : ProgrammingBase, IDCProgramming, IProgramming
    {
        /// <summary>
        /// Full-scale current for current setters, list and wave current content, and current
        /// replies. It starts at 0. With 0, a setter divides by zero and produces no meaningful
        /// register, and every current reply reads back as "0".
        /// </summary>
        public double CurrentScale;

        /// <summary>
        /// Full-scale voltage read by the voltage, protection-level, list and wave conversions. It
        /// must be set before those run, for the same reason as CurrentScale.
        /// </summary>
        public double VoltageScale;

        /// <summary>
        /// Full-scale power, read only by SetPOWer, its GetSet twin, and the power measurement and
        /// limit replies.
        /// </summary>
        public double PowerScale;

        /// <summary>
        /// Register count that stands for a value equal to the scale. ConvertToRegister multiplies
        /// by it and ConvertToRegister16 divides by it, so changing it on one side alone would
        /// break round trips.
        /// </summary>
        private const int INT16_MAX_VALUE = 53_620;
        /// <summary>
        /// Read only by the PSOK delay setters. The user value is divided by 10 and multiplied by
        /// this, so "2.5" becomes 2500. ValidateSystemPsokDelayReply turns 2500 back into 2.5.
        /// </summary>
        private const double MAX_CURRENT = 10_000.0;
        private const double MAX_POWER = 1000.0;
        /// <summary>
        /// Multiplier for the RIN and trigger delay setters: "0.25" becomes 250 and "1.5" becomes
        /// 1500. Their replies divide by 1 000 to get the value back.
        /// </summary>
        private const double MAX_VOLTAGE = 1000.0;
        /// <summary>
        /// Lower bound for entries kept by ConvertINT16ArrayToFloatArray. Decoded floats below it,
        /// including zero and every negative value, are dropped from the reply.
        /// </summary>
        private const float MAX_VALUE = 0.001f;
        private const string PLACE_HOLDER_NOT_USED = "~";

        /// <summary>
        /// number of digits after the comma (precision) to use when converting values.
        /// </summary>
        private const int PRECISION_DIGITS = 3;

        /// <summary>
        /// The scale fields are not set here and stay 0 until the owner assigns them.
        /// </summary>
        public ModbusDeviceProgrammer(CommandFactoryBase commandFactory, InsertMessageCallback sendMessageCallback, InsertMultiMessageCallback multiOrderCallback)
            : base(commandFactory, sendMessageCallback, multiOrderCallback)
        {
            // Language is fixed to SCPI whatever the factory passed in; only currentText comes
            // from the string table.
            this.language = ELanguage.SCPI; //Default language
            this.currentText = StringTable.GetCachedString645();
        }

        /// <summary>
        /// Returns false on every call.
        /// </summary>
        protected override bool IsSupported()
        {
            return false;
        }

        #region Conversion
        /// <summary>
        /// Base-class answer normalisation for this device. It decodes the register text into a
        /// string through ModbusHelper.ConvertRegisterToString and returns its result unchanged.
        /// </summary>
        protected override string NormalizeAnswer(string answer)
        {
            return ConvertRegisterToString(answer);
        }

        /// <summary>
        /// Each wrapper from here on returns the ModbusHelper result unchanged, including any null.
        /// The handlers that call them decide whether a null is stored or skipped.
        /// </summary>
        private string ConvertRegisterToString(string answer)
        {
            return ModbusHelper.ConvertRegisterToString(answer);
        }

        /// <summary>
        /// Decoder for the power-on time replies, which read the value as an unsigned 32-bit
        /// number.
        /// </summary>
        private string ConvertRegisterToUINT32(string answer)
        {
            return ModbusHelper.ConvertRegisterToUint32(answer);
        }

        /// <summary>
        /// Calls ModbusHelper.ConvertRegisterToUint16. Most status, mode, code and setting replies
        /// below decode through this wrapper.
        /// </summary>
        private string ConvertRegisterToInt16(string answer)
        {
            return ModbusHelper.ConvertRegisterToUint16(answer);
        }

        /// <summary>
        /// Decodes register text as a float. The four slew replies use it directly, and
        /// ConvertINT16ArrayToFloatArray uses it for each register pair.
        /// </summary>
        private string ConvertRegisterToFloat(string answer)
        {
            return ModbusHelper.ConvertRegisterToFloat(answer);
        }

        /// <summary>
        /// Splits a register list answer into item strings. Every list conversion below checks this
        /// result for null before touching it.
        /// </summary>
        private string[] ConvertRegisterToUINT32Array(string answer)
        {
            return ModbusHelper.ParseRegisterStrArray(answer);
        }

        /// <summary>
        /// Scales a user value to a register count: the parsed value is divided by scaleFactor,
        /// multiplied by 53 620 and cast to int. With scale 10, "5" gives 0.5 × 53 620 = "26810",
        /// and "1.23" gives 6595.26, which becomes "6595". Text rejected by double.TryParse
        /// (current culture) returns null.
        /// </summary>
        private string ConvertToRegister(string value, double scaleFactor)
        {
            string retVal = null;
            double val;
            if (double.TryParse(value, out val))
            {
                // The int cast drops the fraction toward zero, and no rounding is applied. A
                // product outside the int range has no defined result in an unchecked cast.
                retVal = ((int)((val / scaleFactor) * INT16_MAX_VALUE)).ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Reverse of ConvertToRegister: register count × scaleFactor ÷ 53 620, rounded to
        /// PRECISION_DIGITS places. Math.Round's default rounds exact midpoints to even. With scale
        /// 10, "26810" gives "5" and "12345" gives 2.30231…, returned as "2.302". Unparsable text
        /// returns null, and callers store that null as the answer.
        /// </summary>
        private string ConvertToRegister16(string value, double scaleFactor)
        {
            double val;
            if (double.TryParse(value, out val))
            {
                // Multiplying before dividing keeps the formula exactly inverse to
                // ConvertToRegister. ToString uses the current culture for the decimal separator.
                return (Math.Round(val * scaleFactor / INT16_MAX_VALUE, PRECISION_DIGITS)).ToString(); //round to 3 digets precision
            }
            return null;
        }

        /// <summary>
        /// Rewrites the content of a list command. The content is split, each item from index 2
        /// onward is scaled with ConvertToRegister, and the items are joined again with string 646.
        /// With scale 10, items [x, y, "1", "2"] become [x, y, "5362", "10724"]. A null split
        /// returns null, and SetContent then receives null.
        /// </summary>
        private string ConvertItemsToRegister(string answer, double scaleFactor)
        {
            string[] items = ConvertRegisterToUINT32Array(answer);

            if (items != null)
            {
                // Starting at 2 leaves the first two items as the command builder produced them.
                // Only the list values after them are rescaled.
                for (int index = 2; index < items.Length; index++)
                {
                    // An item that fails to parse becomes null here. String.Join writes a null
                    // item as an empty entry between separators.
                    items[index] = ConvertToRegister(items[index].ToString(), scaleFactor);
                }
                // The joined string is what the list and wave setters write back with SetContent,
                // so its separator decides how the device sees the items.
                return String.Join(StringTable.GetCachedString646(), items);
            }
            return null;
        }

        /// <summary>
        /// Read-side counterpart for list and wave replies. Every item, the first two included,
        /// goes through ConvertToRegister16, and the results are joined with string 16. With scale
        /// 10, ["5362", "10724"] becomes "1" and "2" joined. Unparsable items come out empty, and a
        /// null split returns null.
        /// </summary>
        private string ConvertItemsToRegister16(string answer, double scaleFactor)
        {
            string[] items = ConvertRegisterToUINT32Array(answer);
            if (items == null)
            {
                return null;
            }

            var converted = new List<string>();

            for (int i = 0; i < items.Length; i++)
            {
                string wd = ConvertToRegister16(items[i], scaleFactor);
                converted.Add(wd);
            }

            // The output separator is string 16, not the string 646 used when splitting and when
            // building commands.
            return String.Join(StringTable.GetCachedString16(), converted);
        }

        /// <summary>
        /// Decodes a list answer into float values, two registers per value. Each kept value is the
        /// float decoder's text, and the values are joined with string 16. Entries that fail float
        /// parsing or fall below MAX_VALUE are left out, so the output can have fewer values than
        /// half the input count.
        /// </summary>
        private string ConvertINT16ArrayToFloatArray(string answer)
        {
            string[] items = ConvertRegisterToUINT32Array(answer);
            if (items == null)
            {
                return null;
            }
            var values = new List<string>();

            // The index steps by two so that each float uses exactly two registers; a trailing
            // unpaired item is skipped.
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                // Re-joining the pair with string 646 gives it the same register-text form a
                // single answer has, so ConvertRegisterToFloat can decode it.
                string regToStr = String.Join(StringTable.GetCachedString646(), new string[] { items[i], items[i + 1] });
                string intToStr = ConvertRegisterToFloat(regToStr);

                float intReg;
                // float.TryParse reads with the current culture. When the check passes, the
                // decoder's own text is added, not a reformatted float.
                if (float.TryParse(intToStr, out intReg) && intReg >= MAX_VALUE)
                {
                    values.Add(intToStr);
                }
            }
            // If nothing passed the filter, this returns an empty string rather than null.
            return String.Join(StringTable.GetCachedString16(), values);
        }
        #endregion

        #region OVERIRDE_INTERFACE_METHODS

        /// <summary>
        /// This handler and the following ones decode the answer with ConvertRegisterToInt16 and
        /// store it, even when the decode gives null. ProcessValidatedResponse runs afterwards in
        /// every case, including when vRM is null.
        /// </summary>
        protected override void ProcessQueryEseResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// ESR reply decoded the same way; the result replaces the answer whether or not it is
        /// null.
        /// </summary>
        protected override void ValidateEsrResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Unlike its neighbours, this handler uses the string decoder and keeps the existing
        /// answer when that decoder returns null.
        /// </summary>
        protected override void ValidateIdnResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToString(vRM.GetAnswer());
                // A null decode skips SetAnswer, so ProcessValidatedResponse sees the answer
                // exactly as it arrived.
                if (answer != null)
                {
                    vRM.SetAnswer(answer);
                }
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// OPC reply: the decoded number replaces the answer with no rescaling or remapping.
        /// </summary>
        protected override void ValidateOpcResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// OPT reply, decoded like the ESE reply above.
        /// </summary>
        protected override void ValidateOptResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// PSC reply: a plain decoded number, stored even when null.
        /// </summary>
        protected override void ValidatePscResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// SRE reply, handled the same as ESE and ESR.
        /// </summary>
        protected override void ValidateSreResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// STB reply, a decoded number with no remapping.
        /// </summary>
        protected override void ValidateStbResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// TST reply decoded with ConvertRegisterToInt16; the decoded value is stored without
        /// interpretation.
        /// </summary>
        protected override void ValidateTstResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Continuous-initiate query reply, decoded as a plain register number.
        /// </summary>
        protected override void ValidateInitiateContinuousQueryResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Display state reply, a plain decoded number.
        /// </summary>
        protected override void ValidateDisplayStateQueryResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Display flash reply; the decoded number is stored as is.
        /// </summary>
        protected override void ValidateDisplayFlashQueryResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Instrument select reply, decoded like the other status numbers.
        /// </summary>
        protected override void ValidateInstrumentSelectQueryResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        #region SETSINGLE s
        /// <summary>
        /// Set and GetSet methods come in pairs that build identical content and reader. The Set
        /// form sends through SendMessage and returns true; the GetSet form returns the unsent
        /// message. The recall parameter reaches Command032 unconverted.
        /// </summary>
        public override bool SetGLOBalRCL(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command032(ParameterNR1);
                // The reader routes the device reply to ValidateSetGlobalRecallResponse. The other
                // constructor arguments are the same in all global setters here.
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                // true only means the message was handed to SendMessage. Any later device reply is
                // handled by the reader's callback.
                return true;
            }
            catch (NotImplementedException)
            {
                // The failure is reported through NotifySetFailure before false is returned, so
                // the caller can learn of it from either side.
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Builds the same message as SetGLOBalRCL without sending it. On NotImplementedException
        /// it still calls NotifySetFailure and returns null, so callers must check for null before
        /// using the message.
        /// </summary>
        public override ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command032(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Reset has no parameter; Command033 alone sets the content.
        /// </summary>
        public override bool SetGLOBalRST(MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command033();
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalRST, with the same reader and the same failure handling.
        /// </summary>
        public override ISendMessage GetSetGLOBalRSTMessage(MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command033();
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// The save slot passes through unchanged, as in the recall setter.
        /// </summary>
        public override bool SetGLOBalSAV(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command034(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalSAV; null is returned when Command034 is not implemented.
        /// </summary>
        public override ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command034(ParameterNR1);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// The current value is scaled with CurrentScale before Command035 is built. With
        /// CurrentScale 10, "5" is sent as "26810". Text that does not parse reaches Command035 as
        /// null.
        /// </summary>
        public override bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                // Reassigning the parameter means only the register count, not the user text, is
                // available from here on.
                ParameterNRFPlus = this.ConvertToRegister(ParameterNRFPlus, CurrentScale);
                IProgramContent content = Commands.Command035(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalCURRent, with the same CurrentScale conversion.
        /// </summary>
        public override ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = this.ConvertToRegister(ParameterNRFPlus, CurrentScale);
                IProgramContent content = Commands.Command035(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// The output state passes through as given; no register scaling applies.
        /// </summary>
        public override bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command036(ParameterBool);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalOUTPut.
        /// </summary>
        public override ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command036(ParameterBool);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Scaled with VoltageScale. With VoltageScale 100, "50" is sent as 50 ÷ 100 × 53 620 =
        /// "26810".
        /// </summary>
        public override bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = this.ConvertToRegister(ParameterNRFPlus, VoltageScale);
                IProgramContent content = Commands.Command037(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                SendSetMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalVOLTage, with the same VoltageScale conversion.
        /// </summary>
        public override ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = this.ConvertToRegister(ParameterNRFPlus, VoltageScale);
                IProgramContent content = Commands.Command037(ParameterNRFPlus);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                return new SendSetMessage(content, reader, options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Measurement replies are parsed directly as numbers and rescaled with
        /// ConvertToRegister16. A null answer is left as it is, and a non-numeric one is replaced
        /// by null.
        /// </summary>
        protected override void ValidateMeasureCurrentResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), CurrentScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Same path with VoltageScale. With VoltageScale 100, a reading of "26810" becomes "50".
        /// </summary>
        protected override void ValidateMeasureVoltageResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Same path with PowerScale; with PowerScale 0, every reading becomes "0".
        /// </summary>
        protected override void ValidateMeasurePowerResponse(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), PowerScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Output mode codes: the decoded value is compared with four StringTable entries and
        /// replaced by the paired entry. Any other value, and null, is stored as decoded.
        /// </summary>
        protected override void ValidateQueryOutputModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer != null)
                {
                    // The checks run in order and stop at the first match, so each decoded code
                    // maps to at most one replacement.
                    if (answer == StringTable.GetCachedString13())
                    {
                        answer = StringTable.GetCachedString647();
                    }
                    else if (answer == StringTable.GetCachedString307())
                    {
                        answer = StringTable.GetCachedString648();
                    }
                    else if (answer == StringTable.GetCachedString308())
                    {
                        answer = StringTable.GetCachedString649();
                    }
                    else if (answer == StringTable.GetCachedString403())
                    {
                        answer = StringTable.GetCachedString650();
                    }
                }
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Output enable reply, a plain decoded number with no remapping.
        /// </summary>
        protected override void ValidateQueryOutputEnableReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Polarity reply with a two-entry mapping. Codes outside the two compared entries pass
        /// through as decoded.
        /// </summary>
        protected override void ValidateQueryOutputEnablePolarityReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer != null)
                {
                    // This mapping compares against entry 12 and entry 13, while the output mode
                    // mapping above starts at entry 13.
                    if (answer == StringTable.GetCachedString12())
                    {
                        answer = StringTable.GetCachedString651();
                    }
                    else if (answer == StringTable.GetCachedString13())
                    {
                        answer = StringTable.GetCachedString652();
                    }
                }
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// ILC reply, stored as the decoded number.
        /// </summary>
        protected override void ValidateQueryOutputIlcReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Power-on state reply, stored as the decoded number.
        /// </summary>
        protected override void ValidateQueryOutputPowerOnReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Foldback delay reply. The decoded count is stored without time scaling, unlike the
        /// trigger delay reply further down.
        /// </summary>
        protected override void ValidateQueryOutputProtectionFoldbackDelayReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Relay 1 reply, a plain decoded number.
        /// </summary>
        protected override void ValidateQueryOutputRelay1Reply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Relay 2 reply, a plain decoded number.
        /// </summary>
        protected override void ValidateQueryOutputRelay2Reply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// TTL trigger mode reply with a three-entry mapping. Its first replacement is the same
        /// entry the output mode mapping uses for a different code.
        /// </summary>
        protected override void ValidateQueryOutputTtlTriggerModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer != null)
                {
                    if (answer == StringTable.GetCachedString12())
                    {
                        answer = StringTable.GetCachedString647();
                    }
                    else if (answer == StringTable.GetCachedString13())
                    {
                        answer = StringTable.GetCachedString653();
                    }
                    else if (answer == StringTable.GetCachedString307())
                    {
                        answer = StringTable.GetCachedString654();
                    }
                }
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Output state reply, a plain decoded number.
        /// </summary>
        protected override void ValidateQueryOutputReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            ProcessValidatedResponse(vRM);
        }
        #endregion

        /// <summary>
        /// These setters build through the base SendSetMessage and BuildSetMessage helpers instead
        /// of creating a MessagePair here. The protection low level is scaled with VoltageScale
        /// first.
        /// </summary>
        public override bool SetVOLTagePROTectionLOWLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ConvertToRegister(ParameterNRfPlus, VoltageScale);
                IProgramContent msg = Commands.Command064(ParameterNRfPlus);
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLowLevelReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetVOLTagePROTectionLOWLEVel; BuildSetMessage's result is returned as is.
        /// </summary>
        public override ISendMessage GetSetVOLTagePROTectionLOWLEVelMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ConvertToRegister(ParameterNRfPlus, VoltageScale);
                IProgramContent msg = Commands.Command064(ParameterNRfPlus);
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLowLevelReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Protection level is scaled with VoltageScale. An unparsable value reaches Command065 as
        /// null.
        /// </summary>
        public override bool SetVOLTagePROTectionLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ConvertToRegister(ParameterNRfPlus, VoltageScale);
                IProgramContent msg = Commands.Command065(ParameterNRfPlus);
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLevelReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetVOLTagePROTectionLEVel.
        /// </summary>
        public override ISendMessage GetSetVOLTagePROTectionLEVelMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ConvertToRegister(ParameterNRfPlus, VoltageScale);
                IProgramContent msg = Commands.Command065(ParameterNRfPlus);
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLevelReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Voltage setpoint, converted the same way as the global voltage setter but sent through
        /// Command066.
        /// </summary>
        public override bool SetVOLTage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, this.VoltageScale);
                IProgramContent msg = Commands.Command066(ParameterNRfPlus);
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetVOLTage.
        /// </summary>
        public override ISendMessage GetSetVOLTageMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, VoltageScale);
                IProgramContent msg = Commands.Command066(ParameterNRfPlus);
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetVoltageReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Current setpoint scaled with CurrentScale. With CurrentScale 10, "1.23" is sent as
        /// "6595" because the cast truncates 6595.26.
        /// </summary>
        public override bool SetCURRent(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, CurrentScale);
                IProgramContent msg = Commands.Command067(ParameterNRfPlus);
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetCurrentReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetCURRent.
        /// </summary>
        public override ISendMessage GetSetCURRentMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, CurrentScale);
                IProgramContent msg = Commands.Command067(ParameterNRfPlus);
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetCurrentReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Power setpoint scaled with PowerScale; PowerScale must be non-zero for a meaningful
        /// register count.
        /// </summary>
        public override bool SetPOWer(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, PowerScale);
                IProgramContent msg = Commands.Command068(ParameterNRfPlus);
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetPowerReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetPOWer.
        /// </summary>
        public override ISendMessage GetSetPOWerMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = this.ConvertToRegister(ParameterNRfPlus, PowerScale);
                IProgramContent msg = Commands.Command068(ParameterNRfPlus);
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateSetPowerReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Protection level readbacks reverse the VoltageScale conversion used by the protection
        /// setters, so a value set and read back differs only by truncation and rounding.
        /// </summary>
        protected override void ValidateQueryVoltageProtectionLevelReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Maximum protection level, rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateQueryVoltageProtectionLevelMaxReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Minimum protection level, rescaled with VoltageScale; a null answer is left alone.
        /// </summary>
        protected override void ValidateProtectionLevelMinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Protection low level, reversing SetVOLTagePROTectionLOWLEVel.
        /// </summary>
        protected override void ValidateProtectionLowLevelReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Maximum of the protection low level, rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateProtectionLowLevelMaxReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Minimum of the protection low level, rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateProtectionLowLevelMinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Current setpoint readback, reversing SetCURRent. With CurrentScale 10, "6595" reads back
        /// as 1.22999…, returned as "1.23".
        /// </summary>
        protected override void ValidateCurrentReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), CurrentScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Maximum current, rescaled with CurrentScale.
        /// </summary>
        protected override void ValidateCurrentMaxReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), CurrentScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Minimum current, rescaled with CurrentScale.
        /// </summary>
        protected override void ValidateCurrentMinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), CurrentScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Voltage setpoint readback, reversing SetVOLTage with VoltageScale.
        /// </summary>
        protected override void ValidateVoltageReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Maximum voltage, rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateVoltageMaxReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Minimum voltage, rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateVoltageMinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), VoltageScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Power setpoint readback, reversing SetPOWer with PowerScale.
        /// </summary>
        protected override void ValidatePowerReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), PowerScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Maximum power, rescaled with PowerScale.
        /// </summary>
        protected override void ValidatePowerMaxReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), PowerScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Minimum power, rescaled with PowerScale.
        /// </summary>
        protected override void ValidatePowerMinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null && vRM.GetAnswer() != null)
            {
                vRM.SetAnswer(ConvertToRegister16(vRM.GetAnswer(), PowerScale));
            }

            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// The external limit is decoded as a plain register number and not rescaled by
        /// CurrentScale, unlike the current setpoint replies above.
        /// </summary>
        protected override void ValidateCurrentExternalLimitReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Slew rates are decoded as floats, not as scaled register counts.
        /// </summary>
        protected override void ValidateCurrentSlewDownReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToFloat(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Upward current slew, decoded as a float like the downward one.
        /// </summary>
        protected override void ValidateCurrentSlewUpReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToFloat(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Current mode reply, a plain decoded number.
        /// </summary>
        protected override void ValidateCurrentModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Downward voltage slew, decoded as a float.
        /// </summary>
        protected override void ValidateVoltageSlewDownReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToFloat(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Upward voltage slew, decoded as a float.
        /// </summary>
        protected override void ValidateVoltageSlewUpReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToFloat(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Voltage mode reply, a plain decoded number.
        /// </summary>
        protected override void ValidateVoltageModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Low protection delay, stored as the decoded count without time scaling.
        /// </summary>
        protected override void ValidateProtectionLowDelayReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Power state reply, a plain decoded number.
        /// </summary>
        protected override void ValidatePowerStateReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// External current mode, a plain decoded number.
        /// </summary>
        protected override void ValidateCurrentExternalModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// External voltage mode, a plain decoded number.
        /// </summary>
        protected override void ValidateVoltageExternalModeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Low protection state, a plain decoded number.
        /// </summary>
        protected override void ValidateProtectionLowStateReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }
        #endregion

        #region SEQUNECE/SYSTEM

        /// <summary>
        /// List values are scaled after the content is built, because ConvertItemsToRegister works
        /// on the built content string rather than on the input list.
        /// </summary>
        public override bool SetLISTCURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command113(ParameterNRfPlusList);
                // Only items from index 2 onward are rescaled with CurrentScale. If the content
                // cannot be split, SetContent receives null.
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), CurrentScale));
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateListCurrentSetReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetLISTCURRent, with the same build, rescale and replace order.
        /// </summary>
        public override ISendMessage GetSetLISTCURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command113(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), CurrentScale));
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateListCurrentSetReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Voltage list: same build-then-rewrite order as the current list, scaled with
        /// VoltageScale.
        /// </summary>
        public override bool SetLISTVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command117(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), VoltageScale));
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateListVoltageSetReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetLISTVOLTage.
        /// </summary>
        public override ISendMessage GetSetLISTVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command117(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), VoltageScale));
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateListVoltageSetReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Wave current points go through the same content rewrite as the current list, with
        /// CurrentScale.
        /// </summary>
        public override bool SetWAVECURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command128(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), CurrentScale));
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateWaveCurrentSetReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetWAVECURRent.
        /// </summary>
        public override ISendMessage GetSetWAVECURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command128(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), CurrentScale));
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateWaveCurrentSetReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Wave voltage points, rewritten with VoltageScale after Command132 builds the content.
        /// </summary>
        public override bool SetWAVEVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command132(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), VoltageScale));
                this.SendSetMessage(msg, new ValidateReceivedMessageCallback(ValidateWaveVoltageSetReply), options);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetWAVEVOLTage.
        /// </summary>
        public override ISendMessage GetSetWAVEVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent msg = Commands.Command132(ParameterNRfPlusList);
                msg.SetContent(ConvertItemsToRegister(msg.GetContent(), VoltageScale));
                return this.BuildSetMessage(msg, new ValidateReceivedMessageCallback(ValidateWaveVoltageSetReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Every item of the reply is rescaled with CurrentScale, the first two included. The
        /// result is joined with string 16, or null if the answer could not be split.
        /// </summary>
        protected override void ValidateListCurrentQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = vRM.GetAnswer();
                string result = ConvertItemsToRegister16(answer, CurrentScale);
                vRM.SetAnswer(result);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Dwell times come back as register pairs decoded into floats. Entries below 0.001 are
        /// dropped, so the returned list can be shorter than the number of pairs.
        /// </summary>
        protected override void ValidateListDwellQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = this.ConvertINT16ArrayToFloatArray(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Voltage list readback: each item is rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateListVoltageQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = vRM.GetAnswer();
                string result = ConvertItemsToRegister16(answer, VoltageScale);
                vRM.SetAnswer(result);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// There is no null check before comparing, but string equality with null is simply false,
        /// so a null decode is stored unchanged.
        /// </summary>
        protected override void ValidateStepQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer == StringTable.GetCachedString12())
                {
                    answer = StringTable.GetCachedString655();
                }
                else if (answer == StringTable.GetCachedString13())
                {
                    answer = StringTable.GetCachedString656();
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Wave times use the same float-pair decoding and 0.001 filter as the dwell list.
        /// </summary>
        protected override void ValidateWaveTimeQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = this.ConvertINT16ArrayToFloatArray(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Wave current readback: each item is rescaled with CurrentScale.
        /// </summary>
        protected override void ValidateWaveCurrentQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = vRM.GetAnswer();
                string result = ConvertItemsToRegister16(answer, CurrentScale);
                vRM.SetAnswer(result);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Wave voltage readback: each item is rescaled with VoltageScale.
        /// </summary>
        protected override void ValidateWaveVoltageQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = vRM.GetAnswer();
                string result = ConvertItemsToRegister16(answer, VoltageScale);
                vRM.SetAnswer(result);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Point count reply, a plain decoded number.
        /// </summary>
        protected override void ValidateNumberOfPointsQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Operation event register reply, a decoded number with no bit interpretation here.
        /// </summary>
        protected override void ValidateStatusOperationQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Operation condition reply, a plain decoded number.
        /// </summary>
        protected override void ValidateStatusOperationConditionQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Operation enable reply, a plain decoded number.
        /// </summary>
        protected override void ValidateStatusOperationEnableQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Questionable event reply, a plain decoded number.
        /// </summary>
        protected override void ValidateStatusQuestionableQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Questionable condition reply, a plain decoded number.
        /// </summary>
        protected override void ValidateStatusQuestionableConditionQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Questionable enable reply, a plain decoded number.
        /// </summary>
        protected override void ValidateStatusQuestionableEnableQueryReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }
        #endregion

        #region SYSTEM

        /// <summary>
        /// The PSOK delay is converted with its own factor rather than a scale field: the value ÷
        /// 10 × 10 000.
        /// </summary>
        public override bool SetSYSTemPSOKDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    // With "2.5", this gives 0.25 × 10 000 = 2500. The cast truncates, so
                    // "0.00149" gives 1.49, which becomes 1.
                    int intVal = (int)(val / 10f * MAX_CURRENT);
                    this.SendSetMessage(Commands.Command168(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);
                    return true;
                }
                // An unparsable value returns false without calling NotifySetFailure, so only the
                // return value signals it.
                return false;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetSYSTemPSOKDELay. Unlike the Set form, it still builds a message when
        /// parsing fails.
        /// </summary>
        public override ISendMessage GetSetSYSTemPSOKDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    int intVal = (int)(val / 10f * MAX_CURRENT);
                    return this.BuildSetMessage(Commands.Command168(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);
                }
                // When parsing fails, Command168 receives null instead of the raw text.
                return this.BuildSetMessage(Commands.Command168(null), new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// RIN values are multiplied by 1 000 and truncated, so "0.25" is sent as "250".
        /// </summary>
        public override bool SetSYSTemRIN(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    int intVal = (int)(val * MAX_VOLTAGE);
                    this.SendSetMessage(Commands.Command169(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
                    return true;
                }
                // Parse failure returns false with no failure notification, as in the PSOK delay
                // setter.
                return false;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetSYSTemRIN.
        /// </summary>
        public override ISendMessage GetSetSYSTemRINMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    int intVal = (int)(val * MAX_VOLTAGE);
                    return this.BuildSetMessage(Commands.Command169(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
                }
                // When parsing fails, the raw parameter text is sent unconverted. The PSOK delay
                // builder sends null in the same case.
                return this.BuildSetMessage(Commands.Command169(ParameterNRfPlus), new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Trigger delay is multiplied by 1 000 and rounded rather than truncated.
        /// </summary>
        public override bool SetTRIGgerDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    // Math.Round takes the nearest whole count, with exact halves going to even,
                    // so "1.5" gives 1500 and "0.0004" gives 0.
                    int intVal = (int)Math.Round(val*MAX_VOLTAGE);
                    this.SendSetMessage(Commands.Command174(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetTriggerDelayReply), options);
                    return true;
                }
                return false;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetTRIGgerDELay.
        /// </summary>
        public override ISendMessage GetSetTRIGgerDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                float val;
                if (float.TryParse(ParameterNRfPlus, out val))
                {
                    int intVal = (int)Math.Round(val*MAX_VOLTAGE);
                    return this.BuildSetMessage(Commands.Command174(intVal.ToString()), new ValidateReceivedMessageCallback(ValidateSetTriggerDelayReply), options);
                }
                // When parsing fails, this returns null without calling NotifySetFailure, so a
                // null here does not always mean the command is unsupported.
                return null;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// The only setter here whose MessagePair gets true as its last argument. The parameter
        /// passes to Command176 unconverted.
        /// </summary>
        public override bool SetSYSTemFRST(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command176(ParameterDSC);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);
                ISendMessage message = new SendSetMessage(content, reader, options);
                this.SendMessage(message);
                return true;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return false; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Unsent twin of SetSYSTemFRST, built with the same reader arguments.
        /// </summary>
        public override ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent content = Commands.Command176(ParameterDSC);
                IStatusReader reader = new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);
                ISendMessage message = new SendSetMessage(content, reader, options);
                return message;
            }
            catch (NotImplementedException)
            {
                this.NotifySetFailure(options);
                return null; //# ignore message: the method is not supported
            }
        }

        /// <summary>
        /// Remote state reply with a three-entry mapping; codes outside it pass through as decoded.
        /// </summary>
        protected override void ValidateQueryRemoteReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer != null)
                {
                    if (answer == StringTable.GetCachedString12())
                    {
                        answer = StringTable.GetCachedString657();
                    }
                    else if (answer == StringTable.GetCachedString13())
                    {
                        answer = StringTable.GetCachedString658();
                    }
                    else if (answer == StringTable.GetCachedString307())
                    {
                        answer = StringTable.GetCachedString659();
                    }
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Address reply, a plain decoded number.
        /// </summary>
        protected override void ValidateQueryAddressReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Boolean reply, stored as the decoded number with no mapping to words.
        /// </summary>
        protected override void ValidateQueryBoolReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Baud rate reply, a plain decoded number.
        /// </summary>
        protected override void ValidateQueryBaudRateReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Interface reply with the longest mapping here, five entries. The first match wins and
        /// unmatched codes are stored as decoded.
        /// </summary>
        protected override void ValidateQueryInterfaceReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer != null)
                {
                    if (answer == StringTable.GetCachedString12())
                    {
                        answer = StringTable.GetCachedString660();
                    }
                    else if (answer == StringTable.GetCachedString13())
                    {
                        answer = StringTable.GetCachedString661();
                    }
                    else if (answer == StringTable.GetCachedString307())
                    {
                        answer = StringTable.GetCachedString662();
                    }
                    else if (answer == StringTable.GetCachedString308())
                    {
                        answer = StringTable.GetCachedString663();
                    }
                    else if (answer == StringTable.GetCachedString403())
                    {
                        answer = StringTable.GetCachedString664();
                    }
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// The error reply is text, so it goes through the string decoder. Unlike the IDN reply, a
        /// null result overwrites the answer.
        /// </summary>
        protected override void ValidateSystemErrorReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToString(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Firmware reply, decoded as a string and stored even when null.
        /// </summary>
        protected override void ValidateSystemFirmwareReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToString(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Panel lock reply, a plain decoded number.
        /// </summary>
        protected override void ValidateSystemPanelLockReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Power-on time is decoded as an unsigned 32-bit number.
        /// </summary>
        protected override void ValidateSystemPontimeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToUINT32(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// AC power-on time, decoded the same way as the main power-on time.
        /// </summary>
        protected override void ValidateSystemPontimeAcReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToUINT32(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Preload reply, a plain decoded number.
        /// </summary>
        protected override void ValidateSystemPreloadReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Reverses the PSOK delay setter: a register of 2500 gives 2500 ÷ 10 000 × 10 = 2.5.
        /// </summary>
        protected override void ValidateSystemPsokDelayReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                double newPsoDelay = double.NaN;

                int intValue;
                // A decode that is not an integer leaves NaN. The check below then skips
                // SetAnswer, so the answer stays as it arrived rather than the decoded text.
                if (int.TryParse(answer, out intValue))
                {
                    // Divide by 10_000 -> gets us the range of 0-1. Multiply by 10 -> voltage level.
                    newPsoDelay = (intValue / 10000d) * 10d;
                }

                if (!double.IsNaN(newPsoDelay))
                {
                    vRM.SetAnswer(newPsoDelay.ToString());
                }
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Reverses the RIN setter: 250 becomes "0.25". If the decoded text is not an integer, that
        /// text is stored instead, even if it is null.
        /// </summary>
        protected override void ValidateSystemRinReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());

                int intValue;
                if (int.TryParse(answer, out intValue))
                {
                    answer = (intValue / 1000d).ToString();
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// RIN state reply, a plain decoded number.
        /// </summary>
        protected override void ValidateSystemRinStateReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// The sense reply reuses the same two replacement entries as the first two codes of the
        /// remote reply.
        /// </summary>
        protected override void ValidateSystemSenseReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer == StringTable.GetCachedString12())
                {
                    answer = StringTable.GetCachedString657();
                }
                else if (answer == StringTable.GetCachedString13())
                {
                    answer = StringTable.GetCachedString658();
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// System slew reply, decoded as a plain number, unlike the float slew replies above.
        /// </summary>
        protected override void ValidateSystemSlewReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Temperature reply, stored as the decoded number with no scaling.
        /// </summary>
        protected override void ValidateSystemTemperatureReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Reverses the trigger delay setter: 1500 becomes 1.5. A decode that is not an integer
        /// keeps the answer as it arrived.
        /// </summary>
        protected override void ValidateTriggerDelayReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string num = ConvertRegisterToInt16(vRM.GetAnswer());
                double usable = double.NaN;

                int numInt16;
                if (int.TryParse(num, out numInt16))
                {
                    usable = numInt16 / 1000d;
                }

                if (!double.IsNaN(usable))
                {
                    // usable.ToString uses the current culture, so the decimal separator follows
                    // the running system.
                    vRM.SetAnswer(usable.ToString());
                }
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Trigger source reply with a two-entry mapping; other codes pass through.
        /// </summary>
        protected override void ValidateTriggerSourceReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer == StringTable.GetCachedString12())
                {
                    answer = StringTable.GetCachedString665();
                }
                else if (answer == StringTable.GetCachedString13())
                {
                    answer = StringTable.GetCachedString666();
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Date reply, decoded as a string and stored even when null.
        /// </summary>
        protected override void ValidateSystemDateReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToString(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Parallel reply, decoded as a string.
        /// </summary>
        protected override void ValidateSystemParallelReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToString(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Range reply, mapped from two codes to entries 405 and 414.
        /// </summary>
        protected override void ValidateSystemRangeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                if (answer == StringTable.GetCachedString12())
                {
                    answer = StringTable.GetCachedString405();
                }
                else if (answer == StringTable.GetCachedString13())
                {
                    answer = StringTable.GetCachedString414();
                }
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Power sink reply, a plain decoded number.
        /// </summary>
        protected override void ValidateSystemPsinkReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Watchdog state reply, a plain decoded number.
        /// </summary>
        protected override void ValidateSystemWatchdogReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        /// <summary>
        /// Watchdog time reply, stored as the decoded count without time scaling.
        /// </summary>
        protected override void ValidateSystemWatchdogTimeReply(IValidateReceivedMessage vRM)
        {
            if (vRM != null)
            {
                string answer = ConvertRegisterToInt16(vRM.GetAnswer());
                vRM.SetAnswer(answer);
            }
            this.ProcessValidatedResponse(vRM);
        }

        #endregion
    }
}
