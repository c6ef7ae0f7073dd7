/*
 * Holds the string-argument command handlers of the CurveFitter partial class. Setters check their
 * argument, store a setting (display mode, delay, run mode, alarm, timeout) and return a result.
 * Queries report stored fields, derived values or fixed table strings. Every handler returns a
 * ProcessResult built by BuildProcessResult, with the first argument carrying reply text and the
 * second error text from Localization.StringTable. Setters reject empty input with the slot 81
 * text, and most queries and actions reject any non-empty input with the slot 52 text. Stored
 * settings are shared across handlers: Priority from SetDelay drives RunDelayAsync and
 * GetDelaySeconds, StartupState from SetRunMode decides what TurnOff does, and displayMode,
 * alarmEnabled and sequenceSpeed are read back by their matching queries.
 */
using System;
using System.Threading.Tasks;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Products.Enums;

namespace App.Curves
{
    partial class CurveFitter :ErrorAwareModel
    {
        /// <summary>
        /// Waits Priority milliseconds and then calls StopSequence; through SetDelay, Priority
        /// ranges from 0 to 10000. Because the method is async void, control returns to the caller
        /// at the await. The caller therefore cannot await the stop or observe an exception thrown
        /// after the delay as a Task fault.
        /// </summary>
        private async void RunDelayAsync()
        {
            await Task.Delay(Priority);
            StopSequence();
        }
        /// <summary>
        /// Accepts six values in three pairs and stores the upper-cased input in displayMode
        /// unchanged, so either spelling of a pair can end up stored. GetModeState later folds each
        /// pair to one canonical reply.
        /// </summary>
        private ProcessResult SetMode(string Data)
        {
            if (!BaseModel.IsEmpty(Data))
            {
                // The input is upper-cased before matching, so lower-case input matches a slot
                // string only if that slot string is itself upper case.
                Data = Data.ToUpper();
                // The first pair is stored with no further checks. The two pairs below first pass
                // through a chain of state guards.
                if (Data == Localization.StringTable.StringSlot12() || Data == Localization.StringTable.StringSlot14())
                {
                    displayMode = Data;
                    // Both arguments are null, so the result carries neither reply text nor error
                    // text.
                    return BuildProcessResult(null, null);
                }
                else if (Data == Localization.StringTable.StringSlot21() || Data == Localization.StringTable.StringSlot11())
                {
                    // The four guards are tested in this order, and the first that holds supplies
                    // the refusal text. For example, with both step and constant power on, the
                    // slot 145 text is returned and displayMode keeps its old value.
                    if (IsInternalResistanceOn())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot72());
                    }
                    else if (IsStepEnabled())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot145());
                    }
                    else if (IsSecondaryMode())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot74());
                    }
                    else if (IsConstantPowerOn())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot75());
                    }
                    else
                    {
                        displayMode = Data;
                        return BuildProcessResult(null, null);
                    }
                }
                else if (Data == Localization.StringTable.StringSlot22() || Data == Localization.StringTable.StringSlot20())
                {
                    // Applies the same guard chain, in the same order and with the same messages,
                    // as the second pair above.
                    if (IsInternalResistanceOn())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot72());
                    }
                    else if (IsStepEnabled())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot145());
                    }
                    else if (IsSecondaryMode())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot74());
                    }
                    else if (IsConstantPowerOn())
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot75());
                    }
                    else
                    {
                        displayMode = Data;
                        return BuildProcessResult(null, null);
                    }
                }
                else
                {
                    // Non-empty text that matches none of the six accepted values gives the slot
                    // 41 error, while empty input falls to slot 81 below.
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot81());
        }
        /// <summary>
        /// Returns a fixed string from the localization table. The other Name and Label methods in
        /// this class follow the same one-line pattern and read no state.
        /// </summary>
        public string ModeName()
        {
            return Localization.StringTable.StringSlot219();
        }
        /// <summary>
        /// Takes no argument: empty input performs the action, and any text gives the slot 52 error
        /// without touching state.
        /// </summary>
        public ProcessResult TurnOff(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Sound is disabled on every accepted call. The sequence is stopped only when
                // StartupState holds the slot 35 value, which is one of the two values SetRunMode
                // accepts.
                SetSoundEnabled(false);
                if (StartupState == Localization.StringTable.StringSlot35())
                {
                    StopSequence();
                }

                return BuildProcessResult(null, null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string TurnOffName()
        {
            return Localization.StringTable.StringSlot220();
        }
        /// <summary>
        /// Sets Priority, in milliseconds, from a value given in seconds or from one of two
        /// keywords.
        /// </summary>
        private ProcessResult SetDelay(string Data)
        {
            if (!BaseModel.IsEmpty(Data))
            {
                Data = Data.ToUpper();
                // double.TryParse uses the current culture. The value is read as seconds and cast
                // to whole milliseconds by truncation, so "2.5" gives 2500 and "0.0004" gives 0.
                if (double.TryParse(Data, out double value))
                {
                    int s = (int)(value * 1000);
                    // The accepted range is 0 to 10000 ms, that is 0 to 10 s. For example, "10"
                    // passes as 10000, while "10.5" gives 10500 and is refused with slot 87,
                    // leaving Priority unchanged.
                    if (s <= 10000 && s >= 0)
                    {
                        Priority = s;
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot87());
                    }
                }
                else if (Data == Localization.StringTable.StringSlot24())
                {
                    // The slot 24 keyword sets the upper end of the range directly. The slot 25
                    // keyword below sets the lower end, 0.
                    Priority = 10000;
                    return BuildProcessResult(null, null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    Priority = 0;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    // Text that neither parses as a number nor matches a keyword gives the slot 41
                    // error.
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot81());
        }
        public string DelayName()
        {
            return Localization.StringTable.StringSlot221();
        }
        /// <summary>
        /// Stores one of two accepted values, slot 35 or slot 222, as StartupState in upper-cased
        /// form. TurnOff compares it against slot 35, and GetRunModeValue reports it back.
        /// </summary>
        public ProcessResult SetRunMode(string Data)
        {
            if (!BaseModel.IsEmpty(Data))
            {
                Data = Data.ToUpper();
                if (Data == Localization.StringTable.StringSlot35() || Data == Localization.StringTable.StringSlot222())
                {
                    StartupState = Data;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot81());
        }
        public string RunModeName()
        {
            return Localization.StringTable.StringSlot223();
        }
        /// <summary>
        /// Sets alarmEnabled from two value pairs: slot 13 or 11 turns it on, and slot 14 or 12
        /// turns it off. GetAlarmState reports the flag through GetModeText.
        /// </summary>
        private ProcessResult SetAlarm(string Data)
        {
            if (!BaseModel.IsEmpty(Data))
            {
                Data = Data.ToUpper();
                if (Data == Localization.StringTable.StringSlot13() || Data == Localization.StringTable.StringSlot11())
                {
                    alarmEnabled = true;
                    return BuildProcessResult(null, null);
                }
                else if (Data == Localization.StringTable.StringSlot14() || Data == Localization.StringTable.StringSlot12())
                {
                    alarmEnabled = false;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot81());
        }
        public string AlarmName()
        {
            return Localization.StringTable.StringSlot224();
        }
        /// <summary>
        /// Sets sequenceSpeed to a whole number from 1 to 3600, or to one of those limits by
        /// keyword.
        /// </summary>
        private ProcessResult SetTimeout(string Data)
        {
            if (!BaseModel.IsEmpty(Data))
            {
                Data = Data.ToUpper();
                // Only whole numbers parse here. "1.5" fails int.TryParse, matches neither keyword
                // and ends in slot 41. "0" and "3601" parse but fail the range check with slot 87.
                if (int.TryParse(Data, out int value))
                {
                    if (value <= 3600 && value >= 1)
                    {
                        sequenceSpeed = value;
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, Localization.StringTable.StringSlot87());
                    }
                }
                else if (Data == Localization.StringTable.StringSlot24())
                {
                    // The keywords mirror those in SetDelay: slot 24 picks the top of the range,
                    // 3600, and slot 25 the bottom, 1.
                    sequenceSpeed = 3600;
                    return BuildProcessResult(null, null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    sequenceSpeed = 1;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot81());
        }
        public string TimeoutName()
        {
            return Localization.StringTable.StringSlot225();
        }
        /// <summary>
        /// Like the other argument-less queries, it answers only when no argument is given.
        /// Concatenating with an empty string turns ActiveState into its string form.
        /// </summary>
        private ProcessResult GetSequence(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                return BuildProcessResult(ActiveState + "", null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string SequenceName()
        {
            return Localization.StringTable.StringSlot226();
        }
        private ProcessResult GetPolarity(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // InvertedFlag selects between two fixed table strings, so the reply is never the
                // flag's own text.
                if (InvertedFlag)
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot190(), null);
                }
                else
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot189(), null);
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string PolarityName()
        {
            return Localization.StringTable.StringSlot227();
        }
        /// <summary>
        /// Replies with the ioMode field exactly as stored, without formatting.
        /// </summary>
        private ProcessResult GetTag(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                return BuildProcessResult(ioMode, null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string TagName()
        {
            return Localization.StringTable.StringSlot228();
        }
        private ProcessResult GetDeviceName(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                return BuildProcessResult(ControlCode, null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string DeviceNameLabel()
        {
            return Localization.StringTable.StringSlot229();
        }
        private ProcessResult GetAddress(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // The address, IP address and host-name queries answer only when Interface is LAN,
                // and any other interface gives the slot 200 error. This query replies with
                // ModelName.
                if (Interface == EInterface.LAN)
                {
                    return BuildProcessResult(ModelName, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot200());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string AddressLabel()
        {
            return Localization.StringTable.StringSlot230();
        }
        private ProcessResult GetIpAddress(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                if (Interface == EInterface.LAN)
                {
                    // Under the same LAN condition, replies with interfaceName.
                    return BuildProcessResult(interfaceName, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot200());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string IpAddressLabel()
        {
            return Localization.StringTable.StringSlot231();
        }
        private ProcessResult GetHostName(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                if (Interface == EInterface.LAN)
                {
                    // Under the same LAN condition, replies with serialNumber.
                    return BuildProcessResult(serialNumber, null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot200());
                }
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string HostNameLabel()
        {
            return Localization.StringTable.StringSlot232();
        }
        private ProcessResult GetSerial(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with a fixed table string rather than any stored field.
                return BuildProcessResult(Localization.StringTable.StringSlot32(), null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string SerialLabel()
        {
            return Localization.StringTable.StringSlot233();
        }
        private ProcessResult Fail(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Both texts stay null and only ReturnError is set, so the result carries an error
                // flag without any message text.
                ProcessResult result = BuildProcessResult(null, null);
                result.ReturnError = true;
                return result;
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string FailLabel()
        {
            return Localization.StringTable.StringSlot234();
        }
        private ProcessResult GetFirmware(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with firmwareVersion as stored.
                return BuildProcessResult(firmwareVersion, null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string FirmwareLabel()
        {
            return Localization.StringTable.StringSlot235();
        }
        private ProcessResult GetDescription(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with descriptionText as stored.
                return BuildProcessResult(descriptionText, null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string DescriptionLabel()
        {
            return Localization.StringTable.StringSlot236();
        }
        private ProcessResult GetRunState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with the slot 11 string regardless of any state.
                return BuildProcessResult(Localization.StringTable.StringSlot11(), null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string RunStateLabel()
        {
            return Localization.StringTable.StringSlot237();
        }
        private ProcessResult GetState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with the fixed slot 238 string regardless of any state.
                return BuildProcessResult(Localization.StringTable.StringSlot238(), null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string StateQueryLabel()
        {
            return Localization.StringTable.StringSlot239();
        }
        private ProcessResult GetUptime(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Counts seconds since lastCommandTime and adds a fixed 2; for example, 10.5 s
                // elapsed gives 12.5. Concatenating the double formats it with the current
                // culture.
                double db = (DateTime.Now - lastCommandTime).TotalSeconds + 2;
                return BuildProcessResult(db + "", null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string StateLabel()
        {
            return Localization.StringTable.StringSlot240();
        }
        private ProcessResult GetElapsed(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Uses the same scheme with lastResponseTime and a fixed offset of 25, so 3 s
                // elapsed gives 28.
                double db = (DateTime.Now - lastResponseTime).TotalSeconds + 25;
                return BuildProcessResult(db + "", null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string UptimeLabel()
        {
            return Localization.StringTable.StringSlot241();
        }
        private ProcessResult GetHeater(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // autoRange is passed through GetModeText, the same formatter used by the pump,
                // valve and alarm queries.
                return BuildProcessResult(GetModeText(autoRange), null);
            }
            else
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
        }
        public string ElapsedLabel()
        {
            return Localization.StringTable.StringSlot242();
        }
        private ProcessResult GetBrightness(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // With no argument, reports brightness rounded to three decimal places.
                return BuildProcessResult(BaseModel.Round(brightness, 3) + "", null);
            }
            else
            {
                // With an argument, the slot 24 and slot 25 keywords return the limits 10 and 0
                // instead of the current value. The argument is not upper-cased here, unlike in
                // the setters, so it must match the slot string exactly.
                if (Data == Localization.StringTable.StringSlot24())
                {
                    return BuildProcessResult(10 + "", null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    return BuildProcessResult(0 + "", null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
        }
        public string HeaterLabel()
        {
            return Localization.StringTable.StringSlot243();
        }
        private ProcessResult GetLabel(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with filterMode as stored.
                return BuildProcessResult(filterMode, null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string LabelText()
        {
            return Localization.StringTable.StringSlot244();
        }
        private ProcessResult GetPump(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // holdEnabled is formatted through GetModeText.
                return BuildProcessResult(GetModeText(holdEnabled), null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string PumpLabel()
        {
            return Localization.StringTable.StringSlot245();
        }
        private ProcessResult GetFlow(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Reports InternalResistance rounded to three places. The keyword limits here are
                // 1 and 0.001, and 0.001 is formatted with the current culture's decimal
                // separator.
                return BuildProcessResult(BaseModel.Round(InternalResistance, 3) + "", null);
            }
            else
            {
                if (Data == Localization.StringTable.StringSlot24())
                {
                    return BuildProcessResult(1 + "", null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    return BuildProcessResult(0.001 + "", null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
        }
        public string FlowLabel()
        {
            return Localization.StringTable.StringSlot246();
        }
        private ProcessResult GetValve(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // InternalResistanceState is formatted through GetModeText.
                return BuildProcessResult(GetModeText(InternalResistanceState), null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string ValveLabel()
        {
            return Localization.StringTable.StringSlot247();
        }
        private ProcessResult GetPolarityState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Folds two spellings onto one canonical reply: slot 30 or 12 reports slot 30,
                // slot 28 or 11 reports slot 28, and slot 216 or 20 reports slot 216. Any other
                // lastError value gives the slot 163 error.
                if (lastError == Localization.StringTable.StringSlot30() || lastError == Localization.StringTable.StringSlot12())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot30(), null);
                }
                else if (lastError == Localization.StringTable.StringSlot28() || lastError == Localization.StringTable.StringSlot11())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot28(), null);
                }
                else if (lastError == Localization.StringTable.StringSlot216() || lastError == Localization.StringTable.StringSlot20())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot216(), null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot163());
                }
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string PolarityStateLabel()
        {
            return Localization.StringTable.StringSlot248();
        }
        private ProcessResult GetDirectionState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Folds three spellings onto each of two replies: slot 30, 12 or 14 reports slot
                // 30, and slot 28, 11 or 13 reports slot 28. Anything else gives slot 163.
                if (directionSetting == Localization.StringTable.StringSlot30() || directionSetting == Localization.StringTable.StringSlot12() || directionSetting == Localization.StringTable.StringSlot14())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot30(), null);
                }
                else if (directionSetting == Localization.StringTable.StringSlot28() || directionSetting == Localization.StringTable.StringSlot11() || directionSetting == Localization.StringTable.StringSlot13())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot28(), null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot163());
                }
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string DirectionLabel()
        {
            return Localization.StringTable.StringSlot249();
        }
        private ProcessResult GetModeState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // displayMode holds whichever spelling SetMode received, so each pair is folded to
                // one reply. For example, a stored slot 12 value reports slot 14, slot 11 reports
                // slot 21, and slot 20 reports slot 22.
                if (displayMode == Localization.StringTable.StringSlot12() || displayMode == Localization.StringTable.StringSlot14())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot14(), null);
                }
                else if (displayMode == Localization.StringTable.StringSlot21() || displayMode == Localization.StringTable.StringSlot11())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot21(), null);
                }
                else if (displayMode == Localization.StringTable.StringSlot22() || displayMode == Localization.StringTable.StringSlot20())
                {
                    return BuildProcessResult(Localization.StringTable.StringSlot22(), null);
                }
                else
                {
                    // A displayMode matching none of the six values, such as one never set through
                    // SetMode, gives the slot 163 error.
                    return BuildProcessResult(null, Localization.StringTable.StringSlot163());
                }
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string ModeStateLabel()
        {
            return Localization.StringTable.StringSlot250();
        }
        private ProcessResult GetProduct(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with a fixed table string regardless of any state.
                return BuildProcessResult(Localization.StringTable.StringSlot251(), null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string ProductLabel()
        {
            return Localization.StringTable.StringSlot252();
        }
        private ProcessResult GetVersion(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with a fixed table string regardless of any state.
                return BuildProcessResult(Localization.StringTable.StringSlot253(), null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string VersionLabel()
        {
            return Localization.StringTable.StringSlot254();
        }
        private ProcessResult GetDelaySeconds(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Priority holds milliseconds, and dividing by 1000d keeps the fraction: 2500 is
                // reported as 2.5, where integer division would give 2.
                return BuildProcessResult(BaseModel.Round(Priority / 1000d, 3) + "", null);
            }
            else
            {
                // The keyword limits 10 and 0 are SetDelay's accepted range expressed in seconds.
                // As in the other keyword queries, the argument is compared without upper-casing.
                if (Data == Localization.StringTable.StringSlot24())
                {
                    return BuildProcessResult(10 + "", null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    return BuildProcessResult(0 + "", null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
        }
        public string DelaySecondsLabel()
        {
            return Localization.StringTable.StringSlot255();
        }
        private ProcessResult GetRunModeValue(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Replies with StartupState in the upper-cased form SetRunMode stored.
                return BuildProcessResult(StartupState, null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string RunModeLabel()
        {
            return Localization.StringTable.StringSlot256();
        }
        private ProcessResult GetAlarmState(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Formats alarmEnabled, as set by SetAlarm, through GetModeText.
                return BuildProcessResult(GetModeText(alarmEnabled), null);
            }
            else
            {
                return BuildProcessResult(null, Localization.StringTable.StringSlot52());
            }
        }
        public string AlarmStateLabel()
        {
            return Localization.StringTable.StringSlot257();
        }
        private ProcessResult GetTimeoutValue(string Data)
        {
            if (BaseModel.IsEmpty(Data))
            {
                // Reports sequenceSpeed after the same three-place rounding used by the other
                // numeric queries.
                return BuildProcessResult(BaseModel.Round(sequenceSpeed, 3) + "", null);
            }
            else
            {
                // The keyword limits 3600 and 1 match the range SetTimeout enforces. Any other
                // argument gives the slot 41 error.
                if (Data == Localization.StringTable.StringSlot24())
                {
                    return BuildProcessResult(3600 + "", null);
                }
                else if (Data == Localization.StringTable.StringSlot25())
                {
                    return BuildProcessResult(1 + "", null);
                }
                else
                {
                    return BuildProcessResult(null, Localization.StringTable.StringSlot41());
                }
            }
        }
    }
}
