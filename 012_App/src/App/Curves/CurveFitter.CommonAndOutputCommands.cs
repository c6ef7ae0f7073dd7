/*
 * Handles text commands for a device model that inherits ErrorAwareModel: each handler takes the
 * command's argument string, checks it against string-table entries or numeric ranges, then
 * changes model state or status registers, or reads them back. Every handler ends in
 * BuildProcessResult, whose first argument carries reply text and whose second carries an error
 * string, with null meaning none. Setters and queries share properties and accessors such as
 * EventEnableMask, AutoMode, FoldbackMode, FoldbackDelay and several boolean flags, so a query
 * reports whatever its matching setter last stored. Two status queries read a register and then
 * zero it, so the order of queries affects what later ones see. One start command can launch a
 * background thread and returns without waiting for it.
 */
using System;
using System.Threading;
using Localization;
using VirtualControlPanel.Communications.Simulator.Models;

namespace App.Curves
{
    internal partial class CurveFitter : ErrorAwareModel
    {
        #region Methods

        /// <summary>
        /// Each method named with a Tag suffix in this file returns one string-table entry and
        /// touches no state; from HeaterFlagTag onward they are public rather than private.
        /// </summary>
        private string EventEnableMaskTag()
        {
            return StringTable.StringSlot40();
        }

        /// <summary>
        /// Accepts a decimal unsigned integer that is a power of two other than 2 and 64, stores it
        /// in EventEnableMask, and reports StringSlot41 for anything else.
        /// </summary>
        private ProcessResult SetEventEnableMask(string data)
        {
            string parse_result;
            // TryParse rejects empty or null text, a leading minus sign and any value above
            // uint.MaxValue (for example "4294967296"), so all of these take the StringSlot41
            // path.
            if (uint.TryParse(data, out uint value))
            {
                // Worked cases: "4" passes and is stored; "2" and "64" are powers of two but are
                // excluded here; "6" fails IsPowerOfTwo. Math.Pow returns a double, and 64 is
                // exact in double, so the comparison is exact.
                if (BaseModel.IsPowerOfTwo(value) && value != 2 && !(value == Math.Pow(2, 6)))
                {
                    EventEnableMask = value;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    parse_result = StringTable.StringSlot41();
                }
            }
            else
            {
                parse_result = StringTable.StringSlot41();
            }
            // Reached only on a failed parse or a rejected value; EventEnableMask keeps its
            // previous value in both cases.
            return BuildProcessResult(null, parse_result);
        }

        private string PowerStateTag()
        {
            return StringTable.StringSlot42();
        }

        /// <summary>
        /// Any non-empty argument turns the output on; the text itself is not inspected, so "0"
        /// turns the output on as well. An empty argument gives StringSlot41 and changes nothing.
        /// </summary>
        private ProcessResult SetPowerState(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                SetOutputEnabled(true);
                return BuildProcessResult(null, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        private string OnOffModeTag()
        {
            return StringTable.StringSlot43();
        }

        /// <summary>
        /// Checks the argument against four table entries and reports success or StringSlot41; no
        /// field is written on either path.
        /// </summary>
        private ProcessResult SetOnOffMode(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                // Upper-casing first means lower-case input is compared in its upper-case form
                // against the table entries.
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12() || data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        private string RecallConfigurationTag()
        {
            return StringTable.StringSlot44();
        }

        /// <summary>
        /// Loads a stored configuration chosen by the argument. The argument is compared exactly,
        /// without upper-casing; a failed load gives StringSlot47 and an unmatched or empty
        /// argument gives StringSlot41.
        /// </summary>
        private ProcessResult RecallConfiguration(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot20() || data == StringTable.StringSlot45() || data == StringTable.StringSlot46())
                {
                    // int.Parse runs only after the argument has matched one of the four entries,
                    // so the configuration number passed to LoadConfiguration comes from one of
                    // those strings.
                    if (LoadConfiguration(int.Parse(data)))
                    {
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, StringTable.StringSlot47());
                    }
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        private string ResetTag()
        {
            return StringTable.StringSlot48();
        }

        /// <summary>
        /// Runs ResetSequencerDefaults only when no argument is given; any argument gives
        /// StringSlot41 and leaves state untouched. ResetLevels has the same body.
        /// </summary>
        private ProcessResult ResetDevice2(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                ResetSequencerDefaults();
                return BuildProcessResult(null, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        private string StoreConfigurationTag()
        {
            return StringTable.StringSlot49();
        }

        /// <summary>
        /// Stores the current configuration under the number given by the argument, using the same
        /// four accepted strings that RecallConfiguration and SetPresetValue use to load it back.
        /// </summary>
        private ProcessResult StoreConfiguration(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                // Same four accepted strings as RecallConfiguration. The save result is not checked, so
                // this command only fails on a bad argument.
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot20() || data == StringTable.StringSlot45() || data == StringTable.StringSlot46())
                {
                    SaveConfiguration(int.Parse(data));
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        private string ServiceRequestEnableMaskTag()
        {
            return StringTable.StringSlot50();
        }

        /// <summary>
        /// Applies the same acceptance rule as SetEventEnableMask (power of two, not 2, not 64) but
        /// writes ServiceRequestEnableMask, which ReadServiceRequestEnableMask reports.
        /// </summary>
        private ProcessResult SetServiceRequestEnableMask(string data)
        {
            string parse_result;
            if (uint.TryParse(data, out uint value))
            {
                if (BaseModel.IsPowerOfTwo(value) && value != 2 && !(value == Math.Pow(2, 6)))
                {
                    ServiceRequestEnableMask = value;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    parse_result = StringTable.StringSlot41();
                }
            }
            else
            {
                parse_result = StringTable.StringSlot41();
            }
            return BuildProcessResult(null, parse_result);
        }

        private string StartTag()
        {
            return StringTable.StringSlot51();
        }

        /// <summary>
        /// Accepts only an empty argument. It turns sound off and, when StartupState matches
        /// StringSlot35 and Priority is not negative, starts RunDelayAsync on a new thread; success
        /// is reported at once either way.
        /// </summary>
        private ProcessResult StartDevice(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                // Sound is switched off before the state check, so it is off after every
                // successful call, including calls that start no thread.
                SetSoundEnabled(false);
                if (StartupState == StringTable.StringSlot35())
                {
                    // A Priority of exactly 0 passes this test; only negative values skip the
                    // thread.
                    if (!(Priority < 0))
                    {
                        // The command does not join or await this thread, so RunDelayAsync keeps
                        // running after the reply has been built.
                        new Thread(new ThreadStart(RunDelayAsync)).Start();
                    }
                }
                return BuildProcessResult(null, null);
            }
            else
            {
                // A non-empty argument reports StringSlot52 before any state is changed, so sound
                // stays as it was.
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string AcknowledgeTag()
        {
            return StringTable.StringSlot53();
        }

        /// <summary>
        /// Ignores its argument and reports success without changing any state.
        /// </summary>
        private ProcessResult AcknowledgeStop(string data)
        {
            return BuildProcessResult(null, null);
        }

        private string StopTag()
        {
            return StringTable.StringSlot54();
        }

        /// <summary>
        /// Has no argument check and no error branch: the trigger is disarmed,
        /// questionable-register bit 6 is cleared, and DisposeSequence runs, in that order.
        /// </summary>
        private ProcessResult StopDevice(string data)
        {
            SetTriggerArmed(false);
            UpdateQuestionableRegister(false, 6);
            DisposeSequence();
            return BuildProcessResult(null, null);
        }

        private string RefreshTag()
        {
            return StringTable.StringSlot55();
        }

        /// <summary>
        /// Ignores its argument and clears the two questionable registers, the standard event
        /// status, the status byte and the base registers, then reports success.
        /// </summary>
        private ProcessResult RefreshAll(string data)
        {
            ClearQuestionableRegisterA();
            ClearQuestionableRegisterB();
            ClearStandardEventStatus();
            ClearStatusByte();
            ClearBaseRegisters();
            return BuildProcessResult(null, null);
        }

        private string EventEnableMaskQueryTag()
        {
            return StringTable.StringSlot56();
        }

        /// <summary>
        /// Replies with EventEnableMask as decimal text, for example "8" after SetEventEnableMask
        /// received "8"; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult ReadEventEnableMask(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(EventEnableMask.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string StandardEventStatusQueryTag()
        {
            return StringTable.StringSlot57();
        }

        /// <summary>
        /// Its reply is the register value as decimal text; any argument gives StringSlot52 and
        /// leaves the register as it was.
        /// </summary>
        private ProcessResult ReadAndClearStandardEventStatus(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                // A read that also clears: the value is taken first and the register is zeroed
                // after, so the reply holds the state from before the clear.
                uint value = GetStandardEventStatus();
                SetStandardEventStatus(0);
                return BuildProcessResult(value.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string SettingNameTag()
        {
            return StringTable.StringSlot58();
        }

        /// <summary>
        /// Replies with SavedText as it currently stands; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult ReadSettingName(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(SavedText, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string ChannelTag()
        {
            return StringTable.StringSlot59();
        }

        /// <summary>
        /// Despite taking no argument, this changes state: the output is turned off and the reply
        /// is the fixed StringSlot11 text, whatever the previous output state was.
        /// </summary>
        private ProcessResult DisableChannel(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                SetOutputEnabled(false);
                return BuildProcessResult(StringTable.StringSlot11(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string LabelTag()
        {
            return StringTable.StringSlot60();
        }

        /// <summary>
        /// Replies with the fixed StringSlot61 text; no model state is read.
        /// </summary>
        private ProcessResult ReadLabel(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(StringTable.StringSlot61(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string FlowTag()
        {
            return StringTable.StringSlot62();
        }

        /// <summary>
        /// Replies with GetModeText(false) whatever the model state is; nothing is toggled or
        /// stored.
        /// </summary>
        private ProcessResult ToggleFlow(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(false), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string ServiceRequestEnableMaskQueryTag()
        {
            return StringTable.StringSlot63();
        }

        private ProcessResult ReadServiceRequestEnableMask(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                // Replies with the value stored by SetServiceRequestEnableMask.
                return BuildProcessResult(ServiceRequestEnableMask.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string StatusByteQueryTag()
        {
            return StringTable.StringSlot64();
        }

        /// <summary>
        /// Reads the status byte and then zeroes it. If it holds 16, the first query replies "16"
        /// and a second query replies "0", unless some other call sets bits in between.
        /// </summary>
        private ProcessResult ReadAndClearStatusByte(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                uint value = GetStatusByte();
                SetStatusByte(0);
                return BuildProcessResult(value.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        private string ClearCountLabelTag()
        {
            return StringTable.StringSlot65();
        }

        /// <summary>
        /// Replies with the fixed StringSlot12 text; calling ToString on a string returns that same
        /// string.
        /// </summary>
        private ProcessResult ReadStatusCode(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(StringTable.StringSlot12().ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string HeaterFlagTag()
        {
            return StringTable.StringSlot66();
        }

        /// <summary>
        /// Maps StringSlot14 or StringSlot12 to HeaterFlag false and StringSlot13 or StringSlot11
        /// to true, after upper-casing. Anything else, or an empty argument, gives StringSlot41 and
        /// leaves the flag unchanged.
        /// </summary>
        private ProcessResult SetHeaterFlag(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    HeaterFlag = false;
                    return BuildProcessResult(null, null);
                }
                if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    HeaterFlag = true;
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string HeaterStateTag()
        {
            return StringTable.StringSlot67();
        }

        /// <summary>
        /// Reports HeaterFlag through GetModeText, so the reply is whichever text that helper gives
        /// for the stored boolean.
        /// </summary>
        private ProcessResult ReportHeaterFlag(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(HeaterFlag), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string HeaterLabelTag()
        {
            return StringTable.StringSlot68();
        }

        /// <summary>
        /// Uses the same four-string mapping as SetHeaterFlag but writes FanFlag, which
        /// ReportPumpFlag reads back.
        /// </summary>
        private ProcessResult SetPumpFlag(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    FanFlag = false;
                    return BuildProcessResult(null, null);
                }
                if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    FanFlag = true;
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string PumpFlagTag()
        {
            return StringTable.StringSlot69();
        }

        /// <summary>
        /// Reads FanFlag, the value SetPumpFlag writes, and formats it with GetModeText.
        /// </summary>
        private ProcessResult ReportPumpFlag(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(FanFlag), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string PumpLabelTag()
        {
            return StringTable.StringSlot70();
        }

        /// <summary>
        /// Uses the same four-string mapping as SetHeaterFlag and writes OutputFlag; an unmatched
        /// or empty argument gives StringSlot41.
        /// </summary>
        private ProcessResult SetOutputFlag(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    OutputFlag = false;
                    return BuildProcessResult(null, null);
                }
                if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    OutputFlag = true;
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string OutputFlagLabelTag()
        {
            return StringTable.StringSlot71();
        }

        /// <summary>
        /// Takes no argument. It either reports one mode-conflict error or tries to start a
        /// sequence; it reports success even when the sequence does not start.
        /// </summary>
        private ProcessResult CheckModes(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                // Order matters: internal resistance is checked first, then smoothing, secondary
                // mode and constant power. Only the first condition that holds picks the error.
                if (IsInternalResistanceOn())
                {
                    return BuildProcessResult(null, StringTable.StringSlot72());
                }
                else if (IsSmoothingMode())
                {
                    return BuildProcessResult(null, StringTable.StringSlot73());
                }
                else if (IsSecondaryMode())
                {
                    return BuildProcessResult(null, StringTable.StringSlot74());
                }
                else if (IsConstantPowerOn())
                {
                    return BuildProcessResult(null, StringTable.StringSlot75());
                }
                else
                {
                    // When busy, the command still succeeds but does nothing. The trigger is armed
                    // only when TryStartSequence returns true.
                    if (!GetTriggerArmed())
                    {
                        bool fitted = TryStartSequence();
                        if (fitted)
                        {
                            SetTriggerArmed(true);
                        }
                    }
                    return BuildProcessResult(null, null);
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string OutputLabelTag()
        {
            return StringTable.StringSlot76();
        }

        /// <summary>
        /// Uses the same four-string mapping as SetHeaterFlag and writes EnableFlag, which
        /// ReportEnableFlag reads back.
        /// </summary>
        private ProcessResult SetEnableFlag(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    EnableFlag = false;
                    return BuildProcessResult(null, null);
                }
                if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    EnableFlag = true;
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string EnableFlagLabelTag()
        {
            return StringTable.StringSlot77();
        }

        /// <summary>
        /// Reports EnableFlag through GetModeText; any argument gives StringSlot52.
        /// </summary>
        private ProcessResult ReportEnableFlag(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(EnableFlag), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string EnableLabelTag()
        {
            return StringTable.StringSlot78();
        }

        /// <summary>
        /// Accepts StringSlot79 or StringSlot37 after upper-casing and stores nothing. Other text
        /// gives StringSlot41.
        /// </summary>
        private ProcessResult SetDisplayMode(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot79() || data == StringTable.StringSlot37())
                {
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                // An empty argument here gives StringSlot52, whereas the flag setters below give
                // StringSlot81 for an empty argument.
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string DisplayModeTag()
        {
            return StringTable.StringSlot80();
        }

        /// <summary>
        /// Accepts a decimal address from 0 to 31 and stores it in DeviceAddress. Non-numeric or
        /// out-of-range text gives StringSlot41, and an empty argument gives StringSlot81.
        /// </summary>
        private ProcessResult SetDeviceAddress(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                if (uint.TryParse(data, out uint value))
                {
                    // Worked cases: "31" is stored and "32" is rejected. "-1" never reaches this
                    // test because uint.TryParse fails on it.
                    if (!(value > 31))
                    {
                        DeviceAddress = value;
                        // The comparison uses the newly stored address. A mismatch with
                        // ActiveState clears ShouldRespond; a match leaves ShouldRespond as it
                        // was, so this method never sets it back to true.
                        if (DeviceAddress != ActiveState)
                        {
                            ShouldRespond = false;
                        }
                        return BuildProcessResult(null, null);
                    }
                }
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string AddressLabelTag()
        {
            return StringTable.StringSlot82();
        }

        /// <summary>
        /// Replies with DeviceAddress as decimal text, so the value is always within the 0 to 31
        /// range that SetDeviceAddress enforces.
        /// </summary>
        private ProcessResult ReportDeviceAddress(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(DeviceAddress.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string AddressTag()
        {
            return StringTable.StringSlot83();
        }

        /// <summary>
        /// Loads a configuration using the same four accepted strings and exact comparison as
        /// RecallConfiguration; only the handling of a failed load differs.
        /// </summary>
        private ProcessResult SetPresetValue(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot20() || data == StringTable.StringSlot45() || data == StringTable.StringSlot46())
                {
                    if (LoadConfiguration(int.Parse(data)))
                    {
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        // Unlike RecallConfiguration, a failed load is sent back as reply text with no
                        // error set.
                        return BuildProcessResult(StringTable.StringSlot47(), null);
                    }
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string PresetValueTag()
        {
            return StringTable.StringSlot84();
        }

        /// <summary>
        /// Same body as ResetDevice2: with no argument it runs ResetSequencerDefaults, and any
        /// argument gives StringSlot41.
        /// </summary>
        private ProcessResult ResetLevels(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                ResetSequencerDefaults();
                return BuildProcessResult(null, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        public string PresetLabelTag()
        {
            return StringTable.StringSlot85();
        }

        /// <summary>
        /// Same body as StoreConfiguration: SaveConfiguration's result is not consulted, so only an
        /// empty or unmatched argument produces StringSlot41.
        /// </summary>
        private ProcessResult SetTimer(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot20() || data == StringTable.StringSlot45() || data == StringTable.StringSlot46())
                {
                    SaveConfiguration(int.Parse(data));
                    return BuildProcessResult(null, null);
                }
            }
            return BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string TimerTag()
        {
            return StringTable.StringSlot86();
        }

        /// <summary>
        /// Parses a number and stores it in PresetLevel when it lies between 0 and
        /// MaxProgrammableCurrent(), inclusive at both ends. For example, if the maximum is 5, then
        /// "5" is stored and "5.01" gives StringSlot87.
        /// </summary>
        private ProcessResult SetGain(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                if (double.TryParse(data, out double value))
                {
                    // The upper bound comes from MaxProgrammableCurrent() each time this runs, so the valid
                    // range follows the current offset. A value of exactly 0 is allowed.
                    if (value >= 0 && value <= MaxProgrammableCurrent())
                    {
                        PresetLevel = value;
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, StringTable.StringSlot87());
                    }
                }
                else
                {
                    // Text that is not a number gives StringSlot41, while a number outside the
                    // range gives StringSlot87, so the two error texts separate a format failure
                    // from a range failure.
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        public string GainTag()
        {
            return StringTable.StringSlot88();
        }

        /// <summary>
        /// Sets ProgrammingVoltage from a number within the programmable range, or from the
        /// StringSlot24 or StringSlot25 keywords, which select the maximum or the minimum. Anything
        /// else gives StringSlot41.
        /// </summary>
        private ProcessResult SetSetpoint(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                // The numeric parse runs before the keyword checks, so the keywords are reached
                // only for text that does not parse as a double.
                if (double.TryParse(data, out double value))
                {
                    // The test needs value <= MaxProgrammableVoltage() and value >= MinProgrammableVoltage(). It can
                    // only pass when MinProgrammableVoltage() is no greater than MaxProgrammableVoltage().
                    if (value <= MaxProgrammableVoltage() && value >= MinProgrammableVoltage())
                    {
                        ProgrammingVoltage = value;
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, StringTable.StringSlot87());
                    }
                }
                else if (data == StringTable.StringSlot24())
                {
                    // Both limits are read from their methods at call time, so the keywords follow
                    // the current limits rather than any fixed numbers.
                    ProgrammingVoltage = MaxProgrammableVoltage();
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    ProgrammingVoltage = MinProgrammableVoltage();
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        public string SetpointTag()
        {
            return StringTable.StringSlot89();
        }

        /// <summary>
        /// Maps StringSlot12 or StringSlot14 to AutoMode false and StringSlot11 or StringSlot13 to
        /// true; it has the same effect as SetAutoModeState. AutoMode decides whether the three
        /// ReportAutoValue methods reply with a measurement or with the fixed StringSlot12 text.
        /// </summary>
        private ProcessResult SetAutoMode2(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    AutoMode = false;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    AutoMode = true;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string AutoModeTag()
        {
            return StringTable.StringSlot90();
        }

        /// <summary>
        /// With AutoMode on, replies with the actual current after AddZeroOffset, rounded to 3
        /// places by BaseModel.Round. With AutoMode off, replies with the fixed StringSlot12 text.
        /// </summary>
        private ProcessResult ReportAutoValue(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                if (AutoMode)
                {
                    // Worked example: if AddZeroOffset returns 1.2344, rounding to 3 places gives
                    // 1.234, and the reply is that value's ToString text.
                    return BuildProcessResult(BaseModel.Round(AddZeroOffset(GetActualCurrent()), 3).ToString(), null);
                }
                else
                {
                    return BuildProcessResult(StringTable.StringSlot12(), null);
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string AutoLabelTag()
        {
            return StringTable.StringSlot91();
        }

        /// <summary>
        /// Same shape as ReportAutoValue but based on GetActualOutputVoltage, with the same offset
        /// and 3-place rounding.
        /// </summary>
        private ProcessResult ReportAutoValueShort(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                if (AutoMode)
                {
                    return BuildProcessResult(BaseModel.Round(AddZeroOffset(GetActualOutputVoltage()), 3).ToString(), null);
                }
                else
                {
                    return BuildProcessResult(StringTable.StringSlot12(), null);
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string AutoValueTag()
        {
            return StringTable.StringSlot92();
        }

        /// <summary>
        /// Same shape as ReportAutoValue but based on GetOutput, with the same offset and 3-place
        /// rounding.
        /// </summary>
        private ProcessResult ReportAutoValueLong(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                if (AutoMode)
                {
                    return BuildProcessResult(BaseModel.Round(AddZeroOffset(GetOutput()), 3).ToString(), null);
                }
                else
                {
                    return BuildProcessResult(StringTable.StringSlot12(), null);
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string AutoValueLabelTag()
        {
            return StringTable.StringSlot93();
        }

        /// <summary>
        /// Writes AutoMode with the same accepted strings as SetAutoMode2, only testing the true
        /// pair first; an empty argument gives StringSlot81.
        /// </summary>
        private ProcessResult SetAutoModeState(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    AutoMode = true;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    AutoMode = false;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string AutoModeStateTag()
        {
            return StringTable.StringSlot94();
        }

        /// <summary>
        /// Sets the alarm-active state through SetAlarmActive, which ReportHeaterState reads back
        /// through GetAlarmActive.
        /// </summary>
        private ProcessResult SetRunning(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    SetAlarmActive(true);
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    SetAlarmActive(false);
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string RunningTag()
        {
            return StringTable.StringSlot95();
        }

        /// <summary>
        /// Sets the step-enabled state through SetStepEnabled, which ReportPumpState reads back
        /// through GetStepEnabled.
        /// </summary>
        private ProcessResult SetStandby(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    SetStepEnabled(true);
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    SetStepEnabled(false);
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string StandbyTag()
        {
            return StringTable.StringSlot96();
        }

        /// <summary>
        /// Maps StringSlot97 or StringSlot11 to TimerFlag true and StringSlot98 or StringSlot12 to
        /// false. ReportOutputState answers with StringSlot97 or StringSlot98, so the reply uses
        /// the word form even when a numeric-looking alias set the flag.
        /// </summary>
        private ProcessResult SetActive(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot97() || data == StringTable.StringSlot11())
                {
                    TimerFlag = true;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot98() || data == StringTable.StringSlot12())
                {
                    TimerFlag = false;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string ActiveTag()
        {
            return StringTable.StringSlot99();
        }

        /// <summary>
        /// Accepts three strings for each state, adding StringSlot17 and StringSlot100 to the usual
        /// pairs, and passes the result to SetAutoStart; ReportTimerState reads it back.
        /// </summary>
        private ProcessResult SetPowerMode(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13() || data == StringTable.StringSlot17())
                {
                    SetAutoStart(true);
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14() || data == StringTable.StringSlot100())
                {
                    SetAutoStart(false);
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string PowerModeTag()
        {
            return StringTable.StringSlot101();
        }

        /// <summary>
        /// Takes no argument and clears operation-register bits 9, 4 and 3; no other state is
        /// touched.
        /// </summary>
        private ProcessResult SetIdleMode(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                UpdateOperationRegister(false, 9);
                UpdateOperationRegister(false, 4);
                UpdateOperationRegister(false, 3);
                return BuildProcessResult(null, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string IdleModeTag()
        {
            return StringTable.StringSlot102();
        }

        /// <summary>
        /// Stores the upper-cased argument in FoldbackMode and sets questionable bits 5 and 11 by
        /// group: the first pair sets both, the second sets 5 and clears 11, and the third clears
        /// both.
        /// </summary>
        private ProcessResult SetRunMode2(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot103())
                {
                    // FoldbackMode keeps the accepted text itself rather than a normalised value,
                    // so ReportChannelState has to test both members of each pair.
                    FoldbackMode = data;
                    UpdateQuestionableRegister(true, 5);
                    UpdateQuestionableRegister(true, 11);
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot20() || data == StringTable.StringSlot23())
                {
                    FoldbackMode = data;
                    UpdateQuestionableRegister(true, 5);
                    UpdateQuestionableRegister(false, 11);
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    FoldbackMode = data;
                    UpdateQuestionableRegister(false, 5);
                    UpdateQuestionableRegister(false, 11);
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string RunModeTag()
        {
            return StringTable.StringSlot104();
        }

        /// <summary>
        /// Stores a number from 0.1 to 25.5, inclusive, in FoldbackDelay. The StringSlot24 and
        /// StringSlot25 keywords select 25.5 and 0.1, a number outside the range gives
        /// StringSlot87, and other text gives StringSlot41.
        /// </summary>
        private ProcessResult SetTargetLevel(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (double.TryParse(data, out double value))
                {
                    // Worked cases: "0.1" and "25.5" are stored, while "0.05" and "30" give
                    // StringSlot87.
                    if (value >= 0.1 && value <= 25.5)
                    {
                        FoldbackDelay = value;
                        return BuildProcessResult(null, null);
                    }
                    else
                    {
                        return BuildProcessResult(null, StringTable.StringSlot87());
                    }
                }
                else if (data == StringTable.StringSlot24())
                {
                    FoldbackDelay = 25.5;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    FoldbackDelay = 0.1;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string TargetLevelTag()
        {
            return StringTable.StringSlot105();
        }

        /// <summary>
        /// Uses the usual four-string mapping to write LockFlag, which ReportSetpoint reads back.
        /// </summary>
        private ProcessResult SetHoldState(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    LockFlag = true;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    LockFlag = false;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string HoldStateTag()
        {
            return StringTable.StringSlot106();
        }

        /// <summary>
        /// Uses the usual four-string mapping to write AlarmFlag; an empty argument gives
        /// StringSlot81.
        /// </summary>
        private ProcessResult SetAlarmFlag(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot13())
                {
                    AlarmFlag = true;
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    AlarmFlag = false;
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string AlarmFlagTag()
        {
            return StringTable.StringSlot107();
        }

        /// <summary>
        /// Stores one fixed table entry per accepted group rather than the input text: StringSlot11
        /// or StringSlot108 gives StringSlot108, StringSlot20 or StringSlot109 gives StringSlot109,
        /// and StringSlot12 or StringSlot14 gives StringSlot14.
        /// </summary>
        private ProcessResult SetModeChoice(string data)
        {
            if (!BaseModel.IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot11() || data == StringTable.StringSlot108())
                {
                    Mode = StringTable.StringSlot108();
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot20() || data == StringTable.StringSlot109())
                {
                    Mode = StringTable.StringSlot109();
                    return BuildProcessResult(null, null);
                }
                else if (data == StringTable.StringSlot12() || data == StringTable.StringSlot14())
                {
                    Mode = StringTable.StringSlot14();
                    return BuildProcessResult(null, null);
                }
                else
                {
                    return BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot81());
            }
        }

        public string ModeChoiceTag()
        {
            return StringTable.StringSlot110();
        }

        /// <summary>
        /// Replies with DefaultLabel; the Mode value written by SetModeChoice is not read here.
        /// </summary>
        private ProcessResult ReportMode(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(DefaultLabel, null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string ModeTag()
        {
            return StringTable.StringSlot111();
        }

        /// <summary>
        /// Reports AutoMode through GetModeText, so it follows SetAutoMode2 and SetAutoModeState
        /// rather than FanFlag.
        /// </summary>
        private ProcessResult ReportFanFlag(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(AutoMode), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string FanFlagTag()
        {
            return StringTable.StringSlot112();
        }

        /// <summary>
        /// Reports GetAlarmActive through GetModeText, so its answer follows SetRunning.
        /// </summary>
        private ProcessResult ReportHeaterState(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(GetAlarmActive()), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string HeaterStateLabelTag()
        {
            return StringTable.StringSlot113();
        }

        /// <summary>
        /// Replies with StringSlot97 when TimerFlag is set and with StringSlot98 otherwise, which
        /// are the word forms that SetActive accepts.
        /// </summary>
        private ProcessResult ReportOutputState(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                if (TimerFlag)
                {
                    return BuildProcessResult(StringTable.StringSlot97(), null);
                }
                else
                {
                    return BuildProcessResult(StringTable.StringSlot98(), null);
                }
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string OutputStateTag()
        {
            return StringTable.StringSlot114();
        }

        /// <summary>
        /// Reports GetStepEnabled through GetModeText, so its answer follows SetStandby.
        /// </summary>
        private ProcessResult ReportPumpState(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(GetStepEnabled()), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string PumpStateTag()
        {
            return StringTable.StringSlot115();
        }

        /// <summary>
        /// Reports GetAutoStart through GetModeText, so its answer follows SetPowerMode.
        /// </summary>
        private ProcessResult ReportTimerState(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(GetAutoStart()), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string TimerStateTag()
        {
            return StringTable.StringSlot116();
        }

        /// <summary>
        /// Maps the stored FoldbackMode back to one member of its pair. InvertedFlag picks which
        /// member: for a value in the first group it replies StringSlot11 when set and
        /// StringSlot103 when clear.
        /// </summary>
        private ProcessResult ReportChannelState(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                if (FoldbackMode == StringTable.StringSlot11() || FoldbackMode == StringTable.StringSlot103())
                {
                    if (InvertedFlag)
                    {
                        return BuildProcessResult(StringTable.StringSlot11(), null);
                    }
                    return BuildProcessResult(StringTable.StringSlot103(), null);
                }
                if (FoldbackMode == StringTable.StringSlot20() || FoldbackMode == StringTable.StringSlot23())
                {
                    if (InvertedFlag)
                    {
                        return BuildProcessResult(StringTable.StringSlot20(), null);
                    }
                    return BuildProcessResult(StringTable.StringSlot23(), null);
                }
                if (FoldbackMode == StringTable.StringSlot14() || FoldbackMode == StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return BuildProcessResult(StringTable.StringSlot12(), null);
                    }
                    return BuildProcessResult(StringTable.StringSlot14(), null);
                }
            }
            // Reached when an argument is given, and also when FoldbackMode matches none of the
            // six accepted strings, for example before SetRunMode2 has ever run; both cases reply
            // StringSlot52.
            return BuildProcessResult(null, StringTable.StringSlot52());
        }

        public string ChannelStateTag()
        {
            return StringTable.StringSlot117();
        }

        /// <summary>
        /// With no argument, replies with FoldbackDelay. The StringSlot25 and StringSlot24 keywords
        /// reply with the fixed limits 0.1 and 25.5 that SetTargetLevel enforces, and other text
        /// gives StringSlot41.
        /// </summary>
        private ProcessResult ReportGainValue(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(FoldbackDelay.ToString(), null);
            }
            else if (data.ToUpper() == StringTable.StringSlot25())
            {
                return BuildProcessResult(0.1.ToString(), null);
            }
            else if (data.ToUpper() == StringTable.StringSlot24())
            {
                return BuildProcessResult(25.5.ToString(), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot41());
            }
        }

        public string GainValueTag()
        {
            return StringTable.StringSlot118();
        }

        /// <summary>
        /// Reports LockFlag through GetModeText, so its answer follows SetHoldState; any argument
        /// gives StringSlot52.
        /// </summary>
        private ProcessResult ReportSetpoint(string data)
        {
            if (BaseModel.IsEmpty(data))
            {
                return BuildProcessResult(GetModeText(LockFlag), null);
            }
            else
            {
                return BuildProcessResult(null, StringTable.StringSlot52());
            }
        }

        public string SetpointLabelTag()
        {
            return StringTable.StringSlot119();
        }

        #endregion Methods
    }
}
