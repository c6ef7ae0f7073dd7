/*
 * Turns text arguments into settings on a ChillerSimulator and turns simulator values back into
 * text, with one region per setting and a public Label method beside each that returns its
 * StringTable caption. Setter methods upper-case the argument, accept either fixed keyword tokens
 * or a parsed number checked against limits, call the matching simulator setter, and report
 * through CreateResult. The second argument of CreateResult carries the error text, while
 * CreateResult(null, null) marks success with no value. Readout methods report the current value
 * when the argument is empty; numeric readouts also answer StringSlot24 and StringSlot25 with the
 * top and bottom of their range, and status readouts reject any argument. The simulator is passed
 * in on every call, and none of these methods keeps state of its own.
 */
using Localization;
using VirtualControlPanel.Communications.Simulator.Models;

namespace App.Curves
{
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        #region ModeChoice
        /// <summary>
        /// Validates a four-way choice before handing it to SetModeChoice. Each branch accepts one
        /// pair of StringTable tokens, and the upper-cased argument is passed on exactly as typed,
        /// so the simulator can receive either token of a pair. Any other text returns StringSlot41
        /// and leaves the simulator untouched. The string readouts further down fold each of these
        /// same pairs back to its first token.
        /// </summary>
        private ProcessResult ApplyModeChoice(string s, ChillerSimulator simulator)
        {
            // Empty input is rejected with StringSlot81 before any matching is tried, so an empty
            // argument never reaches the simulator.
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            // The comparisons that follow are exact and case-sensitive. Because the argument is
            // upper-cased first, lower-case input still matches, but only table entries whose text
            // is already upper case can ever be matched.
            s = s.ToUpper();

            // All four branches make the same call. The split only groups the accepted pairs, so
            // merging or reordering them changes nothing unless two slots share the same text.
            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetModeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetModeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetModeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetModeChoice(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        /// <summary>
        /// Each Label method reads its caption from StringTable when called and needs no simulator.
        /// </summary>
        public string ModeChoiceLabel() { return StringTable.StringSlot419(); }
        #endregion

        #region ModeChoiceUpper
        /// <summary>
        /// Uses the same token pairs and error slots as ApplyModeChoice but calls
        /// SetModeChoiceUpper. A change to the accepted tokens has to be repeated in each of the
        /// six four-way setters to keep them accepting the same input.
        /// </summary>
        private ProcessResult ApplyModeChoiceUpper(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetModeChoiceUpper(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetModeChoiceUpper(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetModeChoiceUpper(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetModeChoiceUpper(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string ModeChoiceUpperLabel() { return StringTable.StringSlot420(); }
        #endregion

        #region StateChoice
        /// <summary>
        /// Same four token pairs, empty check and StringSlot41 fallback as ApplyModeChoice, routed
        /// to SetStateChoice with the upper-cased argument unchanged.
        /// </summary>
        private ProcessResult ApplyStateChoice(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetStateChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetStateChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetStateChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetStateChoice(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string StateChoiceLabel() { return StringTable.StringSlot421(); }
        #endregion

        #region PolarityChoice
        /// <summary>
        /// Same four token pairs as the other four-way setters, routed to SetPolarityChoice; the
        /// argument is passed on as matched, not replaced by a canonical token.
        /// </summary>
        private ProcessResult ApplyPolarityChoice(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetPolarityChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetPolarityChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetPolarityChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetPolarityChoice(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string PolarityChoiceLabel() { return StringTable.StringSlot422(); }
        #endregion

        #region LevelChoice
        /// <summary>
        /// Same validation as ApplyModeChoice, routed to SetLevelChoice; unmatched text gets
        /// StringSlot41.
        /// </summary>
        private ProcessResult ApplyLevelChoice(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetLevelChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetLevelChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetLevelChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetLevelChoice(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string LevelChoiceLabel() { return StringTable.StringSlot423(); }
        #endregion

        #region RangeChoice
        /// <summary>
        /// Same validation as ApplyModeChoice, routed to SetRangeChoice.
        /// </summary>
        private ProcessResult ApplyRangeChoice(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot283() || s == StringTable.StringSlot12())
            {
                simulator.SetRangeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot284() || s == StringTable.StringSlot11())
            {
                simulator.SetRangeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot285() || s == StringTable.StringSlot20())
            {
                simulator.SetRangeChoice(s);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot18() || s == StringTable.StringSlot45())
            {
                simulator.SetRangeChoice(s);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string RangeChoiceLabel() { return StringTable.StringSlot424(); }
        #endregion

        #region ToggleChoice
        /// <summary>
        /// Maps two token pairs to a boolean: StringSlot12 or StringSlot14 stores false, and
        /// StringSlot11 or StringSlot13 stores true. The flag readouts below answer StringSlot11
        /// for true and StringSlot12 for false, so their output is accepted back here unchanged.
        /// </summary>
        private ProcessResult ApplyToggleChoice(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot12() || s == StringTable.StringSlot14())
            {
                simulator.SetToggle(false);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot11() || s == StringTable.StringSlot13())
            {
                simulator.SetToggle(true);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string ToggleChoiceLabel() { return StringTable.StringSlot425(); }
        #endregion

        #region DoubleRange
        /// <summary>
        /// Numbers are accepted only inside the closed range from GetUpperSetpoint() to
        /// GetSquaredLimit(), both read at call time. A parsed number outside it gets StringSlot87,
        /// while text that is not a number falls through to the keywords and otherwise gets
        /// StringSlot41. For example, with limits 7 and 12, "9.5" stores 9.5, "12" stores 12 and
        /// "13" returns StringSlot87. StringSlot24 stores 12 and StringSlot25 stores 7.
        /// </summary>
        private ProcessResult ApplyDoubleRange(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            // Parsing comes before keyword matching, so a keyword is tried only when the text does
            // not parse as a double.
            if (double.TryParse(s, out double d))
            {
                // Both ends are inclusive. If GetUpperSetpoint() exceeds GetSquaredLimit(), no
                // number passes, though the keywords still store either limit.
                if (d >= simulator.GetUpperSetpoint() && d <= simulator.GetSquaredLimit())
                    simulator.SetDoubleRange(d);
                else
                    return CreateResult(null, StringTable.StringSlot87());
            }
            else if (s == StringTable.StringSlot24())
                simulator.SetDoubleRange(simulator.GetSquaredLimit());
            else if (s == StringTable.StringSlot25())
                simulator.SetDoubleRange(simulator.GetUpperSetpoint());
            else
                return CreateResult(null, StringTable.StringSlot41());

            // Reached only by the three storing paths; every failure has already returned.
            return CreateResult(null, null);
        }
        public string DoubleRangeLabel() { return StringTable.StringSlot426(); }
        #endregion

        #region DoubleRangeAlt
        /// <summary>
        /// Mirrors ApplyDoubleRange on the range from GetNegSquaredLimit() up to
        /// GetLowerSetpoint(). StringSlot24 stores the top end, GetLowerSetpoint(), and
        /// StringSlot25 stores the bottom end. A parsed number outside the range gets StringSlot87,
        /// and unparsable, unmatched text gets StringSlot41.
        /// </summary>
        private ProcessResult ApplyDoubleRangeAlt(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d))
            {
                // Both limits are fetched when this check runs. With limits -12 and -7, for
                // example, "-9" is stored and "-5" returns StringSlot87.
                if (d >= simulator.GetNegSquaredLimit() && d <= simulator.GetLowerSetpoint())
                    simulator.SetDoubleRangeAlt(d);
                else
                    return CreateResult(null, StringTable.StringSlot87());
            }
            else if (s == StringTable.StringSlot24())
                simulator.SetDoubleRangeAlt(simulator.GetLowerSetpoint());
            else if (s == StringTable.StringSlot25())
                simulator.SetDoubleRangeAlt(simulator.GetNegSquaredLimit());
            else
                return CreateResult(null, StringTable.StringSlot41());

            return CreateResult(null, null);
        }
        public string DoubleRangeAltLabel() { return StringTable.StringSlot427(); }
        #endregion

        #region ScaledValue
        /// <summary>
        /// Accepts 0 to 100000 inclusive and stores the largest multiple of 1.25 that does not
        /// exceed the input. Because the parse and the range test share one condition, an
        /// out-of-range number does not get the StringSlot87 that ApplyDoubleRange uses. It falls
        /// through the keyword checks and returns StringSlot41.
        /// </summary>
        private ProcessResult ApplyScaledValue(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d) && d <= 100000d && d >= 0d)
            {
                // For example, 7.6 / 1.25 = 6.08, which floors to 6 steps and is stored as 7.5. An
                // input of 100000 gives 80000 steps and stores 100000, and anything below 1.25
                // stores 0.
                double steps = System.Math.Floor(d / 1.25);
                simulator.SetScaledValue(steps * 1.25);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                // The keywords store the range ends directly instead of going through the step
                // rounding; both ends are already whole multiples of 1.25.
                simulator.SetScaledValue(100000d);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetScaledValue(0d);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string ScaledValueLabel() { return StringTable.StringSlot428(); }
        #endregion

        #region DoubleIfValid
        /// <summary>
        /// Acceptance of a number is left entirely to simulator.CanStepUp(d). A parsed number that
        /// it refuses takes the same path as unreadable text: the keyword checks fail and
        /// StringSlot41 is returned. StringSlot24 stores GetPeakLimit() and StringSlot25 stores
        /// GetTroughLimit(), and neither goes through CanStepUp.
        /// </summary>
        private ProcessResult ApplyDoubleIfValid(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d) && simulator.CanStepUp(d))
            {
                simulator.SetValidatedValue(d);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                simulator.SetValidatedValue(simulator.GetPeakLimit());
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetValidatedValue(simulator.GetTroughLimit());
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string DoubleIfValidLabel() { return StringTable.StringSlot429(); }
        #endregion

        #region TenthValue
        /// <summary>
        /// Accepts 0.1 to 25.5 inclusive and keeps one decimal place by truncation. The keywords
        /// store the two range ends as written here.
        /// </summary>
        private ProcessResult ApplyTenthValue(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d) && d <= 25.5 && d >= 0.1)
            {
                // Multiplying by 10, casting to int and dividing by 10 drops digits past the first
                // decimal: 3.47 becomes 34.7, then 34, then 3.4. Since the lower bound keeps d
                // positive, this always rounds down, so 0.15 stores 0.1.
                simulator.SetTenthValue((int)(10d * d) / 10d);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                simulator.SetTenthValue(25.5);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetTenthValue(0.1);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string TenthValueLabel() { return StringTable.StringSlot430(); }
        #endregion

        #region CheckedDouble
        /// <summary>
        /// Acceptance of a number is left to simulator.CanStepDown(d), and a refused number ends
        /// with StringSlot41, the same as unmatched text. StringSlot24 stores GetSupplyLimit() and
        /// StringSlot25 stores GetFloorLimit(), and neither value is checked by CanStepDown.
        /// </summary>
        private ProcessResult ApplyCheckedDouble(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d) && simulator.CanStepDown(d))
            {
                simulator.SetCheckedValue(d);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                simulator.SetCheckedValue(simulator.GetSupplyLimit());
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetCheckedValue(simulator.GetFloorLimit());
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string CheckedDoubleLabel() { return StringTable.StringSlot431(); }
        #endregion

        #region ToggleChoiceAlt
        /// <summary>
        /// Same token pairs as ApplyToggleChoice (StringSlot12 or StringSlot14 give false,
        /// StringSlot11 or StringSlot13 give true), routed to SetToggleAlt.
        /// </summary>
        private ProcessResult ApplyToggleChoiceAlt(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (s == StringTable.StringSlot12() || s == StringTable.StringSlot14())
            {
                simulator.SetToggleAlt(false);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot11() || s == StringTable.StringSlot13())
            {
                simulator.SetToggleAlt(true);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string ToggleChoiceAltLabel() { return StringTable.StringSlot432(); }
        #endregion

        #region IntPercent
        /// <summary>
        /// int.TryParse rejects decimals such as "50.5". That text then matches no keyword and
        /// returns StringSlot41, and whole numbers outside 0..100 take the same path. StringSlot24
        /// stores 100 and StringSlot25 stores 0.
        /// </summary>
        private ProcessResult ApplyIntPercent(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (int.TryParse(s, out int i) && i <= 100 && i >= 0)
            {
                simulator.SetPercent(i);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                simulator.SetPercent(100);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetPercent(0);
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string IntPercentLabel() { return StringTable.StringSlot433(); }
        #endregion

        #region BoundedDouble
        /// <summary>
        /// The closed range runs from GetEstimatedPower() up to GetEstimatedLoad(), both fetched
        /// during the check. A keyword stores a fresh fetch of the same bound: StringSlot24 stores
        /// the load value and StringSlot25 the power value. If the lower bound exceeds the upper,
        /// no number is accepted, but the keywords still store either bound.
        /// </summary>
        private ProcessResult ApplyBoundedDouble(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot81());

            s = s.ToUpper();

            if (double.TryParse(s, out double d) && d <= simulator.GetEstimatedLoad() && d >= simulator.GetEstimatedPower())
            {
                simulator.SetBoundedValue(d);
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot24())
            {
                simulator.SetBoundedValue(simulator.GetEstimatedLoad());
                return CreateResult(null, null);
            }
            else if (s == StringTable.StringSlot25())
            {
                simulator.SetBoundedValue(simulator.GetEstimatedPower());
                return CreateResult(null, null);
            }
            else
                return CreateResult(null, StringTable.StringSlot41());
        }
        public string BoundedDoubleLabel() { return StringTable.StringSlot434(); }
        #endregion

        #region RoundedReadout
        /// <summary>
        /// An empty argument reports GetReadout(), and StringSlot24 and StringSlot25 report
        /// GetMaxCapacity() and GetMinCapacity(). Each value passes through BaseModel.Round with 3
        /// and is formatted by double.ToString, so the decimal separator follows the current
        /// culture.
        /// </summary>
        private ProcessResult ReadRoundedReadout(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetReadout(), 3).ToString(), null);
            // Upper-casing happens only after the empty check, so an empty argument always takes
            // the live-value path.
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(BaseModel.Round(simulator.GetMaxCapacity(), 3).ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(BaseModel.Round(simulator.GetMinCapacity(), 3).ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedReadoutLabel() { return StringTable.StringSlot435(); }
        #endregion

        #region StatusChoice
        /// <summary>
        /// Only reads despite taking an argument: any non-empty argument is rejected with
        /// StringSlot52. The simulator's status is matched against two pairs and reported as the
        /// second member of each, StringSlot103 or StringSlot395. Any other value gets
        /// StringSlot163. GetStatusChoice() is compared as stored, without upper-casing.
        /// </summary>
        private ProcessResult ApplyStatusChoice(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            if      (simulator.GetStatusChoice() == StringTable.StringSlot12() || simulator.GetStatusChoice() == StringTable.StringSlot103())
                return CreateResult(StringTable.StringSlot103(), null);
            else if (simulator.GetStatusChoice() == StringTable.StringSlot11() || simulator.GetStatusChoice() == StringTable.StringSlot395())
                return CreateResult(StringTable.StringSlot395(), null);
            else
                return CreateResult(null, StringTable.StringSlot163());
        }
        public string StatusChoiceLabel() { return StringTable.StringSlot436(); }
        #endregion

        #region IntReadout
        /// <summary>
        /// An empty argument reports GetIntReadout() as an integer string. The keyword answers
        /// 10000 and 0 are literals written here rather than values read from the simulator.
        /// </summary>
        private ProcessResult ReadIntReadout(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(simulator.GetIntReadout().ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(10000.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string IntReadoutLabel() { return StringTable.StringSlot437(); }
        #endregion

        #region IntReadoutAlt
        /// <summary>
        /// Same literal bounds, 10000 and 0, as ReadIntReadout, but the live value comes from
        /// GetIntReadoutAlt().
        /// </summary>
        private ProcessResult ReadIntReadoutAlt(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(simulator.GetIntReadoutAlt().ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(10000.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string IntReadoutAltLabel() { return StringTable.StringSlot438(); }
        #endregion

        #region FlagReadout
        /// <summary>
        /// Checks three simulator states in a fixed order and reports the token of the first active
        /// one. If more than one is active, the earlier check wins, and if none is, StringSlot41 is
        /// returned. Any argument is rejected with StringSlot52.
        /// </summary>
        private ProcessResult ReadFlagReadout(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            if      (simulator.IsFirstStateActive())    return CreateResult(StringTable.StringSlot399(), null);
            else if (simulator.IsSecondStateActive())   return CreateResult(StringTable.StringSlot400(), null);
            else if (simulator.IsThirdStateActive())    return CreateResult(StringTable.StringSlot401(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string FlagReadoutLabel() { return StringTable.StringSlot439(); }
        #endregion

        #region RoundedReadoutAlt
        /// <summary>
        /// The live value from GetReadoutAlt() goes through BaseModel.Round with 3. The keyword
        /// answers are the literals 5 and 0, formatted by double.ToString without that rounding
        /// step.
        /// </summary>
        private ProcessResult ReadRoundedReadoutAlt(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetReadoutAlt(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(5d.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0d.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedReadoutAltLabel() { return StringTable.StringSlot440(); }
        #endregion

        #region RoundedAngle
        /// <summary>
        /// The keyword bounds are the literals 359.9 and 0. Because double.ToString follows the
        /// current culture, 359.9 can appear as "359,9" where the comma is the decimal separator.
        /// </summary>
        private ProcessResult ReadRoundedAngle(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetAngle(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(359.9.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0d.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAngleLabel() { return StringTable.StringSlot441(); }
        #endregion

        #region StringReadout
        /// <summary>
        /// Folds each token pair to its first member, using the same four pairs the four-way choice
        /// setters accept. A value of StringSlot12 is reported as StringSlot283, for example, and
        /// StringSlot45 as StringSlot18. Values outside the four pairs get StringSlot41, and any
        /// argument is rejected with StringSlot52.
        /// </summary>
        private ProcessResult ReadStringReadout(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            // The value is read once and compared as returned, without upper-casing.
            string value = simulator.GetStringReadout();

            if      (value == StringTable.StringSlot283() || value == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
            else if (value == StringTable.StringSlot284() || value == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
            else if (value == StringTable.StringSlot285() || value == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
            else if (value == StringTable.StringSlot18() || value == StringTable.StringSlot45())    return CreateResult(StringTable.StringSlot18(), null);
            else                                                                                    return CreateResult(null, StringTable.StringSlot41());
        }
        public string StringReadoutLabel() { return StringTable.StringSlot442(); }
        #endregion

        #region StringReadoutAlt
        /// <summary>
        /// Uses three pairs instead of four: StringSlot144 or StringSlot12, StringSlot38 or
        /// StringSlot11, and StringSlot39 or StringSlot20, each reported as its first member.
        /// Anything else gets StringSlot41.
        /// </summary>
        private ProcessResult ReadStringReadoutAlt(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            string value = simulator.GetStringReadoutAlt();

            if      (value == StringTable.StringSlot144() || value == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot144(), null);
            else if (value == StringTable.StringSlot38() || value == StringTable.StringSlot11())    return CreateResult(StringTable.StringSlot38(), null);
            else if (value == StringTable.StringSlot39() || value == StringTable.StringSlot20())    return CreateResult(StringTable.StringSlot39(), null);
            else                                                                                    return CreateResult(null, StringTable.StringSlot41());
        }
        public string StringReadoutAltLabel() { return StringTable.StringSlot443(); }
        #endregion

        #region RoundedPair
        /// <summary>
        /// An empty argument reports GetPairValue(), and the keywords report GetCeiling() and
        /// GetFloor(). All three go through BaseModel.Round with 3, so the bounds are read from the
        /// simulator at each call rather than fixed here.
        /// </summary>
        private ProcessResult ReadRoundedPair(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetPairValue(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(BaseModel.Round(simulator.GetCeiling(), 3).ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(BaseModel.Round(simulator.GetFloor(), 3).ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedPairLabel() { return StringTable.StringSlot444(); }
        #endregion

        #region RoundedPairAlt
        /// <summary>
        /// Same shape as ReadRoundedPair, reading GetPairValueAlt(), GetUpperBound() and
        /// GetLowerBound(), each passed through BaseModel.Round with 3.
        /// </summary>
        private ProcessResult ReadRoundedPairAlt(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetPairValueAlt(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(BaseModel.Round(simulator.GetUpperBound(), 3).ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(BaseModel.Round(simulator.GetLowerBound(), 3).ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedPairAltLabel() { return StringTable.StringSlot445(); }
        #endregion

        #region FlagAn
        /// <summary>
        /// Reports the flag as StringSlot11 when true and StringSlot12 when false, which are the
        /// tokens ApplyToggleChoice maps to true and false. Any argument is rejected with
        /// StringSlot52.
        /// </summary>
        private ProcessResult ReadFlagAn(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s)) return CreateResult(null, StringTable.StringSlot52());

            if (simulator.GetFlagAn())  return CreateResult(StringTable.StringSlot11(), null);
            else                        return CreateResult(StringTable.StringSlot12(), null);
        }
        public string FlagAnLabel() { return StringTable.StringSlot446(); }
        #endregion

        #region RoundedAk
        /// <summary>
        /// Only the live value from GetValueAk() goes through BaseModel.Round with 3. The keyword
        /// answers 999.99 and 0.0001 are literals emitted without that rounding step.
        /// </summary>
        private ProcessResult ReadRoundedAk(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAk(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAkLabel() { return StringTable.StringSlot446(); }
        #endregion

        #region RoundedAK
        /// <summary>
        /// A separate method from ReadRoundedAk; the names differ only by letter case. It reads
        /// GetValueAK() and uses the same literal bounds, 999.99 and 0.0001.
        /// </summary>
        private ProcessResult ReadRoundedAK(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAK(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAKLabel() { return StringTable.StringSlot447(); }
        #endregion

        #region FlagAO
        /// <summary>
        /// Boolean readout from GetFlagAO(): StringSlot11 for true and StringSlot12 for false. Any
        /// argument is rejected.
        /// </summary>
        private ProcessResult ReadFlagAO(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s)) return CreateResult(null, StringTable.StringSlot52());

            if (simulator.GetFlagAO())  return CreateResult(StringTable.StringSlot11(), null);
            else                        return CreateResult(StringTable.StringSlot12(), null);
        }
        public string FlagAOLabel() { return StringTable.StringSlot448(); }
        #endregion

        #region RoundedAl
        /// <summary>
        /// The live value from GetValueAl() is rounded through BaseModel.Round with 3, and the
        /// keyword bounds are the literals 999.99 and 0.0001.
        /// </summary>
        private ProcessResult ReadRoundedAl(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAl(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAlLabel() { return StringTable.StringSlot448(); }
        #endregion

        #region RoundedAL
        /// <summary>
        /// Reads GetValueAL(), which is distinct from the GetValueAl() used by ReadRoundedAl, with
        /// the same literal bounds.
        /// </summary>
        private ProcessResult ReadRoundedAL(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAL(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedALLabel() { return StringTable.StringSlot449(); }
        #endregion

        #region RoundedAi
        /// <summary>
        /// The upper limit is taken from MaxAveragingWindow() at the time of the call, unrounded. The lower
        /// limit is fixed at 1.
        /// </summary>
        private ProcessResult ReadRoundedAi(string s, ChillerSimulator simulator)
        {
            // Only the live value goes through BaseModel.Round with 3. MaxAveragingWindow() is
            // called on this handler, not on the simulator, so the reported upper bound does not
            // come from the simulator passed in.
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAi(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(MaxAveragingWindow().ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(1d.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAiLabel() { return StringTable.StringSlot450(); }
        #endregion

        #region FlagAo
        /// <summary>
        /// Boolean readout from GetFlagAo(), which is separate from GetFlagAO(): StringSlot11 for
        /// true and StringSlot12 for false.
        /// </summary>
        private ProcessResult ReadFlagAo(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s)) return CreateResult(null, StringTable.StringSlot52());

            if (simulator.GetFlagAo())  return CreateResult(StringTable.StringSlot11(), null);
            else                        return CreateResult(StringTable.StringSlot12(), null);
        }
        public string FlagAoLabel() { return StringTable.StringSlot451(); }
        #endregion

        #region RoundedAN
        /// <summary>
        /// The live value from GetValueAN() is rounded through BaseModel.Round with 3, and the
        /// keyword bounds are the literals 999.99 and 0.0001.
        /// </summary>
        private ProcessResult ReadRoundedAN(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAN(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedANLabel() { return StringTable.StringSlot451(); }
        #endregion

        #region RoundedAm
        /// <summary>
        /// Same pattern for GetValueAm(): a rounded live value and the literal bounds 999.99 and
        /// 0.0001.
        /// </summary>
        private ProcessResult ReadRoundedAm(string s, ChillerSimulator simulator)
        {
            if (BaseModel.IsEmpty(s)) return CreateResult(BaseModel.Round(simulator.GetValueAm(), 3).ToString(), null);
            s = s.ToUpper();

            if      (s == StringTable.StringSlot24())   return CreateResult(999.99.ToString(), null);
            else if (s == StringTable.StringSlot25())   return CreateResult(0.0001.ToString(), null);
            else                                        return CreateResult(null, StringTable.StringSlot41());
        }
        public string RoundedAmLabel() { return StringTable.StringSlot452(); }
        #endregion

        #region StatusY
        /// <summary>
        /// Folds GetStatusY() through the same four pairs as ReadStringReadout, reporting
        /// StringSlot283, StringSlot284, StringSlot285 or StringSlot18. Anything else gets
        /// StringSlot41, and any argument gets StringSlot52.
        /// </summary>
        private ProcessResult ReadStatusY(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            string value = simulator.GetStatusY();

            if      (value == StringTable.StringSlot283() || value == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
            else if (value == StringTable.StringSlot284() || value == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
            else if (value == StringTable.StringSlot285() || value == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
            else if (value == StringTable.StringSlot18() || value == StringTable.StringSlot45())    return CreateResult(StringTable.StringSlot18(), null);
            else                                                                                    return CreateResult(null, StringTable.StringSlot41());
        }
        public string StatusYLabel() { return StringTable.StringSlot453(); }
        #endregion

        #region StatusX
        /// <summary>
        /// Identical folding to ReadStatusY, applied to GetStatusX().
        /// </summary>
        private ProcessResult ReadStatusX(string s, ChillerSimulator simulator)
        {
            if (!BaseModel.IsEmpty(s))
                return CreateResult(null, StringTable.StringSlot52());

            string value = simulator.GetStatusX();

            if      (value == StringTable.StringSlot283() || value == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
            else if (value == StringTable.StringSlot284() || value == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
            else if (value == StringTable.StringSlot285() || value == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
            else if (value == StringTable.StringSlot18() || value == StringTable.StringSlot45())    return CreateResult(StringTable.StringSlot18(), null);
            else                                                                                    return CreateResult(null, StringTable.StringSlot41());
        }
        /// <summary>
        /// Like the other Label methods, this returns the caption fresh from StringTable on each
        /// call.
        /// </summary>
        public string StatusXLabel() { return StringTable.StringSlot454(); }
        #endregion
    }
}
