/*
 * Handles text requests for a simulated instrument model. Each private handler takes a request's
 * argument string and returns a ProcessResult that carries an answer, an error text from the
 * StringTable, or nothing on success. Most setters reject an empty argument with StringSlot81, an
 * unknown argument with StringSlot41 and an out-of-range number with StringSlot87. Queries expect
 * no argument, or the StringSlot24 and StringSlot25 tokens to report bounds. Handlers share fields
 * of the partial class: InvertedFlag (set by SetInvertedPolarity) picks which spelling mode
 * reports use, and the response handlers set ShouldRespond from Interface.
 */
namespace App.Curves
{
    #region Using Directives

    using System;
    using VirtualControlPanel.Communications.Simulator.Models;
    using VirtualControlPanel.Products.Enums;

    #endregion

    /// <summary>
    /// Customised Simulator model.
    /// </summary>
    internal partial class CurveFitter : ErrorAwareModel
    {
        #region Custom Registers

        #region Actuator

        /// <summary>
        /// Sets currentValue from a number or from one of two bound tokens. Numeric input must lie
        /// in minLimit..MaxPower inclusive, the same bounds QueryCurrentValue reports, so a value
        /// read back from that query is always accepted here.
        /// </summary>
        private ProcessResult SetValue(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                // The argument is upper-cased once, so the later exact comparisons with the
                // StringSlot24 and StringSlot25 texts match only their upper-case form.
                requestData = requestData.ToUpper();

                // Parsing comes before the token checks, so any argument that parses as a double
                // takes the numeric path. double.TryParse here uses the current culture, so the
                // decimal separator depends on the host settings.
                if (double.TryParse(requestData, out double val))
                {
                    // Both ends are inclusive: with minLimit 0 and MaxPower 100, "100" is stored,
                    // "100.01" returns StringSlot87 and currentValue keeps its old value.
                    if (val <= MaxPower && val >= minLimit)
                    {
                        currentValue = val;
                        return new ProcessResult();
                    }
                    return new ProcessResult(error: Localization.StringTable.StringSlot87());
                }
                // A non-numeric argument may still be one of the bound tokens: StringSlot24 stores
                // MaxPower and StringSlot25 stores minLimit, giving the same results as sending
                // those numbers.
                if (requestData == Localization.StringTable.StringSlot24())
                {
                    currentValue = MaxPower;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot25())
                {
                    currentValue = minLimit;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            // A null or empty argument ends here without touching currentValue.
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        /// <summary>
        /// Returns the StringTable text paired with SetValue; the other public token methods below
        /// return the text paired with the handler just above them in the same way.
        /// </summary>
        public string ValueToken()
        {
            return Localization.StringTable.StringSlot161();
        }

        /// <summary>
        /// Reports enabledState as text through GetModeText; any argument gives StringSlot52
        /// instead of an answer.
        /// </summary>
        private ProcessResult QueryEnabled(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: GetModeText(enabledState));
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string QueryEnabledToken()
        {
            return Localization.StringTable.StringSlot162();
        }

        /// <summary>
        /// Reports fallbackMode and never changes it. The stored mode may hold either of two
        /// spellings per group, and InvertedFlag decides which spelling of the group is sent back.
        /// </summary>
        private ProcessResult SetTriggerMode(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                // For example, fallbackMode equal to StringSlot144 or StringSlot12 is answered as
                // StringSlot12 while InvertedFlag is true and as StringSlot144 while it is false,
                // whichever of the two was stored.
                if (fallbackMode == Localization.StringTable.StringSlot144() || fallbackMode == Localization.StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot12());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot144());
                }

                if (fallbackMode == Localization.StringTable.StringSlot38() || fallbackMode == Localization.StringTable.StringSlot11())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot11());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot38());
                }

                if (fallbackMode == Localization.StringTable.StringSlot39() || fallbackMode == Localization.StringTable.StringSlot20())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot20());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot39());
                }
                // A fallbackMode outside the three known groups gives StringSlot163 rather than an
                // answer.
                return new ProcessResult(error: Localization.StringTable.StringSlot163());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string TriggerModeToken()
        {
            return Localization.StringTable.StringSlot164();
        }

        /// <summary>
        /// With no argument reports PresetLevel; StringSlot24 and StringSlot25 report
        /// MaxProgrammableCurrent and MinProgrammableCurrent. Each value goes through
        /// BaseModel.Round with 3 before ToString, which uses the current culture.
        /// </summary>
        private ProcessResult QueryResolution(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(PresetLevel, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(BaseModel.Round(this.MaxProgrammableCurrent(), 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(BaseModel.Round(this.MinProgrammableCurrent(), 3).ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string ResolutionToken()
        {
            return Localization.StringTable.StringSlot165();
        }

        /// <summary>
        /// Reports currentFallRate, or with StringSlot24 and StringSlot25 the CurrentFallRateLimit
        /// and CurrentFallRateStep values; those two are converted to text without rounding.
        /// </summary>
        private ProcessResult QueryOffset(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                // The stored rate is rounded with 4 first and then passed through
                // BaseModel.Absolute, so the reply does not carry the sign the field may hold.
                return new ProcessResult((BaseModel.Absolute(BaseModel.Round(this.currentFallRate, 4))).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(this.CurrentFallRateLimit.ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(this.CurrentFallRateStep.ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string OffsetToken()
        {
            return Localization.StringTable.StringSlot166();
        }

        /// <summary>
        /// Like QueryOffset but for currentRiseRate and its limit and step; the current value is
        /// rounded with 4 but not passed through Absolute.
        /// </summary>
        private ProcessResult QueryScale(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(this.currentRiseRate, 4).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(this.CurrentRiseRateLimit.ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(this.CurrentRiseRateStep.ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string ScaleToken()
        {
            return Localization.StringTable.StringSlot167();
        }

        /// <summary>
        /// Reports currentMode the same way SetTriggerMode reports fallbackMode, but with the
        /// groups StringSlot18/StringSlot11, StringSlot19/StringSlot20 and
        /// StringSlot37/StringSlot12; InvertedFlag picks the second spelling of each pair.
        /// </summary>
        private ProcessResult SetOutputMode(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                if (currentMode == Localization.StringTable.StringSlot18() || currentMode == Localization.StringTable.StringSlot11())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot11());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot18());
                }

                if (currentMode == Localization.StringTable.StringSlot19() || currentMode == Localization.StringTable.StringSlot20())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot20());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot19());
                }

                if (currentMode == Localization.StringTable.StringSlot37() || currentMode == Localization.StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot12());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot37());
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot163());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string OutputModeToken()
        {
            return Localization.StringTable.StringSlot168();
        }

        /// <summary>
        /// Reports currentTriggerMode using the same three groups and InvertedFlag rule as
        /// SetTriggerMode; no field is written.
        /// </summary>
        private ProcessResult SetInputMode(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                if (currentTriggerMode == Localization.StringTable.StringSlot144() || currentTriggerMode == Localization.StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot12());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot144());
                }

                if (currentTriggerMode == Localization.StringTable.StringSlot38() || currentTriggerMode == Localization.StringTable.StringSlot11())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot11());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot38());
                }

                if (currentTriggerMode == Localization.StringTable.StringSlot39() || currentTriggerMode == Localization.StringTable.StringSlot20())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot20());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot39());
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot163());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string InputModeToken()
        {
            return Localization.StringTable.StringSlot169();
        }

        /// <summary>
        /// Reports ProgrammingVoltage, or its upper and lower programmable values for the
        /// StringSlot24 and StringSlot25 tokens, each rounded with 3.
        /// </summary>
        private ProcessResult QueryThreshold(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(ProgrammingVoltage, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(BaseModel.Round(this.MaxProgrammableVoltage(), 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(BaseModel.Round(this.MinProgrammableVoltage(), 3).ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string ThresholdToken()
        {
            return Localization.StringTable.StringSlot170();
        }

        /// <summary>
        /// Reports balanceValue rounded with 4 and passed through Absolute; the bound tokens return
        /// VoltageFallRateLimit and VoltageFallRateStep unrounded.
        /// </summary>
        private ProcessResult QueryBalance(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult((BaseModel.Absolute(BaseModel.Round(this.balanceValue, 4))).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(this.VoltageFallRateLimit.ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(this.VoltageFallRateStep.ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string BalanceToken()
        {
            return Localization.StringTable.StringSlot171();
        }

        /// <summary>
        /// Reports levelValue rounded with 4; the bound tokens return VoltageRiseRateLimit and
        /// VoltageRiseRateStep unrounded.
        /// </summary>
        private ProcessResult QueryLevel(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(this.levelValue, 4).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(this.VoltageRiseRateLimit.ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(this.VoltageRiseRateStep.ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string LevelToken()
        {
            return Localization.StringTable.StringSlot172();
        }

        /// <summary>
        /// Reports primaryMode with the same groups and InvertedFlag rule as SetOutputMode.
        /// </summary>
        private ProcessResult SetSignalMode(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                if (primaryMode == Localization.StringTable.StringSlot18() || primaryMode == Localization.StringTable.StringSlot11())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot11());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot18());
                }

                if (primaryMode == Localization.StringTable.StringSlot19() || primaryMode == Localization.StringTable.StringSlot20())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot20());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot19());
                }

                if (primaryMode == Localization.StringTable.StringSlot37() || primaryMode == Localization.StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return new ProcessResult(answer: Localization.StringTable.StringSlot12());
                    }

                    return new ProcessResult(answer: Localization.StringTable.StringSlot37());
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot163());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string SignalModeToken()
        {
            return Localization.StringTable.StringSlot173();
        }

        /// <summary>
        /// Reports OvpLimit, or TopValue and ScaledCeiling for the StringSlot24 and StringSlot25
        /// tokens, each rounded with 3.
        /// </summary>
        private ProcessResult QueryDeadband(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(this.OvpLimit, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(BaseModel.Round(this.TopValue(), 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(BaseModel.Round(this.ScaledCeiling(), 3).ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string DeadbandToken()
        {
            return Localization.StringTable.StringSlot174();
        }

        /// <summary>
        /// Reports UvpDelay rounded with 3; the bound tokens return the fixed numbers 25.5 and 0.1
        /// rather than values computed from model state.
        /// </summary>
        private ProcessResult QueryRange(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(this.UvpDelay, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                // double.ToString uses the current culture, so on a host whose decimal separator
                // is a comma the reply reads 25,5.
                return new ProcessResult(25.5.ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(0.1.ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string RangeToken()
        {
            return Localization.StringTable.StringSlot175();
        }

        /// <summary>
        /// Reports the result of GetUvpEnabled as text through GetModeText; any argument gives
        /// StringSlot52.
        /// </summary>
        private ProcessResult QueryRunState(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: GetModeText(this.GetUvpEnabled()));
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string RunStateToken()
        {
            return Localization.StringTable.StringSlot176();
        }

        /// <summary>
        /// Reports UvpLimit, or ScaledFloor and StepValue for the StringSlot24 and StringSlot25
        /// tokens, each rounded with 3.
        /// </summary>
        private ProcessResult QueryPeak(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(this.UvpLimit, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(BaseModel.Round(this.ScaledFloor(), 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(BaseModel.Round(this.StepValue(), 3).ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string PeakToken()
        {
            return Localization.StringTable.StringSlot177();
        }

        /// <summary>
        /// Reports GetPowerState as text through GetModeText; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult QueryHoldState(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: GetModeText(this.GetPowerState()));
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string HoldStateToken()
        {
            return Localization.StringTable.StringSlot178();
        }

        /// <summary>
        /// Reports currentValue and the MaxPower and minLimit bounds that SetValue checks against,
        /// each rounded with 3.
        /// </summary>
        private ProcessResult QueryCurrentValue(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(BaseModel.Round(currentValue, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot24())
            {
                return new ProcessResult(BaseModel.Round(MaxPower, 3).ToString());
            }
            if (requestData == Localization.StringTable.StringSlot25())
            {
                return new ProcessResult(BaseModel.Round(minLimit, 3).ToString());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string CurrentValueToken()
        {
            return Localization.StringTable.StringSlot179();
        }

        /// <summary>
        /// Stores bufferSize only when the argument is an unsigned integer accepted by
        /// BaseModel.IsPowerOfTwo; QueryBufferSize reads the stored value back.
        /// </summary>
        private ProcessResult SetBufferSize(string requestData)
        {
            // No separate empty check is needed here: uint.TryParse fails on null, empty or
            // negative text, so all of these return StringSlot41.
            if (uint.TryParse(requestData, out uint val))
            {
                if (BaseModel.IsPowerOfTwo(val))
                {
                    bufferSize = val;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string BufferSizeToken()
        {
            return Localization.StringTable.StringSlot180();
        }

        /// <summary>
        /// Stores fifoDepth under the power-of-two rule, but also rejects 1 (2 to the power 0).
        /// </summary>
        private ProcessResult SetFifoDepth(string requestData)
        {
            if (uint.TryParse(requestData, out uint val))
            {
                // For example "8" passes both tests and is stored, "1" passes IsPowerOfTwo but
                // fails the second test, and "12" fails the first; both rejected cases return
                // StringSlot41.
                if (BaseModel.IsPowerOfTwo(val) && val != Math.Pow(2, 0))
                {
                    fifoDepth = val;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string FifoDepthToken()
        {
            return Localization.StringTable.StringSlot181();
        }

        /// <summary>
        /// Answers with historyDepth and does not look at requestData, so an argument neither
        /// changes the reply nor produces an error.
        /// </summary>
        private ProcessResult QueryHistoryDepth(string requestData)
        {
            return new ProcessResult(answer: historyDepth.ToString());
        }

        public string HistoryDepthToken()
        {
            return Localization.StringTable.StringSlot182();
        }

        /// <summary>
        /// Answers with pulseCount and, like QueryHistoryDepth, does not look at the argument.
        /// </summary>
        private ProcessResult QueryPulseCount(string requestData)
        {
            return new ProcessResult(answer: pulseCount.ToString());
        }

        public string PulseCountToken()
        {
            return Localization.StringTable.StringSlot183();
        }

        /// <summary>
        /// Reads back the value stored by SetBufferSize; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult QueryBufferSize(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: bufferSize.ToString());
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string BufferSizeQueryToken()
        {
            return Localization.StringTable.StringSlot184();
        }

        /// <summary>
        /// Reports frameSize; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult QueryFrameSize(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: frameSize.ToString());
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string FrameSizeToken()
        {
            return Localization.StringTable.StringSlot185();
        }

        /// <summary>
        /// Reports operationEventRegister as text; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult QueryWindowSize(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: operationEventRegister.ToString());
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string WindowSizeToken()
        {
            return Localization.StringTable.StringSlot186();
        }

        /// <summary>
        /// Reads back the value stored by SetFifoDepth; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult QueryFifoDepth(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult(answer: fifoDepth.ToString());
            }

            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string FifoDepthQueryToken()
        {
            return Localization.StringTable.StringSlot187();
        }

        /// <summary>
        /// Stores an unsigned integer from 0 to 31 in ActiveState. Text that is not an unsigned
        /// integer gives StringSlot41, while a number past the range gives StringSlot87.
        /// </summary>
        private ProcessResult SetBitPosition(string requestData)
        {
            if (uint.TryParse(requestData, out uint val))
            {
                // For example "31" is stored, "32" returns StringSlot87, and "-1" never reaches
                // this check because uint.TryParse rejects it, so it returns StringSlot41.
                if ((val <= 31) && val >= 0)
                {
                    ActiveState = val;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot87());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot41());
        }

        public string BitPositionToken()
        {
            return Localization.StringTable.StringSlot188();
        }

        /// <summary>
        /// Sets InvertedFlag, which the four mode-report handlers read. StringSlot11 or
        /// StringSlot189 clears it and StringSlot12 or StringSlot190 sets it; the argument is
        /// upper-cased first.
        /// </summary>
        private ProcessResult SetInvertedPolarity(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot11() || requestData == Localization.StringTable.StringSlot189())
                {
                    InvertedFlag = false;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot12() || requestData == Localization.StringTable.StringSlot190())
                {
                    InvertedFlag = true;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string InvertedPolarityToken()
        {
            return Localization.StringTable.StringSlot191();
        }

        /// <summary>
        /// Stores one of five accepted texts in ioMode; anything else gives StringSlot41 and leaves
        /// ioMode unchanged.
        /// </summary>
        private ProcessResult SetWaveform(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot192())
                {
                    // The StringTable text itself is stored rather than requestData; after a match
                    // the two are equal, so the effect is the same.
                    this.ioMode = Localization.StringTable.StringSlot192();
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot193())
                {
                    this.ioMode = Localization.StringTable.StringSlot193();
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot194())
                {
                    this.ioMode = Localization.StringTable.StringSlot194();
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot195())
                {
                    this.ioMode = Localization.StringTable.StringSlot195();
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot31())
                {
                    this.ioMode = Localization.StringTable.StringSlot31();
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string WaveformToken()
        {
            return Localization.StringTable.StringSlot196();
        }

        /// <summary>
        /// Sets ShouldRespond to whether the model's Interface belongs to the group named by the
        /// argument. Picking a group other than the current interface switches responses off rather
        /// than returning an error.
        /// </summary>
        private ProcessResult SetResponseMode(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                switch (requestData)
                {
                    // StringSlot10 and StringSlot197 both select the group made of EtherCAT,
                    // Modbus and RS, so ShouldRespond becomes true for any of those three
                    // interfaces.
                    case var expression when expression == Localization.StringTable.StringSlot10() || expression == Localization.StringTable.StringSlot197():
                        
                        // For example, with Interface set to Modbus this branch gives true, while
                        // with Interface set to USB it gives false.
                        this.ShouldRespond = (this.Interface == EInterface.EtherCAT || this.Interface == EInterface.Modbus) ||
                                             this.Interface == EInterface.RS;
                        break;

                    case var expression when expression == Localization.StringTable.StringSlot9() || expression == Localization.StringTable.StringSlot198():
                        this.ShouldRespond = this.Interface == EInterface.LAN;
                        break;

                    case var expression when expression == Localization.StringTable.StringSlot7():
                        this.ShouldRespond = this.Interface == EInterface.USB;
                        break;

                    case var expression when expression == Localization.StringTable.StringSlot8():
                        this.ShouldRespond = this.Interface == EInterface.GPIB;
                        break;

                    // An unknown argument returns StringSlot41 before the success result and
                    // leaves ShouldRespond unchanged.
                    default:
                        return new ProcessResult(error: Localization.StringTable.StringSlot41());
                }

                return new ProcessResult();
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string ResponseModeToken()
        {
            return Localization.StringTable.StringSlot199();
        }

        /// <summary>
        /// Accepts one of four tokens and writes nothing, so success only means the argument is
        /// valid. The Interface check comes before the argument is read, so on any interface other
        /// than USB every non-empty argument gets StringSlot200.
        /// </summary>
        private ProcessResult ValidateInterface(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                // Upper-casing happens only inside this branch; it is not needed on other
                // interfaces because they return before any comparison.
                if (Interface == EInterface.USB)
                {
                    requestData = requestData.ToUpper();
                    if (requestData == Localization.StringTable.StringSlot14() || requestData == Localization.StringTable.StringSlot12())
                    {
                        return new ProcessResult();
                    }
                    if (requestData == Localization.StringTable.StringSlot13() || requestData == Localization.StringTable.StringSlot11())
                    {
                        return new ProcessResult();
                    }
                    return new ProcessResult(error: Localization.StringTable.StringSlot41());
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot200());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string InterfaceToken()
        {
            return Localization.StringTable.StringSlot201();
        }

        /// <summary>
        /// On USB with no argument clears ShouldRespond. On another interface it returns
        /// StringSlot200, and an argument returns StringSlot52 whatever the interface is.
        /// </summary>
        private ProcessResult ClearResponse(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                if (Interface == EInterface.USB)
                {
                    this.ShouldRespond = false;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot200());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string RespondToken()
        {
            return Localization.StringTable.StringSlot202();
        }

        /// <summary>
        /// Follows the same rules as ClearResponse: only a USB model with no argument clears
        /// ShouldRespond.
        /// </summary>
        private ProcessResult ClearResponseDirect(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                if (Interface == EInterface.USB)
                {
                    this.ShouldRespond = false;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot200());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string ClearResponseToken()
        {
            return Localization.StringTable.StringSlot203();
        }

        /// <summary>
        /// Clears ShouldRespond when the argument equals StringSlot204. Another non-empty argument
        /// returns success with ShouldRespond unchanged, and an empty one returns StringSlot52.
        /// </summary>
        private ProcessResult DisableOnMatch(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                // The argument is not upper-cased here, so only the exact text of StringSlot204
                // matches.
                if (requestData == Localization.StringTable.StringSlot204())
                {
                    this.ShouldRespond = false;
                }
                return new ProcessResult();
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string MatchToken()
        {
            return Localization.StringTable.StringSlot205();
        }

        /// <summary>
        /// Clears ShouldRespond when there is no argument or the argument is one of the six
        /// interface-group tokens used by SetResponseMode. Any other argument returns StringSlot52
        /// and keeps ShouldRespond as it was.
        /// </summary>
        private ProcessResult DisableUnlisted(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData) && !(requestData == Localization.StringTable.StringSlot10() || requestData == Localization.StringTable.StringSlot197() ||
                                                     requestData == Localization.StringTable.StringSlot7() || requestData == Localization.StringTable.StringSlot8() ||
                                                     requestData == Localization.StringTable.StringSlot198() || requestData == Localization.StringTable.StringSlot9()))
            {
                return new ProcessResult(error: Localization.StringTable.StringSlot52());
            }

            // Unlike SetResponseMode, the argument is compared without upper-casing and the
            // current Interface is not consulted, so a listed token always switches responses off.
            this.ShouldRespond = false;

            return new ProcessResult();
        }

        public string UnlistedToken()
        {
            return Localization.StringTable.StringSlot206();
        }

        /// <summary>
        /// With no argument calls the base SetErrorState with true and reports success; an argument
        /// gives StringSlot52 and no call is made.
        /// </summary>
        private ProcessResult ResetDevice(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                base.SetErrorState(true);
                return new ProcessResult();
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string ResetToken()
        {
            return Localization.StringTable.StringSlot207();
        }

        /// <summary>
        /// Produces no answer text at all: success with no argument, StringSlot52 with one.
        /// </summary>
        private ProcessResult QueryStatus(string requestData)
        {
            if (BaseModel.IsEmpty(requestData))
            {
                return new ProcessResult();
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string StatusToken()
        {
            return Localization.StringTable.StringSlot208();
        }

        /// <summary>
        /// Sets autoRange: StringSlot13 or StringSlot11 turn it on, StringSlot14 or StringSlot12
        /// turn it off, after upper-casing.
        /// </summary>
        private ProcessResult SetAutoRange(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot13() || requestData == Localization.StringTable.StringSlot11())
                {
                    autoRange = true;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot14() || requestData == Localization.StringTable.StringSlot12())
                {
                    autoRange = false;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string AutoRangeToken()
        {
            return Localization.StringTable.StringSlot209();
        }

        /// <summary>
        /// Stores brightness from a number from 0 to 10 inclusive, or from StringSlot24 (10) or
        /// StringSlot25 (0).
        /// </summary>
        private ProcessResult SetBrightness(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (double.TryParse(requestData, out double val))
                {
                    if (val <= 10 && val >= 0)
                    {
                        // The int cast truncates to three decimals instead of rounding: "2.34567"
                        // gives 2345.67, then 2345, then 2.345. Values are not negative here, so
                        // truncation always moves down.
                        this.brightness = ((int) (val * 1000)) / 1000d;
                        return new ProcessResult();
                    }
                    return new ProcessResult(error: Localization.StringTable.StringSlot87());
                }
                // These tokens store the range ends directly, with the same effect as sending "10"
                // or "0".
                if (requestData == Localization.StringTable.StringSlot24())
                {
                    this.brightness = 10;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot25())
                {
                    this.brightness = 0;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string BrightnessToken()
        {
            return Localization.StringTable.StringSlot210();
        }

        /// <summary>
        /// Stores requestData in filterMode when it exactly equals StringSlot29 or StringSlot211.
        /// No upper-casing is done, so the stored text keeps the caller's case.
        /// </summary>
        private ProcessResult SetFilterMode(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                if (requestData == Localization.StringTable.StringSlot29() || requestData == Localization.StringTable.StringSlot211())
                {
                    this.filterMode = requestData;
                    return new ProcessResult();
                }
                return new ProcessResult();
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot52());
        }

        public string FilterModeToken()
        {
            return Localization.StringTable.StringSlot212();
        }

        /// <summary>
        /// Sets holdEnabled with the same token mapping as SetAutoRange: StringSlot13 or
        /// StringSlot11 give true, StringSlot14 or StringSlot12 give false.
        /// </summary>
        private ProcessResult SetHoldEnabled(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot13() || requestData == Localization.StringTable.StringSlot11())
                {
                    holdEnabled = true;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot14() || requestData == Localization.StringTable.StringSlot12())
                {
                    holdEnabled = false;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string HoldEnabledToken()
        {
            return Localization.StringTable.StringSlot213();
        }

        /// <summary>
        /// Stores InternalResistance from a number from 0.001 to 1 inclusive, or from StringSlot24
        /// (1) or StringSlot25 (0.001).
        /// </summary>
        private ProcessResult SetGateTime(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (double.TryParse(requestData, out double val))
                {
                    if (val <= 1 && val >= 0.001)
                    {
                        // Truncation to three decimals as in SetBrightness: "0.5678" gives 567.8,
                        // then 567, then 0.567. The lower limit is checked before truncating, so
                        // an accepted value stays at least 0.001.
                        InternalResistance = ((int) (val * 1000)) / 1000d;
                        return new ProcessResult();
                    }
                    return new ProcessResult(error: Localization.StringTable.StringSlot87());
                }
                if (requestData == Localization.StringTable.StringSlot24())
                {
                    InternalResistance = 1;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot25())
                {
                    InternalResistance = 0.001;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string GateTimeToken()
        {
            return Localization.StringTable.StringSlot214();
        }

        /// <summary>
        /// Sets InternalResistanceState. Switching it on is refused while any of four other modes
        /// is active; switching it off is never refused.
        /// </summary>
        private ProcessResult SetOutputEnabled(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot13() || requestData == Localization.StringTable.StringSlot11())
                {
                    // The checks run in a fixed order and the first active mode decides the error.
                    // If constant power and smoothing are both active, only StringSlot75 is
                    // returned; StringSlot73 appears only when constant power is off.
                    if (IsConstantPowerOn())
                    {
                        return new ProcessResult(error: Localization.StringTable.StringSlot75());
                    }
                    if (IsSmoothingMode())
                    {
                        return new ProcessResult(error: Localization.StringTable.StringSlot73());
                    }
                    if (IsSecondaryMode())
                    {
                        return new ProcessResult(error: Localization.StringTable.StringSlot74());
                    }
                    if (IsStepEnabled())
                    {
                        return new ProcessResult(error: Localization.StringTable.StringSlot145());
                    }
                    InternalResistanceState = true;
                    return new ProcessResult();
                   
                }
                // Turning off needs no mode checks, so this branch always succeeds.
                if (requestData == Localization.StringTable.StringSlot14() || requestData == Localization.StringTable.StringSlot12())
                {
                    InternalResistanceState = false;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string OutputEnabledToken()
        {
            return Localization.StringTable.StringSlot215();
        }

        /// <summary>
        /// Stores the upper-cased argument in lastError and updates the questionable register with
        /// the value 7. Only the StringSlot30/StringSlot12 pair passes true; the other two accepted
        /// pairs pass false.
        /// </summary>
        private ProcessResult SetRoute(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot30() || requestData == Localization.StringTable.StringSlot12())
                {
                    // Either spelling of a pair may be stored, so code that reads lastError later
                    // has to accept both texts of the pair.
                    lastError = requestData;
                    // The register update comes after the field write and before the success
                    // result, so a matched token always changes both.
                    UpdateQuestionableRegister(true, 7);
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot28() || requestData == Localization.StringTable.StringSlot11())
                {
                    lastError = requestData;
                    UpdateQuestionableRegister(false, 7);
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot216() || requestData == Localization.StringTable.StringSlot20())
                {
                    lastError = requestData;
                    UpdateQuestionableRegister(false, 7);
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string RouteToken()
        {
            return Localization.StringTable.StringSlot217();
        }

        /// <summary>
        /// Stores the upper-cased argument in directionSetting when it is one of six accepted
        /// texts. Both branches store the same way, so which spelling the caller used is kept in
        /// the field.
        /// </summary>
        private ProcessResult SetLabel(string requestData)
        {
            if (!BaseModel.IsEmpty(requestData))
            {
                requestData = requestData.ToUpper();
                if (requestData == Localization.StringTable.StringSlot30() || requestData == Localization.StringTable.StringSlot12() || requestData == Localization.StringTable.StringSlot14())
                {
                    directionSetting = requestData;
                    return new ProcessResult();
                }
                if (requestData == Localization.StringTable.StringSlot28() || requestData == Localization.StringTable.StringSlot11() || requestData == Localization.StringTable.StringSlot13())
                {
                    directionSetting = requestData;
                    return new ProcessResult();
                }
                return new ProcessResult(error: Localization.StringTable.StringSlot41());
            }
            return new ProcessResult(error: Localization.StringTable.StringSlot81());
        }

        public string LabelToken()
        {
            return Localization.StringTable.StringSlot218();
        }

        #endregion Actuator

        #endregion Custom Registers
    }
}
