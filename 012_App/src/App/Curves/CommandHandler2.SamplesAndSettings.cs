/*
 * Handles one text command at a time against a ChillerSimulator. Each Process method takes the raw
 * argument string and the simulator and returns a ProcessResult, and the Keyword method after it
 * returns that command's entry from the string table. Queries accept no argument and read a
 * simulator value or series. Indexed and averaging reads take an integer from 0 to 50, and setters
 * map a token or a bounded number onto one simulator property. The only state is the simulator
 * passed in, so a setter's effect shows in later queries; for example, the flag set by
 * ProcessOnOffMode is what ProcessUiName reports.
 */
namespace App.Curves
{
    using System;
    using System.Linq;
    using Localization;
    using VirtualControlPanel.Communications.Simulator.Models;

    /// <summary>
    /// Mock Class for simulate external communication
    /// </summary>
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        /// <summary>
        /// Reads the series from GetAverageSamples and returns it as text. An absent argument is
        /// allowed and means 0. CreateResult takes the reply text first and the error text second,
        /// so a success here has a null error.
        /// </summary>
        private ProcessResult ProcessAverageSamples(string value, ChillerSimulator simulator)
        {
            // Starts at 0 so that an empty argument skips parsing and still reaches the slice call
            // with a valid index.
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                // A parse failure and an out-of-range number both give the slot-41 error. For
                // example, "51", "-1" and "abc" are all rejected, while "0" and "50" pass.
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            // The index, together with a fixed 0, goes to SliceValues over the sample series.
            // JoinValues<double> then turns the selected values into the reply string.
            return CreateResult(JoinValues<double>(SliceValues(simulator.GetAverageSamples(), index.Value, 0)), null);
        }

        /// <summary>
        /// Returns the command word for the average-samples read; it takes no input and has no side
        /// effects.
        /// </summary>
        public string AverageSamplesKeyword()
        {
            return StringTable.StringSlot311();
        }

        /// <summary>
        /// Returns a single element of GetSampleWindow as text. Unlike the averaging reads, an
        /// index is required here, so an empty argument is an error rather than a default of 0.
        /// </summary>
        private ProcessResult ProcessSampleAt(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                // Parsing as uint rejects a leading minus sign, so "-3" fails here and ends at the
                // slot-41 error below instead of reaching ElementAt.
                if (uint.TryParse(value, out uint tmp))
                {
                    // Only the upper bound of 50 actually filters, because a uint is never below
                    // 0. For example, "7" returns element 7 of the window formatted with ToString.
                    if (tmp >= 0 && tmp <= 50)
                        return CreateResult(simulator.GetSampleWindow().ElementAt((int)tmp).ToString(), null);
                }

                // Reached for non-numeric text, negative text and numbers above 50. All three
                // share the slot-41 error.
                return CreateResult(null, StringTable.StringSlot41());
            }

            // Reached only when no argument was given; this command reports that case with the
            // slot-81 error.
            return CreateResult(null, StringTable.StringSlot81());
        }

        public string SampleAtKeyword()
        {
            return StringTable.StringSlot312();
        }

        /// <summary>
        /// Follows the same pattern as ProcessAverageSamples but reads GetSampleWindow, the same
        /// sequence that ProcessSampleAt indexes into.
        /// </summary>
        private ProcessResult ProcessAverageWindow(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            // With no argument, the index is 0 and the whole call becomes SliceValues(window, 0,
            // 0) before joining.
            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSampleWindow(), index.Value, 0)), null);
        }

        public string AverageWindowKeyword()
        {
            return StringTable.StringSlot313();
        }

        /// <summary>
        /// Takes no argument. Any argument text is rejected with the slot-52 error, and the
        /// simulator is not read in that case.
        /// </summary>
        private ProcessResult ProcessFirstValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                // The value is formatted with the default ToString, so the reply follows the
                // current culture's number format.
                return CreateResult(simulator.GetFirstValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        /// <summary>
        /// Returns the command word for the first-value query.
        /// </summary>
        public string FirstValueKeyword()
        {
            return StringTable.StringSlot314();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetSecondValue and returning slot 52
        /// when any argument is present.
        /// </summary>
        private ProcessResult ProcessSecondValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetSecondValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string SecondValueKeyword()
        {
            return StringTable.StringSlot315();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetThirdValue.
        /// </summary>
        private ProcessResult ProcessThirdValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetThirdValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string ThirdValueKeyword()
        {
            return StringTable.StringSlot316();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetFourthValue.
        /// </summary>
        private ProcessResult ProcessFourthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetFourthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string FourthValueKeyword()
        {
            return StringTable.StringSlot317();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetFifthValue.
        /// </summary>
        private ProcessResult ProcessFifthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetFifthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string FifthValueKeyword()
        {
            return StringTable.StringSlot318();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetSixthValue.
        /// </summary>
        private ProcessResult ProcessSixthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetSixthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string SixthValueKeyword()
        {
            return StringTable.StringSlot319();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetSeventhValue.
        /// </summary>
        private ProcessResult ProcessSeventhValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetSeventhValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string SeventhValueKeyword()
        {
            return StringTable.StringSlot320();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetEighthValue.
        /// </summary>
        private ProcessResult ProcessEighthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetEighthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string EighthValueKeyword()
        {
            return StringTable.StringSlot321();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetNinthValue.
        /// </summary>
        private ProcessResult ProcessNinthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetNinthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string NinthValueKeyword()
        {
            return StringTable.StringSlot322();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetTenthValue.
        /// </summary>
        private ProcessResult ProcessTenthValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetTenthValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string TenthValueKeyword()
        {
            return StringTable.StringSlot323();
        }

        /// <summary>
        /// Has the same shape as ProcessFirstValue, reading GetEleventhValue.
        /// </summary>
        private ProcessResult ProcessEleventhValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetEleventhValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string EleventhValueKeyword()
        {
            return StringTable.StringSlot324();
        }

        /// <summary>
        /// Unlike the other averaging reads, this one takes no index. The whole of GetSeriesM goes
        /// straight to JoinValues without SliceValues, and any argument gives the slot-52 error.
        /// </summary>
        private ProcessResult ProcessAverageOfM(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                // ToString is applied to the result of JoinValues before it is handed to
                // CreateResult as the reply text.
                return CreateResult(JoinValues<double>(simulator.GetSeriesM()).ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string AverageOfMKeyword()
        {
            return StringTable.StringSlot325();
        }

        /// <summary>
        /// Requires an index from 0 to 50 and returns one element of GetSeriesN. That is the same
        /// series ProcessAverageOfN slices, not GetSeriesM.
        /// </summary>
        private ProcessResult ProcessIndexedSampleM(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                // As in ProcessSampleAt, uint parsing turns negative input into the slot-41 error,
                // and only the bound of 50 is checked after it.
                if (uint.TryParse(value, out uint tmp))
                {
                    if (tmp >= 0 && tmp <= 50)
                        return CreateResult(simulator.GetSeriesN().ElementAt((int)tmp).ToString(), null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            // An empty argument gives the missing-argument error, slot 81.
            return CreateResult(null, StringTable.StringSlot81());
        }

        public string IndexedSampleMKeyword()
        {
            return StringTable.StringSlot326();
        }

        /// <summary>
        /// Slices and joins GetSeriesN with the same 0-to-50 index rule as ProcessAverageSamples.
        /// An empty argument means 0.
        /// </summary>
        private ProcessResult ProcessAverageOfN(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            // SliceValues receives the validated index and 0; JoinValues<double> produces the
            // reply text.
            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesN(), index.Value, 0)), null);
        }

        public string AverageOfNKeyword()
        {
            return StringTable.StringSlot327();
        }

        /// <summary>
        /// Returns one element of GetSeriesNn, the series that ProcessAverageOfNn slices. Its index
        /// and error rules match ProcessSampleAt.
        /// </summary>
        private ProcessResult ProcessIndexedSampleN(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                if (uint.TryParse(value, out uint tmp))
                {
                    if (tmp >= 0 && tmp <= 50)
                        return CreateResult(simulator.GetSeriesNn().ElementAt((int)tmp).ToString(), null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string IndexedSampleNKeyword()
        {
            return StringTable.StringSlot328();
        }

        /// <summary>
        /// Slices and joins GetSeriesNn; the 0-to-50 rule and the default of 0 match the other
        /// averaging reads.
        /// </summary>
        private ProcessResult ProcessAverageOfNn(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesNn(), index.Value, 0)), null);
        }

        public string AverageOfNnKeyword()
        {
            return StringTable.StringSlot329();
        }

        /// <summary>
        /// A query with no argument that returns GetOValue as text; any argument gives slot 52.
        /// </summary>
        private ProcessResult ProcessOValue(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetOValue().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string OValueKeyword()
        {
            return StringTable.StringSlot330();
        }

        /// <summary>
        /// A query with no argument that returns GetOValueSimple as text; any argument gives slot
        /// 52.
        /// </summary>
        private ProcessResult ProcessOValueSimple(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(simulator.GetOValueSimple().ToString(), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string OValueSimpleKeyword()
        {
            return StringTable.StringSlot331();
        }

        /// <summary>
        /// Slices and joins GetSeriesP with the shared index rule. Out-of-range or non-integer
        /// input gives slot 41.
        /// </summary>
        private ProcessResult ProcessAverageOfP(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesP(), index.Value, 0)), null);
        }

        public string AverageOfPKeyword()
        {
            return StringTable.StringSlot332();
        }

        /// <summary>
        /// Slices and joins GetSeriesPn with the shared index rule.
        /// </summary>
        private ProcessResult ProcessAverageOfPn(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesPn(), index.Value, 0)), null);
        }

        public string AverageOfPnKeyword()
        {
            return StringTable.StringSlot333();
        }

        /// <summary>
        /// Slices and joins GetSeriesQ with the shared index rule.
        /// </summary>
        private ProcessResult ProcessAverageOfQ(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesQ(), index.Value, 0)), null);
        }

        public string AverageOfQKeyword()
        {
            return StringTable.StringSlot334();
        }

        /// <summary>
        /// Slices and joins GetSeriesQn with the shared index rule.
        /// </summary>
        private ProcessResult ProcessAverageOfQn(string value, ChillerSimulator simulator)
        {
            int? index = 0;

            //如果有輸入值，需驗證是否為0~50之間的整數
            if (!BaseModel.IsEmpty(value))
            {
                if (int.TryParse(value, out int tmp) && tmp <= 50 && tmp >= 0)
                    index = tmp;
                else
                    return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(JoinValues<double>(SliceValues(simulator.GetSeriesQn(), index.Value, 0)), null);
        }

        public string AverageOfQnKeyword()
        {
            return StringTable.StringSlot335();
        }

        /// <summary>
        /// Reports IsDefrosting as a table token rather than as a boolean. It answers with the
        /// slot-11 token when the flag is set and the slot-12 token otherwise, which are the same
        /// first true and false tokens the on/off setters below accept.
        /// </summary>
        private ProcessResult ProcessSourceSelect(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                if (simulator.IsDefrosting)
                {
                    return CreateResult(StringTable.StringSlot11(), null);
                }
                else
                {
                    return CreateResult(StringTable.StringSlot12(), null);
                }
            }

            // This is a query only; any argument gives slot 52 and leaves IsDefrosting unchanged.
            return CreateResult(null, StringTable.StringSlot52());
        }

        public string SourceSelectKeyword()
        {
            return StringTable.StringSlot336();
        }

        /// <summary>
        /// Sets IsOverride from a token: either slot 11 or slot 13 means true, and either slot 12
        /// or slot 14 means false. ProcessUiName later reports this flag.
        /// </summary>
        private ProcessResult ProcessOnOffMode(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                // Input is uppercased before comparison, so lower-case input matches a table token
                // only when that token is itself upper-case.
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsOverride = true;
                    // A successful setter returns null reply text and a null error.
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsOverride = false;
                    return CreateResult(null, null);
                }

                // Any other non-empty text leaves the flag unchanged and gives slot 41.
                return CreateResult(null, StringTable.StringSlot41());
            }

            // An empty argument gives slot 81; setters have no query form.
            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffModeKeyword()
        {
            return StringTable.StringSlot337();
        }

        /// <summary>
        /// Uses the same token pairs as ProcessOnOffMode but writes IsLocked.
        /// </summary>
        private ProcessResult ProcessOnOffUj(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsLocked = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsLocked = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffUjKeyword()
        {
            return StringTable.StringSlot338();
        }

        /// <summary>
        /// Stores one of three accepted tokens in AlarmCode. The value stored is the table entry,
        /// not the input string, although after uppercasing the two are equal.
        /// </summary>
        private ProcessResult ProcessModeSelect(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot14())
                {
                    simulator.AlarmCode = StringTable.StringSlot14();
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot339())
                {
                    simulator.AlarmCode = StringTable.StringSlot339();
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot340())
                {
                    simulator.AlarmCode = StringTable.StringSlot340();
                    return CreateResult(null, null);
                }

                // Any text other than the three tokens leaves AlarmCode unchanged.
                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string ModeSelectKeyword()
        {
            return StringTable.StringSlot341();
        }

        /// <summary>
        /// Uses the standard true and false token pairs and writes IsLinked.
        /// </summary>
        private ProcessResult ProcessOnOffVa(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsLinked = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsLinked = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffVaKeyword()
        {
            return StringTable.StringSlot342();
        }

        /// <summary>
        /// Uses the standard true and false token pairs and writes IsRecording.
        /// </summary>
        private ProcessResult ProcessOnOffVc(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsRecording = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsRecording = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffVcKeyword()
        {
            return StringTable.StringSlot343();
        }

        /// <summary>
        /// Differs from the other flag setters in its second token of each pair. Slot 97 or slot 11
        /// sets IsDirty to true, and slot 98 or slot 12 sets it to false.
        /// </summary>
        private ProcessResult ProcessOnOffVd(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot97())
                {
                    simulator.IsDirty = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot98())
                {
                    simulator.IsDirty = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffVdKeyword()
        {
            return StringTable.StringSlot344();
        }

        /// <summary>
        /// Stores an angle in Remark as text. A number from 0 to 359.9 is kept to one decimal, a
        /// larger number is replaced by the slot-345 token, and two fixed tokens are also accepted.
        /// </summary>
        private ProcessResult ProcessAngleSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                // Numeric parsing is tried first, so numeric text never reaches the token
                // comparisons further down.
                if (double.TryParse(value, out double tmp))
                {
                    if (tmp >= 0d && tmp <= 359.9)
                    {
                        // Truncates toward zero to one decimal place rather than rounding. For
                        // example, 123.47 becomes 1234.7, then 1234, then 123.4.
                        tmp = (int)(tmp * 10d) / 10d;
                        simulator.Remark = tmp.ToString();
                        return CreateResult(null, null);
                    }
                    else if (tmp > 359.9)
                    {
                        // Any number above the range is not rejected; instead the slot-345 token
                        // is stored, the same result as sending that token directly.
                        simulator.Remark = StringTable.StringSlot345();
                        return CreateResult(null, null);
                    }

                    // Only negative numbers reach this point, since every value of 0 or more was
                    // handled by one of the two branches above.
                    return CreateResult(null, StringTable.StringSlot41());
                }
                else if (value == StringTable.StringSlot345())
                {
                    // Sending the slot-345 token itself gives the same Remark as an over-range
                    // number.
                    simulator.Remark = StringTable.StringSlot345();
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot14())
                {
                    simulator.Remark = StringTable.StringSlot14();
                    return CreateResult(null, null);
                }

                // Text that is neither a number nor one of the two tokens gives slot 41.
                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string AngleSettingKeyword()
        {
            return StringTable.StringSlot346();
        }

        /// <summary>
        /// Uses the standard true and false token pairs and writes IsWarning.
        /// </summary>
        private ProcessResult ProcessOnOffUm(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsWarning = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsWarning = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffUmKeyword()
        {
            return StringTable.StringSlot347();
        }

        /// <summary>
        /// Sets RetryCount from one of five table tokens. Unlike the other setters, it does not
        /// uppercase the input, so the match is exact and case-sensitive.
        /// </summary>
        private ProcessResult ProcessIntSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                if (value == StringTable.StringSlot12())
                {
                    // RetryCount is obtained by parsing the matched table entry as an integer.
                    // Each of the five entries used here must therefore be integer text, or
                    // int.Parse throws.
                    simulator.RetryCount = int.Parse(StringTable.StringSlot12());
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot11())
                {
                    simulator.RetryCount = int.Parse(StringTable.StringSlot11());
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot20())
                {
                    simulator.RetryCount = int.Parse(StringTable.StringSlot20());
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot45())
                {
                    simulator.RetryCount = int.Parse(StringTable.StringSlot45());
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot46())
                {
                    simulator.RetryCount = int.Parse(StringTable.StringSlot46());
                    return CreateResult(null, null);
                }

                // No number outside the five tokens is accepted; for example, any other digit
                // string gives slot 41.
                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string IntSettingKeyword()
        {
            return StringTable.StringSlot348();
        }

        /// <summary>
        /// Accepts three tokens for each state rather than two: slots 11, 13 or 17 set IsFault to
        /// true, and slots 12, 14 or 100 set it to false.
        /// </summary>
        private ProcessResult ProcessOnOffUo(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13() || value == StringTable.StringSlot17())
                {
                    simulator.IsFault = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14() || value == StringTable.StringSlot100())
                {
                    simulator.IsFault = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffUoKeyword()
        {
            return StringTable.StringSlot349();
        }

        private ProcessResult ProcessNotImplemented(string value, ChillerSimulator simulator)
        {
            throw new Exception();
        }

        public string NotImplementedKeyword()
        {
            return StringTable.StringSlot350();
        }

        /// <summary>
        /// Calls TurnOffStages on the simulator when no argument is given. With any argument it
        /// gives slot 52 and makes no call.
        /// </summary>
        private ProcessResult ProcessResetState(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                simulator.TurnOffStages();
                return CreateResult(null, null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string ResetStateKeyword()
        {
            return StringTable.StringSlot351();
        }

        /// <summary>
        /// Stores the uppercased input itself in FaultText when it matches any of six tokens. The
        /// three branches act the same and differ only in which token pair they test.
        /// </summary>
        private ProcessResult ProcessModeUp(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.FaultText = value;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot11() || value == StringTable.StringSlot103())
                {
                    simulator.FaultText = value;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot20() || value == StringTable.StringSlot23())
                {
                    simulator.FaultText = value;
                    return CreateResult(null, null);
                }

                // Text outside the six tokens leaves FaultText unchanged.
                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string ModeUpKeyword()
        {
            return StringTable.StringSlot352();
        }

        /// <summary>
        /// Sets Pressure from a number between 0.1 and 25.5, or from one of two tokens that select
        /// those bounds.
        /// </summary>
        private ProcessResult ProcessDecimalSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (double.TryParse(value, out double tmp))
                {
                    // The range check runs on the raw parsed value, before truncation. For
                    // example, 25.55 is rejected, while 0.15 passes and is then stored as 0.1.
                    if (tmp <= 25.5 && tmp >= 0.1)
                    {
                        // Truncates to one decimal place: 12.37 becomes 123.7, then 123, then
                        // 12.3.
                        simulator.Pressure = (int)(tmp * 10d) / 10d;
                        return CreateResult(null, null);
                    }

                    // Numbers outside the range are rejected here and are not clamped, unlike in
                    // ProcessAngleSetting.
                    return CreateResult(null, StringTable.StringSlot41());
                }

                if (value == StringTable.StringSlot24())
                {
                    // The slot-24 token selects the upper bound.
                    simulator.Pressure = 25.5;
                    return CreateResult(null, null);
                }
                if (value == StringTable.StringSlot25())
                {
                    // The slot-25 token selects the lower bound.
                    simulator.Pressure = 0.1;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string DecimalSettingKeyword()
        {
            return StringTable.StringSlot353();
        }

        /// <summary>
        /// Uses the standard true and false token pairs and writes IsAvailable.
        /// </summary>
        private ProcessResult ProcessOnOffUs(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsAvailable = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsAvailable = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffUsKeyword()
        {
            return StringTable.StringSlot354();
        }

        /// <summary>
        /// Sets Priority from an integer of 1 or more. Values above 9999, and two tokens, all store
        /// int.MaxValue.
        /// </summary>
        private ProcessResult ProcessMaxSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                // Integer parsing only, so text such as "12.5" fails here and is then compared
                // against the tokens, where it gives slot 41.
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 9999 && tmp >= 1)
                    {
                        simulator.Priority = tmp;
                        return CreateResult(null, null);
                    }
                    else if (tmp > 9999)
                    {
                        // An over-range value is not an error. For example, 12000 stores
                        // int.MaxValue, the same as the two tokens below.
                        simulator.Priority = int.MaxValue;
                        return CreateResult(null, null);
                    }

                    // Only 0 and negative integers reach this point.
                    return CreateResult(null, StringTable.StringSlot41());
                }

                if (value == StringTable.StringSlot122() || value == StringTable.StringSlot123())
                {
                    simulator.Priority = int.MaxValue;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string MaxSettingKeyword()
        {
            return StringTable.StringSlot355();
        }

        /// <summary>
        /// Sets Humidity, a value compared as double, but parses the input as int. As a result, the
        /// only numbers that pass are 0 and 1, and text like "0.5" fails the parse and then gives
        /// slot 41 after the token checks.
        /// </summary>
        private ProcessResult ProcessDoubleSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 1d && tmp >= 0d)
                    {
                        simulator.Humidity = tmp;
                        return CreateResult(null, null);
                    }

                    return CreateResult(null, StringTable.StringSlot41());
                }

                // The slot-24 token stores 1, the upper bound.
                if (value == StringTable.StringSlot24())
                {
                    simulator.Humidity = 1d;
                    return CreateResult(null, null);
                }
                // The slot-25 token stores 0, the lower bound.
                if (value == StringTable.StringSlot25())
                {
                    simulator.Humidity = 0d;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string DoubleSettingKeyword()
        {
            return StringTable.StringSlot356();
        }

        /// <summary>
        /// Sets Stage from an integer from 1 to 9999 or from one of two bound tokens. Unlike
        /// ProcessMaxSetting, there is no clamp: 10000 is rejected with slot 41.
        /// </summary>
        private ProcessResult ProcessRangeSetting(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 9999 && tmp >= 1)
                    {
                        simulator.Stage = tmp;
                        return CreateResult(null, null);
                    }

                    return CreateResult(null, StringTable.StringSlot41());
                }
                else if (value == StringTable.StringSlot24())
                {
                    // The slot-24 token stores the upper bound, 9999.
                    simulator.Stage = 9999;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot25())
                {
                    // The slot-25 token stores the lower bound, 1.
                    simulator.Stage = 1;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string RangeSettingKeyword()
        {
            return StringTable.StringSlot357();
        }

        /// <summary>
        /// Uses the standard true and false token pairs and writes IsCalibrated.
        /// </summary>
        private ProcessResult ProcessOnOffUw(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot11() || value == StringTable.StringSlot13())
                {
                    simulator.IsCalibrated = true;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.IsCalibrated = false;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string OnOffUwKeyword()
        {
            return StringTable.StringSlot358();
        }

        /// <summary>
        /// Follows the same rules as ProcessMaxSetting but writes TimerTicks. The range is 1 to
        /// 9999, values above it and tokens 122 or 123 store int.MaxValue, and 0 or less gives slot
        /// 41.
        /// </summary>
        private ProcessResult ProcessRangeUx(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 9999 && tmp >= 1)
                    {
                        simulator.TimerTicks = tmp;
                        return CreateResult(null, null);
                    }
                    else if (tmp > 9999)
                    {
                        simulator.TimerTicks = int.MaxValue;
                        return CreateResult(null, null);
                    }

                    return CreateResult(null, StringTable.StringSlot41());
                }

                if (value == StringTable.StringSlot122() || value == StringTable.StringSlot123())
                {
                    simulator.TimerTicks = int.MaxValue;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string RangeUxKeyword()
        {
            return StringTable.StringSlot359();
        }

        /// <summary>
        /// Follows the same rules as ProcessDoubleSetting but writes Flow. Only the integers 0 and
        /// 1 and the two bound tokens are accepted.
        /// </summary>
        private ProcessResult ProcessDoubleUy(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 1d && tmp >= 0d)
                    {
                        simulator.Flow = tmp;
                        return CreateResult(null, null);
                    }

                    return CreateResult(null, StringTable.StringSlot41());
                }

                if (value == StringTable.StringSlot24())
                {
                    simulator.Flow = 1d;
                    return CreateResult(null, null);
                }
                if (value == StringTable.StringSlot25())
                {
                    simulator.Flow = 0d;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string DoubleUyKeyword()
        {
            return StringTable.StringSlot360();
        }

        /// <summary>
        /// Follows the same rules as ProcessRangeSetting but writes Sequence. The range is 1 to
        /// 9999 with no clamp, the slot-24 token stores 9999 and the slot-25 token stores 1.
        /// </summary>
        private ProcessResult ProcessRangeUz(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (int.TryParse(value, out int tmp))
                {
                    if (tmp <= 9999 && tmp >= 1)
                    {
                        simulator.Sequence = tmp;
                        return CreateResult(null, null);
                    }

                    return CreateResult(null, StringTable.StringSlot41());
                }
                else if (value == StringTable.StringSlot24())
                {
                    simulator.Sequence = 9999;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot25())
                {
                    simulator.Sequence = 1;
                    return CreateResult(null, null);
                }

                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string RangeUzKeyword()
        {
            return StringTable.StringSlot361();
        }

        /// <summary>
        /// Stores the uppercased input in Notes when it matches any of eight tokens in four pairs;
        /// every branch does the same thing.
        /// </summary>
        private ProcessResult ProcessModeVi(string value, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(value))
            {
                value = value.ToUpper();
                if (value == StringTable.StringSlot12() || value == StringTable.StringSlot14())
                {
                    simulator.Notes = value;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot11() || value == StringTable.StringSlot362())
                {
                    simulator.Notes = value;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot20() || value == StringTable.StringSlot363())
                {
                    simulator.Notes = value;
                    return CreateResult(null, null);
                }
                else if (value == StringTable.StringSlot45() || value == StringTable.StringSlot364())
                {
                    simulator.Notes = value;
                    return CreateResult(null, null);
                }

                // Unmatched text leaves Notes unchanged and gives slot 41.
                return CreateResult(null, StringTable.StringSlot41());
            }

            return CreateResult(null, StringTable.StringSlot81());
        }

        public string ModeViKeyword()
        {
            return StringTable.StringSlot365();
        }

        /// <summary>
        /// Reports the IsOverride flag that ProcessOnOffMode sets, turning it into reply text with
        /// SelectModeToken. Any argument gives slot 52.
        /// </summary>
        private ProcessResult ProcessUiName(string value, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(value))
            {
                return CreateResult(SelectModeToken(simulator.IsOverride), null);
            }

            return CreateResult(null, StringTable.StringSlot52());
        }

        public string UiNameKeyword()
        {
            return StringTable.StringSlot366();
        }
    }
}
