/*
 * Converts between the decimal text callers work with and the register strings exchanged with a
 * device over EtherCAT, inside the ProgrammingBase message pipeline. Set methods scale a value
 * with one of the public scale factor fields, build a command from Commands and either send it at
 * once or return the built message for the caller to send. Reply validators rewrite the received
 * answer through an EtherCATHelper converter, the inverse scaling or a code-to-text mapping, then
 * always pass the message on to ProcessValidatedResponse. The three scale factor fields are state
 * shared by both directions and must be set before any scaled call. A NotImplementedException from
 * the command factory turns a set into a failure notification.
 */
using System;
using System.Collections.Generic;
using Strings;
using VirtualControlPanel.Communications.EtherCAT;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.DeviceAccess.InternalMessages;
using VirtualControlPanel.DeviceAccess.ProtocolStrategy;
using VirtualControlPanel.DeviceAccess.PublicMessages;
using VirtualControlPanel.Products.Enums;

namespace DeviceProgramming
{
    /// <summary>
    /// Every Set method here has a GetSet...Message twin that uses the same command and reply
    /// callback. Only SetSYSTemPSOKDELay and its twin differ, and only on unparsable input, so a
    /// change to one method of a pair must be mirrored in the other.
    /// </summary>
    internal class EtherCatDeviceProgramming : ProgrammingBase, IDCProgramming, IProgramming
    {
        /// <summary>
        /// Shared numerator of the voltage, current and power scaling. ChangeFVoltageToInt
        /// multiplies by it after dividing by the scale factor, and ChangeFVoltageToInt2 divides by
        /// it after multiplying, so the two are inverses up to truncation and rounding.
        /// </summary>
        private const int VoltageNumerator = 53620;
        private const double CurrentNumerator = 10000;
        private const double VoltageDenominator = 1000;
        private const double CurrentDenominator = 10;
        private const double VoltageFactor = 1000.0;
        /// <summary>
        /// Lower bound a converted pair must reach in ChangeIntToCurrentss to be kept. The test is
        /// a float comparison, so a parsed 0.001 passes and 0.0009 is dropped.
        /// </summary>
        private const float AdvanceJudgeValue = 0.001f;
        private const string Separator = "~";
        private const int CurrentVector = 3;

        /// <summary>
        /// Divisor applied to current values on the way out and multiplier on the way back. Like
        /// the two factors below, it is a public field that starts at 0 and is never assigned in
        /// this class, so it must be set before any current set or current reply is converted.
        /// </summary>
        public double CurrentScaleFactor;
        /// <summary>
        /// Scale factor for voltage setpoints, the protection levels, voltage list and wave points,
        /// and every voltage-family reply.
        /// </summary>
        public double VoltageScaleFactor;
        /// <summary>
        /// Scale factor for power setpoints and power replies. Power goes through the same 53620
        /// numerator as voltage and current.
        /// </summary>
        public double PowerScaleFactor;

        /// <summary>
        /// Fixes the language tag to ELanguage.SDOPDO and loads currentText from the string table.
        /// The three callbacks go unchanged to ProgrammingBase, and the scale factor fields are
        /// left at 0.
        /// </summary>
        public EtherCatDeviceProgramming(CommandFactoryBase commands, InsertMessageCallback insertSendMessageCallback, InsertMultiMessageCallback insertSendMultiMessageCallback) : base(commands, insertSendMessageCallback, insertSendMultiMessageCallback)
        {
            language = ELanguage.SDOPDO;
            currentText = StringTable.GetCachedString645();
        }

        /// <summary>
        /// Returns false regardless of state, so any base-class path that consults IsSupported sees
        /// false for every instance of this class.
        /// </summary>
        protected override bool IsSupported()
        {
            return false;
        }

        /// <summary>
        /// Normalizes an answer through ConvertRegisterToString, the same path used by the
        /// identification, error, firmware, date and parallel replies.
        /// </summary>
        protected override string NormalizeAnswer(string parameter)
        {
            return Change_10VInt_To_Float(parameter);
        }

        /// <summary>
        /// Wrapper over ConvertRegisterToString. Each Change_ wrapper maps to exactly one
        /// EtherCATHelper converter, so changing a wrapper changes every reply handler that calls
        /// it.
        /// </summary>
        private string Change_10VInt_To_Float(string num)
        {
            return EtherCATHelper.ConvertRegisterToString(num);
        }

        /// <summary>
        /// Wraps ConvertRegisterToUint32. Only the two power-on time replies use it.
        /// </summary>
        private string Change_16VInt_To_Float(string num)
        {
            return EtherCATHelper.ConvertRegisterToUint32(num);
        }

        /// <summary>
        /// Wraps ConvertRegisterToUint16. Most single-value replies, every code-to-text mapping,
        /// and the delay and input-resistance readbacks start from its output.
        /// </summary>
        private string Change_4V_To_Float(string num)
        {
            return EtherCATHelper.ConvertRegisterToUint16(num);
        }

        /// <summary>
        /// Wraps ConvertRegisterToFloat. The four slew replies use it directly, and
        /// ChangeIntToCurrentss calls it once per joined pair of entries.
        /// </summary>
        private string Change_Current_To_Float(string num)
        {
            return EtherCATHelper.ConvertRegisterToFloat(num);
        }

        /// <summary>
        /// Splits a register string into its entries with ParseRegisterStrArray. Every caller
        /// treats a null result as an unconvertible answer and returns null.
        /// </summary>
        private string[] ConvertRegister(string num)
        {
            return EtherCATHelper.ParseRegisterStrArray(num);
        }


        /// <summary>
        /// Scales a decimal string to the integer text sent to the device: the value is divided by
        /// the scale factor, multiplied by 53620 and truncated toward zero by the int cast. With vf
        /// = 10, "1.23" gives 0.123 * 53620 = 6595.26, sent as "6595". Both the parsing and the
        /// ToString call follow the current culture.
        /// </summary>
        private string ChangeFVoltageToInt(string num, double vf)
        {
            string returnStr = null;

            // Unparsable input leaves returnStr null. The single-value setters pass that null
            // straight to the command factory.
            if (double.TryParse(num, out double d))
            {
                returnStr = ((int) (d / vf * VoltageNumerator)).ToString();
            }

            return returnStr;
        }

        /// <summary>
        /// Inverse of ChangeFVoltageToInt, used for replies: the integer text is multiplied by the
        /// scale factor, divided by 53620 and rounded to three decimals. A reply of "6595" with vf
        /// = 10 gives 65950 / 53620 = 1.22995…, shown as "1.23", so a set value survives the round
        /// trip at three-decimal precision.
        /// </summary>
        private string ChangeFVoltageToInt2(string num, double vf)
        {
            if (double.TryParse(num, out double d))
            {
                // Math.Round without a mode rounds exact halves to even. A reply that does not
                // parse falls through to return null.
                return (Math.Round(d * vf / VoltageNumerator, 3)).ToString();
            }

            return null;
        }

        /// <summary>
        /// Rescales the content of a list or wave set command. The content is split into register
        /// entries, each point is scaled like a single set value, and the entries are joined again.
        /// </summary>
        private string ChangeFVoltagesToInt(string num, double vf)
        {
            var data = ConvertRegister(num);

            if (data != null)
            {
                // The loop starts at index 2, so the first two entries are carried over unscaled
                // and only the later ones are treated as points. For {a, b, "1", "2"} with vf =
                // 10, the result holds a, b, "5362" and "10724".
                for (int i = 2; i < data.Length; i++)
                {
                    // An entry that does not parse becomes null here, and string.Join writes it as
                    // an empty field.
                    data[i] = ChangeFVoltageToInt(data[i].ToString(), vf);
                }

                // The join uses cached string 646, the same separator ChangeIntToCurrentss uses to
                // pair entries. The query-side converters join with cached string 16 instead.
                return string.Join(StringTable.GetCachedString646(), data);
            }

            return null;
        }

        /// <summary>
        /// Turns a list or wave query reply into caller values. Every entry goes through
        /// ChangeFVoltageToInt2 with the given factor, so with vf = 10 the entries "5362" and
        /// "10724" become "1" and "2".
        /// </summary>
        private string ChangeIntToFVoltages(string num, double vf)
        {
            var data = ConvertRegister(num);

            if (data == null)
                return null;

            var list = new List<string>();

            for (int i = 0; i < data.Length; i++)
            {
                // Unlike the set side, no leading entries are skipped here. An entry that does not
                // parse adds null to the list, and string.Join writes it as an empty field.
                string vol = ChangeFVoltageToInt2(data[i], vf);
                list.Add(vol);
            }

            return string.Join(StringTable.GetCachedString16(), list);
        }

        /// <summary>
        /// Reads dwell and wave-time replies. Consecutive entries are joined in pairs, each pair is
        /// converted to one float string, and values below AdvanceJudgeValue are discarded.
        /// </summary>
        private string ChangeIntToCurrentss(string num)
        {
            string[] data = ConvertRegister(num);

            if (data == null)
                return null;

            List<string> list = new List<string>();

            // The loop steps by two and reads data[i + 1], so a trailing unpaired entry is
            // skipped.
            for (int i = 0; i + 1 < data.Length; i += 2)
            {
                // For entries {a, b, c, d} the pairs are a with b, then c with d. Each pair is
                // joined with cached string 646 before conversion.
                string temp = string.Join(StringTable.GetCachedString646(), data[i], data[i + 1]);

                // A pair is left out if its converted value does not parse as a float or parses
                // below 0.001, zero and negatives included. The result can therefore hold fewer
                // values than there are pairs.
                var value = Change_Current_To_Float(temp);
                //Remove invalid data
                if (float.TryParse(value, out float res) && res >= AdvanceJudgeValue)
                {
                    list.Add(value);
                }
            }

            // The kept values are joined with cached string 16, the same separator
            // ChangeIntToFVoltages uses. A null register array returns null before this point
            // instead.
            return string.Join(StringTable.GetCachedString16(), list);
        }

        /// <summary>
        /// Same shape as most reply validators below. The raw answer is replaced by its
        /// ConvertRegisterToUint16 form, even when that form is null, and the message then goes to
        /// ProcessValidatedResponse.
        /// </summary>
        protected override void ProcessQueryEseResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            // This call sits outside the null check, so a null message still reaches the base
            // handler.
            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Identical to ProcessQueryEseResponse apart from the base hook it overrides. No scaling
        /// or mapping is applied.
        /// </summary>
        protected override void ValidateEsrResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Unlike every other handler here, a null conversion result leaves the original answer in
        /// place instead of overwriting it.
        /// </summary>
        protected override void ValidateIdnResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_10VInt_To_Float(receivedMessage.GetAnswer());
                if (modifyAnswer != null)
                {
                    receivedMessage.SetAnswer(modifyAnswer);
                }
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// This handler and the option, power-on-clear, service-request, status-byte and self-test
        /// replies below differ only in the hook they override. Each applies just the 16-bit
        /// conversion.
        /// </summary>
        protected override void ValidateOpcResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateOptResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidatePscResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSreResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStbResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateTstResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The display state, display flash and instrument-select replies keep the same unscaled
        /// 16-bit conversion as the status replies above.
        /// </summary>
        protected override void ValidateDisplayStateQueryResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateDisplayFlashQueryResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateInstrumentSelectQueryResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Sends a global recall command built from the parameter as given, with no scaling. A true
        /// result only means the message was built and passed to SendMessage; the device reply goes
        /// to ValidateSetGlobalRecallResponse.
        /// </summary>
        public override bool SetGLOBalRCL(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command032(ParameterNR1);

                // The MessagePair is built inline here rather than through the base SendSetMessage
                // helper used further down. All six global setters pass the same fixed arguments
                // and vary only the callback.
                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException from the command factory is caught. It is reported
                // through NotifySetFailure with the caller's options and turned into false; any
                // other exception propagates.
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Builds the same message as SetGLOBalRCL without sending it. On a NotImplementedException
        /// it still notifies failure and returns null, so callers must check for null before
        /// sending.
        /// </summary>
        public override ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command032(ParameterNR1);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalRecallResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Reset takes no parameter. Its flow otherwise matches the recall setter, including the
        /// failure path.
        /// </summary>
        public override bool SetGLOBalRST(MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command033();

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the reset message unsent. The strategy must stay identical to SetGLOBalRST so
        /// both paths validate replies the same way.
        /// </summary>
        public override ISendMessage GetSetGLOBalRSTMessage(MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command033();

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalResetResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Save passes its parameter unconverted to Command034, as recall does.
        /// </summary>
        public override bool SetGLOBalSAV(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command034(ParameterNR1);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalSAV. It returns null instead of false when the command factory
        /// throws NotImplementedException.
        /// </summary>
        public override ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command034(ParameterNR1);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalSaveResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Global current set. The value is scaled with CurrentScaleFactor before the command is
        /// built, so Command035 receives device integer text rather than the caller's decimal.
        /// </summary>
        public override bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                // With CurrentScaleFactor = 20, "5" becomes (int)(5 / 20 * 53620) = 13405. An
                // unparsable string becomes null and reaches Command035 as is.
                ParameterNRFPlus = ChangeFVoltageToInt(ParameterNRFPlus, CurrentScaleFactor);
                IProgramContent message = Commands.Command035(ParameterNRFPlus);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Must apply the same scaling as SetGLOBalCURRent so that a built message matches a
        /// directly sent one.
        /// </summary>
        public override ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = ChangeFVoltageToInt(ParameterNRFPlus, CurrentScaleFactor);
                IProgramContent message = Commands.Command035(ParameterNRFPlus);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalCurrentResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// The output state string is passed through to Command036 without conversion.
        /// </summary>
        public override bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command036(ParameterBool);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetGLOBalOUTPut, also with no conversion of the parameter.
        /// </summary>
        public override ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command036(ParameterBool);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalOutputResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Global voltage set. It uses VoltageScaleFactor with the same formula as the global
        /// current set.
        /// </summary>
        public override bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = ChangeFVoltageToInt(ParameterNRFPlus, VoltageScaleFactor);
                IProgramContent message = Commands.Command037(ParameterNRFPlus);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);

                var sendSetMessage = new SendSetMessage(message, strategy, options);
                SendMessage(sendSetMessage);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Scales with VoltageScaleFactor before building, like SetGLOBalVOLTage.
        /// </summary>
        public override ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options)
        {
            try
            {
                ParameterNRFPlus = ChangeFVoltageToInt(ParameterNRFPlus, VoltageScaleFactor);
                IProgramContent message = Commands.Command037(ParameterNRFPlus);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetGlobalVoltageResponse), false);
                return new SendSetMessage(message, strategy, options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Measurement replies are scaled back with the matching factor. A null message or a null
        /// answer skips the conversion but still reaches ProcessValidatedResponse.
        /// </summary>
        protected override void ValidateMeasureCurrentResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), CurrentScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Voltage measurement uses VoltageScaleFactor. With a factor of 100, a reply of "2681"
        /// gives 2681 * 100 / 53620 = 5.
        /// </summary>
        protected override void ValidateMeasureVoltageResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Power measurement reuses the 53620 numerator, scaled with PowerScaleFactor.
        /// </summary>
        protected override void ValidateMeasurePowerResponse(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), PowerScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Maps the 16-bit converted mode code to display text. Four codes each have a replacement
        /// string.
        /// </summary>
        protected override void ValidateQueryOutputModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (modifyAnswer != null)
                {
                    // Matching is exact string equality. A code that is not in the table, or a
                    // converted value formatted differently, is passed on unchanged.
                    if (modifyAnswer == StringTable.GetCachedString13())
                    {
                        modifyAnswer = StringTable.GetCachedString647();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString307())
                    {
                        modifyAnswer = StringTable.GetCachedString648();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString308())
                    {
                        modifyAnswer = StringTable.GetCachedString649();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString403())
                    {
                        modifyAnswer = StringTable.GetCachedString650();
                    }
                }

                // The answer is stored even when the conversion gave null, which replaces the raw
                // answer.
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The enable state is returned as the plain converted code, without the mapping the
        /// polarity reply applies.
        /// </summary>
        protected override void ValidateQueryOutputEnableReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Two-code mapping: cached strings 12 and 13 are replaced, and anything else stays as
        /// converted.
        /// </summary>
        protected override void ValidateQueryOutputEnablePolarityReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (modifyAnswer != null)
                {
                    if (modifyAnswer == StringTable.GetCachedString12())
                    {
                        modifyAnswer = StringTable.GetCachedString651();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString13())
                    {
                        modifyAnswer = StringTable.GetCachedString652();
                    }
                }

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The inhibit, power-on, foldback delay and relay replies through ValidateQueryOutputReply
        /// are plain 16-bit conversions with no unit scaling.
        /// </summary>
        protected override void ValidateQueryOutputIlcReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryOutputPowerOnReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryOutputProtectionFoldbackDelayReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryOutputRelay1Reply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryOutputRelay2Reply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Three-code mapping. Replacement 647 is also used by ValidateQueryOutputModeReply for a
        /// different code, so editing that string changes both replies.
        /// </summary>
        protected override void ValidateQueryOutputTtlTriggerModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (modifyAnswer != null)
                {
                    if (modifyAnswer == StringTable.GetCachedString12())
                    {
                        modifyAnswer = StringTable.GetCachedString647();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString13())
                    {
                        modifyAnswer = StringTable.GetCachedString653();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString307())
                    {
                        modifyAnswer = StringTable.GetCachedString654();
                    }
                }

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryOutputReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The setters from here on use the base SendSetMessage and BuildSetMessage helpers instead
        /// of building a MessagePair inline. The value is scaled with VoltageScaleFactor first.
        /// </summary>
        public override bool SetVOLTagePROTectionLOWLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command064(ParameterNRfPlus);
                // Same arguments as the twin below, which passes them to BuildSetMessage so the
                // message is returned instead of sent.
                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLowLevelReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Must scale with VoltageScaleFactor exactly as SetVOLTagePROTectionLOWLEVel does.
        /// </summary>
        public override ISendMessage GetSetVOLTagePROTectionLOWLEVelMessage(string ParameterNRfPlus,
            MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command064(ParameterNRfPlus);

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLowLevelReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Protection level set, scaled with VoltageScaleFactor like the low level.
        /// </summary>
        public override bool SetVOLTagePROTectionLEVel(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command065(ParameterNRfPlus);
                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLevelReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetVOLTagePROTectionLEVel, with the same scaling and callback.
        /// </summary>
        public override ISendMessage GetSetVOLTagePROTectionLEVelMessage(string ParameterNRfPlus,
            MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command065(ParameterNRfPlus);

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageProtectionLevelReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Voltage setpoint: "12" with VoltageScaleFactor = 60 becomes (int)(12 / 60 * 53620) =
        /// 10724.
        /// </summary>
        public override bool SetVOLTage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command066(ParameterNRfPlus);
                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetVOLTage. It returns null when the command factory throws
        /// NotImplementedException.
        /// </summary>
        public override ISendMessage GetSetVOLTageMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, VoltageScaleFactor);

                IProgramContent message = Commands.Command066(ParameterNRfPlus);

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetVoltageReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Current setpoint, scaled with CurrentScaleFactor.
        /// </summary>
        public override bool SetCURRent(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, CurrentScaleFactor);

                IProgramContent message = Commands.Command067(ParameterNRfPlus);
                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetCurrentReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetCURRent, with the same CurrentScaleFactor scaling.
        /// </summary>
        public override ISendMessage GetSetCURRentMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, CurrentScaleFactor);

                IProgramContent message = Commands.Command067(ParameterNRfPlus);

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetCurrentReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Power setpoint, scaled with PowerScaleFactor.
        /// </summary>
        public override bool SetPOWer(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, PowerScaleFactor);

                IProgramContent message = Commands.Command068(ParameterNRfPlus);
                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetPowerReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetPOWer, with the same PowerScaleFactor scaling.
        /// </summary>
        public override ISendMessage GetSetPOWerMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                ParameterNRfPlus = ChangeFVoltageToInt(ParameterNRfPlus, PowerScaleFactor);

                IProgramContent message = Commands.Command068(ParameterNRfPlus);

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateSetPowerReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// The protection level reply and its max and min variants are scaled back with
        /// VoltageScaleFactor, the factor their setters use.
        /// </summary>
        protected override void ValidateQueryVoltageProtectionLevelReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryVoltageProtectionLevelMaxReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// This minimum reply and the three low-level replies that follow apply the same voltage
        /// scaling, so a low level set through SetVOLTagePROTectionLOWLEVel reads back in caller
        /// units.
        /// </summary>
        protected override void ValidateProtectionLevelMinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateProtectionLowLevelReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateProtectionLowLevelMaxReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateProtectionLowLevelMinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The current setpoint reply and its max and min variants use CurrentScaleFactor.
        /// </summary>
        protected override void ValidateCurrentReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), CurrentScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateCurrentMaxReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), CurrentScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateCurrentMinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), CurrentScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Voltage reply family: with a factor of 60, a reply of "10724" reads back as 643440 /
        /// 53620 = 12.
        /// </summary>
        protected override void ValidateVoltageReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateVoltageMaxReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateVoltageMinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), VoltageScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Power reply family, scaled with PowerScaleFactor.
        /// </summary>
        protected override void ValidatePowerReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), PowerScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidatePowerMaxReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), PowerScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidatePowerMinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null && receivedMessage.GetAnswer() != null)
            {
                receivedMessage.SetAnswer(ChangeFVoltageToInt2(receivedMessage.GetAnswer(), PowerScaleFactor));
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// This reply and the mode, delay and state replies below get only the 16-bit conversion.
        /// The four slew replies are the exception.
        /// </summary>
        protected override void ValidateCurrentExternalLimitReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Slew rates are read as floats through ConvertRegisterToFloat, with no scale factor
        /// applied.
        /// </summary>
        protected override void ValidateCurrentSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_Current_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Uses the same float conversion as the slew-down reply; keep the two in step.
        /// </summary>
        protected override void ValidateCurrentSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_Current_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateCurrentModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateVoltageSlewDownReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_Current_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The voltage slew replies share the current slew conversion; neither uses
        /// VoltageScaleFactor.
        /// </summary>
        protected override void ValidateVoltageSlewUpReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_Current_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Voltage mode is returned as the raw converted code, with no text mapping.
        /// </summary>
        protected override void ValidateVoltageModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateProtectionLowDelayReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidatePowerStateReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateCurrentExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateVoltageExternalModeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateProtectionLowStateReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Builds the list command from the caller's values first, then rewrites its content in
        /// place. The content is split, points from index 2 on are scaled with CurrentScaleFactor,
        /// and the entries are rejoined, so the command factory sees the unscaled values.
        /// </summary>
        public override bool SetLISTCURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command113(ParameterNRfPlusList);
                // If the content cannot be split, SetContent receives null and the message is
                // still sent.
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), CurrentScaleFactor));

                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateListCurrentSetReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Uses the same build-then-rewrite order as SetLISTCURRent, but returns the message
        /// instead of sending it.
        /// </summary>
        public override ISendMessage GetSetLISTCURRentMessage(IEnumerable<string> ParameterNRfPlusList,
            MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command113(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), CurrentScaleFactor));

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateListCurrentSetReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Voltage list, rewritten with VoltageScaleFactor.
        /// </summary>
        public override bool SetLISTVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command117(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), VoltageScaleFactor));

                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateListVoltageSetReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetLISTVOLTage.
        /// </summary>
        public override ISendMessage GetSetLISTVOLTageMessage(IEnumerable<string> ParameterNRfPlusList,
            MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command117(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), VoltageScaleFactor));

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateListVoltageSetReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Wave current points, rewritten with CurrentScaleFactor.
        /// </summary>
        public override bool SetWAVECURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command128(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), CurrentScaleFactor));

                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateWaveCurrentSetReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetWAVECURRent.
        /// </summary>
        public override ISendMessage GetSetWAVECURRentMessage(IEnumerable<string> ParameterNRfPlusList,
            MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command128(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), CurrentScaleFactor));

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateWaveCurrentSetReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Wave voltage points, rewritten with VoltageScaleFactor.
        /// </summary>
        public override bool SetWAVEVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command132(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), VoltageScaleFactor));

                SendSetMessage(message, new ValidateReceivedMessageCallback(ValidateWaveVoltageSetReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Unsent twin of SetWAVEVOLTage.
        /// </summary>
        public override ISendMessage GetSetWAVEVOLTageMessage(IEnumerable<string> ParameterNRfPlusList,
            MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command132(ParameterNRfPlusList);
                message.SetContent(ChangeFVoltagesToInt(message.GetContent(), VoltageScaleFactor));

                return BuildSetMessage(message, new ValidateReceivedMessageCallback(ValidateWaveVoltageSetReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Scales every returned list point back with CurrentScaleFactor and joins them with cached
        /// string 16. The answer becomes null if the register string cannot be split.
        /// </summary>
        protected override void ValidateListCurrentQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = receivedMessage.GetAnswer();
                string modifyAnswer = ChangeIntToFVoltages(temp, CurrentScaleFactor);

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Dwell values are read as paired entries through ChangeIntToCurrentss, so values below
        /// 0.001 are dropped from the answer.
        /// </summary>
        protected override void ValidateListDwellQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = ChangeIntToCurrentss(receivedMessage.GetAnswer());

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Voltage list points are scaled back with VoltageScaleFactor.
        /// </summary>
        protected override void ValidateListVoltageQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = receivedMessage.GetAnswer();
                string modifyAnswer = ChangeIntToFVoltages(temp, VoltageScaleFactor);

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Step mode mapping with no null guard. Comparing a null string with == is false, so a
        /// null conversion result is stored as null.
        /// </summary>
        protected override void ValidateStepQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (temp == StringTable.GetCachedString12())
                {
                    temp = StringTable.GetCachedString655();
                }
                else if (temp == StringTable.GetCachedString13())
                {
                    temp = StringTable.GetCachedString656();
                }

                receivedMessage.SetAnswer(temp);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Wave times use the same pair conversion and 0.001 filter as the dwell reply.
        /// </summary>
        protected override void ValidateWaveTimeQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = ChangeIntToCurrentss(receivedMessage.GetAnswer());

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Wave current points are scaled back with CurrentScaleFactor, mirroring SetWAVECURRent.
        /// </summary>
        protected override void ValidateWaveCurrentQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = receivedMessage.GetAnswer();
                string modifyAnswer = ChangeIntToFVoltages(temp, CurrentScaleFactor);

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Wave voltage points are scaled back with VoltageScaleFactor, mirroring SetWAVEVOLTage.
        /// </summary>
        protected override void ValidateWaveVoltageQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = receivedMessage.GetAnswer();
                string modifyAnswer = ChangeIntToFVoltages(temp, VoltageScaleFactor);

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Point count, returned as the unscaled 16-bit conversion.
        /// </summary>
        protected override void ValidateNumberOfPointsQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// This reply and the five status operation and questionable replies that follow pass
        /// through the 16-bit conversion only.
        /// </summary>
        protected override void ValidateStatusOperationQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStatusOperationConditionQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStatusOperationEnableQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStatusQuestionableQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStatusQuestionableConditionQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateStatusQuestionableEnableQueryReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Delay set. The decimal is divided by 10 and then multiplied by 10000, so it is sent as a
        /// thousandfold integer.
        /// </summary>
        public override bool SetSYSTemPSOKDELay(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                if (float.TryParse(ParameterNRfPlus, out float temp))
                {
                    // "2.5" becomes (int)(0.25 * 10000) = 2500. The int cast truncates any
                    // remainder toward zero.
                    int value = (int) ((temp / 10d) * 10000d);

                    SendSetMessage(Commands.Command168(value.ToString()), new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);

                    return true;
                }

                // An unparsable value returns false without sending anything and without calling
                // NotifySetFailure.
                return false;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Applies the same scaling as SetSYSTemPSOKDELay, but an unparsable value still builds a
        /// message.
        /// </summary>
        public override ISendMessage GetSetSYSTemPSOKDELayMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                if (float.TryParse(ParameterNRfPlus, out float value))
                {
                    int temp = (int) ((value / 10d) * 10000d);
                    return BuildSetMessage(Commands.Command168(temp.ToString()),
                        new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);
                }

                // Here the fallback passes null to Command168 instead of the caller's string.
                return BuildSetMessage(Commands.Command168(null),
                    new ValidateReceivedMessageCallback(ValidateSetPsokDelayReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Sends the value multiplied by 1000 when it parses, and the caller's string unchanged
        /// otherwise. Both paths return true.
        /// </summary>
        public override bool SetSYSTemRIN(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                if (float.TryParse(ParameterNRfPlus, out float tStr))
                {
                    // "1.5" becomes (int)(1.5 * 1000) = 1500. ValidateSystemRinReply divides by
                    // 1000 to read it back.
                    int value = (int) (tStr * 1000d);
                    SendSetMessage(Commands.Command169(value.ToString()), new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
                    return true;
                }

                // An unparsable value is forwarded raw to Command169, not rejected.
                SendSetMessage(Commands.Command169(ParameterNRfPlus), new ValidateReceivedMessageCallback(ValidateSetRinReply), options);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Same two paths as SetSYSTemRIN, with the message returned instead of sent.
        /// </summary>
        public override ISendMessage GetSetSYSTemRINMessage(string ParameterNRfPlus, MessageOptions options)
        {
            try
            {
                if (float.TryParse(ParameterNRfPlus, out float tStr))
                {
                    int number = (int) (tStr * 1000d);
                    return BuildSetMessage(Commands.Command169(number.ToString()),
                        new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
                }

                return BuildSetMessage(Commands.Command169(ParameterNRfPlus),
                    new ValidateReceivedMessageCallback(ValidateSetRinReply), options);
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Builds its MessagePair inline like the global setters, but with true as the final
        /// argument. The parameter goes to Command176 unconverted.
        /// </summary>
        public override bool SetSYSTemFRST(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command176(ParameterDSC);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);

                ISendMessage action = new SendSetMessage(message, strategy, options);
                SendMessage(action);

                return true;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return false;
            }
        }

        /// <summary>
        /// Returns the same message as SetSYSTemFRST without sending it.
        /// </summary>
        public override ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options)
        {
            try
            {
                IProgramContent message = Commands.Command176(ParameterDSC);

                IStatusReader strategy =
                    new MessagePair(false, null, null, new ValidateReceivedMessageCallback(ValidateSetFirstReply), true);

                ISendMessage action = new SendSetMessage(message, strategy, options);

                return action;
            }
            catch (NotImplementedException)
            {
                NotifySetFailure(options);
                return null;
            }
        }

        /// <summary>
        /// Three-code mapping. The texts for codes 12 and 13 (657 and 658) are shared with
        /// ValidateSystemSenseReply.
        /// </summary>
        protected override void ValidateQueryRemoteReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (modifyAnswer != null)
                {
                    if (modifyAnswer == StringTable.GetCachedString12())
                    {
                        modifyAnswer = StringTable.GetCachedString657();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString13())
                    {
                        modifyAnswer = StringTable.GetCachedString658();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString307())
                    {
                        modifyAnswer = StringTable.GetCachedString659();
                    }
                }

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The address, boolean and baud rate replies are unscaled 16-bit conversions.
        /// </summary>
        protected override void ValidateQueryAddressReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryBoolReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateQueryBaudRateReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The widest mapping here, covering codes 12, 13, 307, 308 and 403. Unmatched codes pass
        /// through as converted.
        /// </summary>
        protected override void ValidateQueryInterfaceReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (modifyAnswer != null)
                {
                    if (modifyAnswer == StringTable.GetCachedString12())
                    {
                        modifyAnswer = StringTable.GetCachedString660();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString13())
                    {
                        modifyAnswer = StringTable.GetCachedString661();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString307())
                    {
                        modifyAnswer = StringTable.GetCachedString662();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString308())
                    {
                        modifyAnswer = StringTable.GetCachedString663();
                    }
                    else if (modifyAnswer == StringTable.GetCachedString403())
                    {
                        modifyAnswer = StringTable.GetCachedString664();
                    }
                }

                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The error, firmware, date and parallel replies use ConvertRegisterToString, the same
        /// path as NormalizeAnswer and the identification reply. Here a null result does overwrite
        /// the answer.
        /// </summary>
        protected override void ValidateSystemErrorReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_10VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemFirmwareReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_10VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemPanelLockReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The power-on time replies are the only users of the 32-bit conversion.
        /// </summary>
        protected override void ValidateSystemPontimeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_16VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemPontimeAcReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_16VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemPreloadReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Reads the delay back as output / 10000 * 10, the inverse of the set scaling: a converted
        /// "2500" gives 2.5.
        /// </summary>
        protected override void ValidateSystemPsokDelayReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                double value = double.NaN;
                // Only integer text is accepted. A decimal value or a failed conversion leaves
                // value as NaN.
                if (int.TryParse(temp, out var output))
                {
                    value = (output / (double) 10000) * 10;
                }

                // On NaN the answer is not touched, so the raw register answer, not the 16-bit
                // converted one, reaches ProcessValidatedResponse.
                if (!double.IsNaN(value))
                {
                    receivedMessage.SetAnswer(value.ToString());
                }
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Divides the integer by 1000, so "1500" gives "1.5". If the converted text is not an
        /// integer, that converted text is stored, unlike the delay replies, which keep the raw
        /// answer.
        /// </summary>
        protected override void ValidateSystemRinReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (int.TryParse(temp, out var output))
                {
                    temp = (output / (double) 1000).ToString();
                }

                receivedMessage.SetAnswer(temp);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemRinStateReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Two-code mapping that reuses the remote-reply texts 657 and 658. A null conversion
        /// result fails both comparisons and is stored as null.
        /// </summary>
        protected override void ValidateSystemSenseReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (temp == StringTable.GetCachedString12())
                {
                    temp = StringTable.GetCachedString657();
                }
                else if (temp == StringTable.GetCachedString13())
                {
                    temp = StringTable.GetCachedString658();
                }

                receivedMessage.SetAnswer(temp);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemSlewReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemTemperatureReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Trigger delay reads back as output / 1000, so "250" gives 0.25. As in the delay reply
        /// above, a non-integer leaves the raw answer untouched.
        /// </summary>
        protected override void ValidateTriggerDelayReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                double value = double.NaN;
                if (int.TryParse(temp, out var output))
                {
                    value = output / (double) 1000;
                }

                if (!double.IsNaN(value))
                {
                    receivedMessage.SetAnswer(value.ToString());
                }
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Two-code mapping to cached strings 665 and 666.
        /// </summary>
        protected override void ValidateTriggerSourceReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (temp == StringTable.GetCachedString12())
                {
                    temp = StringTable.GetCachedString665();
                }
                else if (temp == StringTable.GetCachedString13())
                {
                    temp = StringTable.GetCachedString666();
                }

                receivedMessage.SetAnswer(temp);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemDateReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_10VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemParallelReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_10VInt_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The sink reply is an unscaled 16-bit conversion.
        /// </summary>
        protected override void ValidateSystemPsinkReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// Two-code mapping whose replacements, 405 and 414, lie outside the 647–666 range the
        /// other mappings use.
        /// </summary>
        protected override void ValidateSystemRangeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string temp = Change_4V_To_Float(receivedMessage.GetAnswer());

                if (temp == StringTable.GetCachedString12())
                {
                    temp = StringTable.GetCachedString405();
                }
                else if (temp == StringTable.GetCachedString13())
                {
                    temp = StringTable.GetCachedString414();
                }

                receivedMessage.SetAnswer(temp);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        /// <summary>
        /// The watchdog state and time are the last unscaled 16-bit conversions; the time is not
        /// converted to other units here.
        /// </summary>
        protected override void ValidateSystemWatchdogReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }

        protected override void ValidateSystemWatchdogTimeReply(IValidateReceivedMessage receivedMessage)
        {
            if (receivedMessage != null)
            {
                string modifyAnswer = Change_4V_To_Float(receivedMessage.GetAnswer());
                receivedMessage.SetAnswer(modifyAnswer);
            }

            ProcessValidatedResponse(receivedMessage);
        }
    }
}
