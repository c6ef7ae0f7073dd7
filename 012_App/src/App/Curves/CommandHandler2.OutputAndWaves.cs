/*
 * Handles one group of text commands for a simulated device by parsing a command's argument
 * string, checking it and then either storing a value or reporting a stored value, each answer
 * built with CreateResult(value, error). Setters upper-case the argument, compare it with
 * StringTable tokens or parse it as a number, then write either a field of this handler (level,
 * intensity, mode, label, channelCode and the boolean flags) or a property of the ChillerSimulator
 * passed in. Queries accept only an empty argument and return the stored value as text. Rejections
 * pass null as the value and a StringTable message. Slot 41 marks a bad value, 52 a query that was
 * given an argument, 81 a missing argument, and 87 a number out of range. SetOutput and
 * SetWaveMode both write settings.Tag, so the last of the two calls decides what QueryOutput and
 * QueryWaveMode can report.
 */
using System.Collections.Generic;
using System.Linq;

using Localization;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.AC;

using static VirtualControlPanel.Communications.Simulator.Models.BaseModel;

namespace App.Curves
{
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        /// <summary>
        /// Reports whether RequestLock may mark the simulator lock as held. As written it returns
        /// false whatever the state, and RequestLock reads it only when the lock is not already
        /// held.
        /// </summary>
        private bool IsLocked()
        {
            return false;
        }

        private string LabelHelp() => StringTable.StringSlot259();
        /// <summary>
        /// Accepts the argument only when it parses as a uint and IsPowerOfTwo accepts the parsed
        /// mask, then stores it in settings.ActiveMask. Text such as "-1" or "abc" fails the parse
        /// before IsPowerOfTwo is reached. Every failure answers with slot 41, and nothing is
        /// written.
        /// </summary>
        private ProcessResult ApplyChannelCommand(string data, ChillerSimulator settings)
        {
            if (uint.TryParse(data, out uint mask) && IsPowerOfTwo(mask))
            {
                settings.ActiveMask = mask;
                return CreateResult(null, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot41());
            }
        }

        private string ChannelHelp() => StringTable.StringSlot260();
        /// <summary>
        /// Returns settings.ActiveMask in decimal form, the same value ApplyChannelCommand stores.
        /// Like every query here, any non-empty argument is refused with slot 52 instead of being
        /// ignored.
        /// </summary>
        private ProcessResult QueryTimeout(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.ActiveMask.ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string PowerHelp() => StringTable.StringSlot261();
        /// <summary>
        /// Boolean setter pattern used throughout this file: after upper-casing, slot 14 or slot 12
        /// clears the flag and slot 13 or slot 11 sets it. Any other text, or an empty argument,
        /// leaves isLatched unchanged and returns slot 41. QueryPower reads the flag back through
        /// SelectModeToken.
        /// </summary>
        private ProcessResult SetPower(string data)
        {
            if (!IsEmpty(data))
            {
                // ToUpper makes the token match case-insensitive, because every token check below
                // compares against the table strings with exact ==.
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    isLatched = false;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    isLatched = true;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string LevelHelp() => StringTable.StringSlot262();
        /// <summary>
        /// Sets level from a number in 0 to 100 inclusive or from one of two keywords. A number
        /// that parses but falls outside the range gets slot 87, while unparsable text gets slot
        /// 41, so a caller can tell a range error from a syntax error.
        /// </summary>
        private ProcessResult SetLevel(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                double newPosition;
                // double.TryParse uses the current culture, so the accepted decimal separator
                // follows the machine's settings. The preceding ToUpper does not change digits.
                if (double.TryParse(data, out newPosition))
                {
                    if (newPosition <= 100 && newPosition >= 0)
                    {
                        // The value is passed through Round with 3 digits before storage, so
                        // 42.12345 is stored as 42.123 and QueryLevel2 reports that stored form.
                        level = Round(newPosition, 3);
                        return CreateResult(null, null);
                    }
                    else return CreateResult(null, StringTable.StringSlot87());
                }
                else if (data == StringTable.StringSlot24())
                {
                    level = 100;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    level = 0;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string IntensityHelp() => StringTable.StringSlot263();
        /// <summary>
        /// Same parsing, range and keyword rules as SetLevel, applied to the intensity field.
        /// Accepts 0 to 100, keeps 3 digits through Round, maps slot 24 to 100 and slot 25 to 0,
        /// gives slot 87 for an out-of-range number and slot 41 for other text.
        /// </summary>
        private ProcessResult SetIntensity(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                double newPosition;
                if (double.TryParse(data, out newPosition))
                {
                    if (newPosition <= 100 && newPosition >= 0)
                    {
                        intensity = Round(newPosition, 3);
                        return CreateResult(null, null);
                    }
                    else return CreateResult(null, StringTable.StringSlot87());
                }
                else if (data == StringTable.StringSlot24())
                {
                    intensity = 100;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    intensity = 0;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string IntervalHelp() => StringTable.StringSlot264();
        /// <summary>
        /// Accepts only the integers 5, 10, 15, 30 or 60 and stores the argument text, not the
        /// parsed int, in firmwareName. An argument of "05" parses to 5 and is stored as "05", and
        /// QueryInterval returns exactly that text.
        /// </summary>
        private ProcessResult SetInterval(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                int interval;
                if (int.TryParse(data, out interval))
                {
                    switch (interval)
                    {
                        case 5:
                        case 10:
                        case 15:
                        case 30:
                        case 60:
                            firmwareName = data;
                            return CreateResult(null, null);
                    }
                    // Reached for any other integer, such as 20, so a well-formed but unsupported
                    // number gets the range message slot 87, not slot 41.
                    return CreateResult(null, StringTable.StringSlot87());
                }
                // Non-numeric text falls through to keywords. Slot 24 stores "60" and slot 25
                // stores "5", the largest and smallest allowed intervals. Slot 14 is stored as the
                // upper-cased keyword itself.
                if (data == StringTable.StringSlot24())
                {
                    firmwareName = 60.ToString();
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    firmwareName = 5.ToString();
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot14())
                {
                    firmwareName = data;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string MuteHelp() => StringTable.StringSlot68();
        /// <summary>
        /// Toggles isEnabled using the shared off tokens (slots 14 and 12) and on tokens (slots 13
        /// and 11). The reversed operand order in the comparisons makes no difference to string ==.
        /// QueryMute reports the flag.
        /// </summary>
        private ProcessResult SetMute(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || StringTable.StringSlot12() == data)
                {
                    isEnabled = false;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot13() || StringTable.StringSlot11() == data)
                {
                    isEnabled = true;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string ModeHelp() => StringTable.StringSlot265();
        /// <summary>
        /// Accepts exactly one of three mode keywords (slots 266, 97 and 189) and stores the table
        /// string itself in mode. The stored value therefore always equals one of those three
        /// strings, whatever case the caller typed.
        /// </summary>
        private ProcessResult SetMode(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot266())
                {
                    mode = StringTable.StringSlot266();
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot97())
                {
                    mode = StringTable.StringSlot97();
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot189())
                {
                    mode = StringTable.StringSlot189();
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string InvertHelp() => StringTable.StringSlot267();
        /// <summary>
        /// Toggles invertEnabled with the same on and off tokens as the other boolean setters.
        /// Anything else gives slot 41 and leaves the flag as it was.
        /// </summary>
        private ProcessResult SetInvert(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    invertEnabled = false;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    invertEnabled = true;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string ReverseHelp() => StringTable.StringSlot70();
        /// <summary>
        /// Toggles isReady with the shared on and off tokens. This is the handler's own isReady
        /// field, separate from settings.IsReady written by SetTvEnabled.
        /// </summary>
        private ProcessResult SetReverse(string data)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    isReady = false;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    isReady = true;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string LabelPrompt() => StringTable.StringSlot268();
        /// <summary>
        /// Stores the label only if every character is a letter or digit. "AB12" is accepted, while
        /// "AB-12" or "AB 12" is rejected with slot 41. char.IsLetter and char.IsDigit follow
        /// Unicode categories, so non-ASCII letters pass too. The text is stored without
        /// upper-casing.
        /// </summary>
        private ProcessResult SetLabel(string data)
        {
            if (!IsEmpty(data))
            {
                foreach (char c in data)
                {
                    if (!char.IsDigit(c) && !char.IsLetter(c))
                    {
                        return CreateResult(null, StringTable.StringSlot41());
                    }
                }
                label = data;
                return CreateResult(null, null);
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string ChannelPrompt() => StringTable.StringSlot269();
        /// <summary>
        /// Validates a channel code of 2 to 4 digit characters and stores the original text in
        /// channelCode. Each position is parsed as a single digit. The third and fourth digits,
        /// when present, must each be 1, 2 or 3, so "4512" is accepted and "4514" is rejected. All
        /// checks run before isValid is read, and any failure returns slot 41.
        /// </summary>
        private ProcessResult SetChannel(string data)
        {
            if (!IsEmpty(data))
            {
                int p;
                foreach (char c in data)
                {
                    if (!char.IsDigit(c))
                    {
                        return CreateResult(null, StringTable.StringSlot41());
                    }
                }
                // Count() enumerates the string's characters, so p is the string length. The range
                // test uses the non-short-circuit |, which gives the same result here since both
                // sides are plain comparisons.
                p = data.Count();
                if (p < 2 | p > 4)
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }

                bool isValid = true;
                // Always true at this point, because lengths below 2 have already returned.
                if (p >= 2)
                {
                    uint firstDigit = uint.Parse(data[0].ToString());
                    uint secondDigit = uint.Parse(data[1].ToString());
                    if (firstDigit > 127 || secondDigit > 479)
                    {
                        isValid = false;
                    }
                }
                if (p >= 3)
                {
                    uint thirdDigit = uint.Parse(data[2].ToString());
                    if (thirdDigit != 1 && thirdDigit != 2 && thirdDigit != 3)
                    {
                        isValid = false;
                    }
                }
                if (p >= 4)
                {
                    uint fourthDigit = uint.Parse(data[3].ToString());
                    if (fourthDigit != 1 && fourthDigit != 2 && fourthDigit != 3)
                    {
                        isValid = false;
                    }
                }
                if (!isValid)
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
                else
                {
                    channelCode = data;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        private string PowerPrompt() => StringTable.StringSlot270();
        /// <summary>
        /// Reports isLatched through SelectModeToken, the formatter shared by all boolean queries
        /// in this file.
        /// </summary>
        private ProcessResult QueryPower(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(SelectModeToken(isLatched), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string LevelPrompt() => StringTable.StringSlot271();
        /// <summary>
        /// Returns level as double.ToString text, so a value set to 100 by keyword reads back as
        /// "100" and 42.123 as "42.123" under an invariant-like culture.
        /// </summary>
        private ProcessResult QueryLevel2(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(level.ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string IntensityPrompt() => StringTable.StringSlot272();
        private ProcessResult QueryIntensity(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(intensity.ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string IntervalPrompt() => StringTable.StringSlot273();
        /// <summary>
        /// Returns the interval text exactly as SetInterval stored it, which can be a number string
        /// or the slot 14 keyword.
        /// </summary>
        private ProcessResult QueryInterval(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(firmwareName, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string MutePrompt() => StringTable.StringSlot69();
        private ProcessResult QueryMute(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(SelectModeToken(isEnabled), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string ModePrompt() => StringTable.StringSlot274();
        /// <summary>
        /// Returns mode unchanged. After SetMode succeeds it is one of the three table keywords.
        /// </summary>
        private ProcessResult QueryMode(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(mode, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string InvertPrompt() => StringTable.StringSlot275();
        private ProcessResult QueryInvert(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(SelectModeToken(invertEnabled), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string ReversePrompt() => StringTable.StringSlot276();
        private ProcessResult QueryReverse(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(SelectModeToken(isReady), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string LabelError() => StringTable.StringSlot277();
        /// <summary>
        /// Returns label exactly as stored by SetLabel, including its original letter case.
        /// </summary>
        private ProcessResult QueryLabel(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(label, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        private string LabelUsage() => StringTable.StringSlot278();
        /// <summary>
        /// Returns channelCode exactly as SetChannel stored it.
        /// </summary>
        private ProcessResult QueryChannel(string data)
        {
            if (IsEmpty(data))
            {
                return CreateResult(channelCode, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string StatusText() => StringTable.StringSlot279();
        /// <summary>
        /// Stores one of three output keywords (slots 17, 100 and 109) in settings.Tag. An empty
        /// argument gets slot 81 instead of slot 41, marking a missing value. Tag is shared with
        /// SetWaveMode, so setting an output replaces any wave mode stored there.
        /// </summary>
        private ProcessResult SetOutput(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot17())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot100())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot109())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string WaveText() => StringTable.StringSlot280();

        public string WaveNames() => StringTable.StringSlot281();

        public string WaveHelp() => StringTable.StringSlot282();
        /// <summary>
        /// Accepts four pairs of equivalent tokens, for example slot 283 or slot 11 for one choice.
        /// The pairs are 283/12, 284/11, 285/20 and 18/45. The argument as sent is stored in
        /// settings.Tag, so Tag may hold either token of a pair. QueryWaveMode normalises it back
        /// to the first token.
        /// </summary>
        private ProcessResult SetWaveMode(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot283() || data == StringTable.StringSlot12())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot284() || data == StringTable.StringSlot11())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot285() || data == StringTable.StringSlot20())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot18() || data == StringTable.StringSlot45())
                {
                    settings.Tag = data;
                    return CreateResult(null, null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string WaveError() => StringTable.StringSlot286();
        /// <summary>
        /// Adds a named wave to settings.Region. ParseValues supplies the points and FirstToken the
        /// name. The request is refused with slot 41 unless there are between 1 and 1024 values and
        /// a non-blank name of at most 10 characters. It is also refused when Region.AddWave
        /// returns false.
        /// </summary>
        private ProcessResult AddWave(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                IList<double> values = ParseValues(data);
                string name = FirstToken(data);
                // Both IsNullOrEmpty and IsNullOrWhiteSpace are tested, and only the whitespace
                // test adds anything, since it also rejects empty names. The length limit is
                // checked outside the negated group, so an over-long name is refused even when
                // everything else is valid.
                if (!(values != null && values.Count() <= 1024 && values.Count() != 0 && !string.IsNullOrEmpty(name) && !string.IsNullOrWhiteSpace(name)) || name.Count() > 10)
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
                else if (settings.Region.AddWave(name, values))
                {
                    return CreateResult(null, null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string QueryRemoteAddress() => StringTable.StringSlot287();
        /// <summary>
        /// Switches the simulator's current region, allowed only while settings.IsAutoMode is true.
        /// Both an empty argument and a non-auto simulator answer slot 81.
        /// </summary>
        private ProcessResult SelectRegion(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                if (settings.IsAutoMode)
                {
                    int region;
                    // Each accepted token is a table string that is also parsed with int.Parse, so
                    // the region number passed to SelectRegion comes from the matched string
                    // itself. Any other text returns slot 41 before the region changes.
                    if (data == StringTable.StringSlot11())
                    {
                        region = int.Parse(StringTable.StringSlot11());
                    }
                    else if (data == StringTable.StringSlot20())
                    {
                        region = int.Parse(StringTable.StringSlot20());
                    }
                    else if (data == StringTable.StringSlot45())
                    {
                        region = int.Parse(StringTable.StringSlot45());
                    }
                    else if (data == StringTable.StringSlot46())
                    {
                        region = int.Parse(StringTable.StringSlot46());
                    }
                    else
                    {
                        return CreateResult(null, StringTable.StringSlot41());
                    }
                    settings.Region.SelectRegion(region);
                    // After a successful switch the result carries slot 163 in the second
                    // CreateResult position, where the other setters pass null.
                    return CreateResult(null, StringTable.StringSlot163());
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot81());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string WaveUsage() => StringTable.StringSlot288();
        /// <summary>
        /// Reports settings.Tag only when it holds one of the three output keywords. If the last
        /// write came from SetWaveMode, the tag matches none of them and the query returns slot 41.
        /// </summary>
        private ProcessResult QueryOutput(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                string tag = settings.Tag;
                if (tag == StringTable.StringSlot17())
                {
                    return CreateResult(StringTable.StringSlot17(), null);
                }
                else if (tag == StringTable.StringSlot100())
                {
                    return CreateResult(StringTable.StringSlot100(), null);
                }
                else if (tag == StringTable.StringSlot109())
                {
                    return CreateResult(StringTable.StringSlot109(), null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string RegionText() => StringTable.StringSlot289();
        /// <summary>
        /// Returns the name of settings.Region.ActiveWave. Like the other queries, any argument is
        /// refused with slot 52.
        /// </summary>
        private ProcessResult QueryActiveWave(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.Region.ActiveWave.Name, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string RegionNames() => StringTable.StringSlot290();
        /// <summary>
        /// Maps whichever token of each pair is stored in Tag back to the pair's first token. If
        /// Tag was set as slot 11 it reads back as slot 284. Tags written by SetOutput fall to slot
        /// 41.
        /// </summary>
        private ProcessResult QueryWaveMode(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                string tag = settings.Tag;
                if (tag == StringTable.StringSlot283() || tag == StringTable.StringSlot12())
                {
                    return CreateResult(StringTable.StringSlot283(), null);
                }
                else if (tag == StringTable.StringSlot284() || tag == StringTable.StringSlot11())
                {
                    return CreateResult(StringTable.StringSlot284(), null);
                }
                else if (tag == StringTable.StringSlot285() || tag == StringTable.StringSlot20())
                {
                    return CreateResult(StringTable.StringSlot285(), null);
                }
                else if (tag == StringTable.StringSlot18() || tag == StringTable.StringSlot45())
                {
                    return CreateResult(StringTable.StringSlot18(), null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string RegionHelp() => StringTable.StringSlot291();
        /// <summary>
        /// Lists the names of all waves in the current region, in the order CurrentRegion
        /// enumerates them, joined with the slot 15 separator. An empty region gives an empty
        /// string, not an error.
        /// </summary>
        private ProcessResult QueryRegionWaves(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                IEnumerable<string> names = settings.Region.CurrentRegion.Select(DelegateCache.Instance.SelectWaveName);
                return CreateResult(string.Join(StringTable.StringSlot15(), names), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string RegionError() => StringTable.StringSlot292();
        /// <summary>
        /// Looks a wave up by exact name through WaveNameFilter, whose TargetName is the raw
        /// argument. SingleOrDefault returns null when nothing matches, which yields slot 41. More
        /// than one match makes SingleOrDefault throw InvalidOperationException.
        /// </summary>
        private ProcessResult QueryWave(string data, ChillerSimulator settings)
        {
            var filter = new WaveNameFilter();
            filter.TargetName = data;
            if (!IsEmpty(filter.TargetName))
            {
                Wave wave = settings.Region.CurrentRegion.Where(filter.MatchesName).SingleOrDefault();
                if (wave != null)
                {
                    // Each point is formatted with FormatRounded, and the wave name is put in
                    // front of the list. A wave "SQ" with points a and b answers "SQ", a, b joined
                    // by the slot 15 separator.
                    List<string> values = wave.Points.Select(DelegateCache.Instance.FormatRounded).ToList();
                    string name = wave.Name;
                    values.Insert(0, name);
                    return CreateResult(string.Join(StringTable.StringSlot15(), values), null);
                }
                else
                {
                    return CreateResult(null, StringTable.StringSlot41());
                }
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string RegionUsage() => StringTable.StringSlot293();
        /// <summary>
        /// Always returns a result with no value and no error, even when an argument is given or
        /// the lock is not taken. The lock is marked held only when the argument is empty, the
        /// simulator does not already hold it and IsLocked reports true.
        /// </summary>
        private ProcessResult RequestLock(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                if (!settings.IsLockHeld())
                {
                    bool locked = IsLocked();
                    if (locked)
                    {
                        settings.SetLockHeld(true);
                    }
                }
            }
            return CreateResult(null, null);
        }

        public string TvText() => StringTable.StringSlot294();
        /// <summary>
        /// Toggles settings.IsReady on the simulator with the same on and off tokens as the
        /// handler's own boolean setters. Invalid or empty input gives slot 41.
        /// </summary>
        private ProcessResult SetTvEnabled(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                if (data == StringTable.StringSlot14() || data == StringTable.StringSlot12())
                {
                    settings.IsReady = false;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot13() || data == StringTable.StringSlot11())
                {
                    settings.IsReady = true;
                    return CreateResult(null, null);
                }
            }
            return CreateResult(null, StringTable.StringSlot41());
        }

        public string TvHelp() => StringTable.StringSlot295();
        /// <summary>
        /// Reads settings.IsReady back through SelectModeToken, so the answer uses the same token
        /// form as the handler-level flag queries.
        /// </summary>
        private ProcessResult QueryTvEnabled(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(SelectModeToken(settings.IsReady), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string TriggerText() => StringTable.StringSlot296();
        /// <summary>
        /// Accepts an unsigned integer from 0 to 31, the range that fits in five bits, and stores
        /// it in settings.ModeBits. Negative or non-numeric text fails uint.TryParse, and 32 or
        /// more fails the bound. Both return slot 41, while an empty argument gets slot 81.
        /// </summary>
        private ProcessResult SetTrigger(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                uint trigger;
                if (uint.TryParse(data, out trigger))
                {
                    if (trigger <= 31)
                    {
                        settings.ModeBits = trigger;
                        return CreateResult(null, null);
                    }
                }
                return CreateResult(null, StringTable.StringSlot41());
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string TriggerHelp() => StringTable.StringSlot297();
        /// <summary>
        /// Returns settings.ModeBits in decimal, so a stored 31 reads back as "31".
        /// </summary>
        private ProcessResult QueryTrigger(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.ModeBits.ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string TimeText() => StringTable.StringSlot298();
        /// <summary>
        /// With an empty argument this advances the simulator by one settings.Tick call. Any
        /// argument is refused with slot 52 and no tick happens.
        /// </summary>
        private ProcessResult ResetSession(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                settings.Tick();
                return CreateResult(null, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string TimeHelp() => StringTable.StringSlot299();
        /// <summary>
        /// Calls settings.ResetAccumulator when given no argument. Unlike the setters, this command
        /// takes no value.
        /// </summary>
        private ProcessResult ClearState(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                settings.ResetAccumulator();
                return CreateResult(null, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string OffsetText() => StringTable.StringSlot300();
        /// <summary>
        /// Sets settings.IsDefrosting to false. No command in this file sets it back to true.
        /// </summary>
        private ProcessResult DisableUe(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                settings.IsDefrosting = false;
                return CreateResult(null, null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string OffsetHelp() => StringTable.StringSlot301();
        /// <summary>
        /// Stores a value from 0 to 10000 in settings.MinTemperature. The value is truncated toward
        /// zero to one decimal by scaling, casting to int and dividing by 10. For example 12.37
        /// becomes 123.7, then 123, then 12.3. Slot 24 stores the top bound 10000 and slot 25
        /// stores 0.
        /// </summary>
        private ProcessResult SetFrequency(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                double newPosition;
                if (double.TryParse(data, out newPosition))
                {
                    if (newPosition <= 10000 && newPosition >= 0)
                    {
                        settings.MinTemperature = (int)(newPosition * 10) / 10d;
                        return CreateResult(null, null);
                    }
                    else return CreateResult(null, StringTable.StringSlot87());
                }
                else if (data == StringTable.StringSlot24())
                {
                    settings.MinTemperature = 10000;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    settings.MinTemperature = 0;
                    return CreateResult(null, null);
                }
                else return CreateResult(null, StringTable.StringSlot41());
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string FrequencyText() => StringTable.StringSlot302();
        /// <summary>
        /// Same truncation as SetFrequency but with the range 0 to 359.9, written to
        /// settings.MaxTemperature. An input of 180.56 gives 1805.6, then 1805, then 180.5. Slot 24
        /// stores 359.9 and slot 25 stores 0, and other text gives slot 41.
        /// </summary>
        private ProcessResult SetPhase(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                data = data.ToUpper();
                double newPosition;
                if (double.TryParse(data, out newPosition))
                {
                    if (newPosition <= 359.9 && newPosition >= 0)
                    {
                        settings.MaxTemperature = (int)(newPosition * 10) / 10d;
                        return CreateResult(null, null);
                    }
                    else return CreateResult(null, StringTable.StringSlot87());
                }
                else if (data == StringTable.StringSlot24())
                {
                    settings.MaxTemperature = 359.9;
                    return CreateResult(null, null);
                }
                else if (data == StringTable.StringSlot25())
                {
                    settings.MaxTemperature = 0;
                    return CreateResult(null, null);
                }
                else return CreateResult(null, StringTable.StringSlot41());
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string FrequencyHelp() => StringTable.StringSlot303();
        /// <summary>
        /// This and the next five queries share one shape: an empty argument returns the ToString
        /// of one simulator getter, and anything else returns slot 52.
        /// </summary>
        private ProcessResult QueryElapsed(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetElapsed().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string PhaseText() => StringTable.StringSlot304();
        private ProcessResult QueryDuration(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetDuration().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string PhaseHelp() => StringTable.StringSlot305();
        private ProcessResult QueryCount(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetCount().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string DurationText() => StringTable.StringSlot306();
        private ProcessResult QueryTotal(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetTotal().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string DurationHelp() => StringTable.StringSlot307();
        private ProcessResult QueryOffset(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetOffset().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string CountText() => StringTable.StringSlot308();
        private ProcessResult QueryStart(string data, ChillerSimulator settings)
        {
            if (IsEmpty(data))
            {
                return CreateResult(settings.GetStart().ToString(), null);
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot52());
            }
        }

        public string CountHelp() => StringTable.StringSlot309();
        /// <summary>
        /// Returns one element of settings.GetPoints chosen by a zero-based index from 0 to 50. For
        /// example "3" returns the fourth point's text. Text that is not a uint, or an index above
        /// 50, gives slot 41, and an empty argument gives slot 81.
        /// </summary>
        private ProcessResult QueryPoint(string data, ChillerSimulator settings)
        {
            if (!IsEmpty(data))
            {
                uint offset;
                if (uint.TryParse(data, out offset))
                {
                    if (offset <= 50)
                    {
                        return CreateResult(settings.GetPoints().ElementAt((int)offset).ToString(), null);
                    }
                }
                return CreateResult(null, StringTable.StringSlot41());
            }
            else
            {
                return CreateResult(null, StringTable.StringSlot81());
            }
        }

        public string PointText() => StringTable.StringSlot310();
    }
}
