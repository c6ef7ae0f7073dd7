/*
 * Parses and answers text commands for a simulated instrument. Each private handler takes the
 * argument text of one command, checks it, updates fields of CurveFitter and returns a
 * ProcessResult from BuildProcessResult. By the usage here, the first argument of that call is a
 * reply text and the second an error text, and a setter that succeeds passes two nulls. Query
 * handlers accept only an empty argument. Setters reject an empty argument, mostly with
 * StringSlot81, upper-case the text before comparing keywords, and write shared state such as
 * Counter, the ValuePoints and TimePoints lists, StepMode, the currentMode and primaryMode pair
 * and the rate fields. Most handlers sit beside a public method that returns a StringTable
 * keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Localization;
using M = VirtualControlPanel.Communications.Simulator.Models;

namespace App.Curves
{
    internal partial class CurveFitter : ErrorAwareModel
    {
        /// <summary>
        /// A query that reads no argument. Empty text gets the reply GetModeText(AlarmFlag). Any
        /// argument text gets the StringSlot52 error and no reply.
        /// </summary>
        private M.ProcessResult QueryEnabledState(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                return this.BuildProcessResult(this.GetModeText(AlarmFlag), null);
            }
            return this.BuildProcessResult(null, StringTable.StringSlot52());
        }

        /// <summary>
        /// Accessors like this one only return a StringTable string. They hold no state, so calling
        /// them in any order has no effect on the handlers.
        /// </summary>
        public string QueryEnabledStateCommand()
        {
            return StringTable.StringSlot120();
        }

        /// <summary>
        /// Only an empty argument gets a reply. Mode may hold either string of a pair, and the
        /// reply is the string of that pair chosen by InvertedFlag. For example, Mode equal to
        /// StringSlot108 with InvertedFlag true replies StringSlot11, and with InvertedFlag false
        /// it replies StringSlot108. Nothing is written, so the handler reports state and never
        /// changes it.
        /// </summary>
        private M.ProcessResult SetSimulatedMode(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                // Each pair of strings stands for one state. Testing both spellings makes the
                // reply independent of which spelling was stored in Mode.
                if (this.Mode == StringTable.StringSlot11() || this.Mode == StringTable.StringSlot108())
                {
                    if (InvertedFlag)
                    {
                        return this.BuildProcessResult(StringTable.StringSlot11(), null);
                    }
                    return this.BuildProcessResult(StringTable.StringSlot108(), null);
                }
                else if (this.Mode == StringTable.StringSlot20() || this.Mode == StringTable.StringSlot109())
                {
                    if (InvertedFlag)
                    {
                        return this.BuildProcessResult(StringTable.StringSlot20(), null);
                    }
                    return this.BuildProcessResult(StringTable.StringSlot109(), null);
                }
                else if (this.Mode == StringTable.StringSlot14() || this.Mode == StringTable.StringSlot12())
                {
                    if (InvertedFlag)
                    {
                        return this.BuildProcessResult(StringTable.StringSlot12(), null);
                    }
                    return this.BuildProcessResult(StringTable.StringSlot14(), null);
                }
            }
            // Reached for a non-empty argument, and also for an empty argument when Mode matches
            // none of the three pairs.
            return this.BuildProcessResult(null, StringTable.StringSlot52());
        }

        public string SetSimulatedModeCommand()
        {
            return StringTable.StringSlot121();
        }

        /// <summary>
        /// Stores how many times something repeats in Counter. int.MaxValue works as the unlimited
        /// marker, and QueryRepeatCount turns it back into the StringSlot123 keyword.
        /// </summary>
        private M.ProcessResult SetRepeatCount(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                // Upper-casing makes the keyword match case-insensitive. It has no effect on
                // digits, so the int.TryParse below sees the same number.
                command = command.ToUpper();
                // Either keyword stores int.MaxValue. That is the same value a number above 9999
                // produces, so the two forms can't be told apart afterwards.
                if (command == StringTable.StringSlot122() || command == StringTable.StringSlot123())
                {
                    Counter = int.MaxValue;
                    return this.BuildProcessResult(null, null);
                }
                int value;
                // int.TryParse accepts only integer text within int range. A decimal such as
                // "2.5", or a number too large for int, fails here and falls to the StringSlot41
                // error instead of the range error.
                if (int.TryParse(command, out value))
                {
                    // Example: "250" stores 250. "12000" is above 9999 and stores int.MaxValue,
                    // the same as the unlimited keyword. "0" and "-3" fall through to the
                    // StringSlot87 range error.
                    if (value >= 1 && value <= 9999)
                    {
                        Counter = value;
                        return this.BuildProcessResult(null, null);
                    }
                    else if (value > 9999)
                    {
                        Counter = int.MaxValue;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            // An empty argument to a setter is rejected with StringSlot81, and nothing is written.
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetRepeatCountCommand()
        {
            return StringTable.StringSlot124();
        }

        /// <summary>
        /// Stores a list of sequence points. GetAlarmActive is checked before any parsing, so a failed
        /// state returns its own error even when the text is malformed. Each point must lie between
        /// MinProgrammableCurrent() and MaxProgrammableCurrent(), and the list must hold 1 to 100 points.
        /// </summary>
        private M.ProcessResult ApplyRangedSamples(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                // ParseValuePoints takes the upper bound first and then the lower bound. Every
                // call in this class keeps that order.
                IList<double> values = this.ParseValuePoints(command, MaxProgrammableCurrent(), this.MinProgrammableCurrent());

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    // The bounds are checked again after parsing. A single point outside them
                    // rejects the whole list, and StoreValuePoints is never reached, so the stored
                    // points stay as they were.
                    foreach (double value in values)
                    {
                        if (value > MaxProgrammableCurrent() || value < this.MinProgrammableCurrent())
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    // The four flags select how StoreValuePoints records the list. The patterns
                    // are (true,false,false,true) here, (false,true,false,true) in
                    // ApplyBoundedSamples, and (true,false,true,false) and (false,true,true,false)
                    // in the two Alt variants. Keep each caller's pattern, because the flags are
                    // the only difference between these storing paths.
                    this.StoreValuePoints(values, true, false, false, true);
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot52());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplyRangedSamplesCommand()
        {
            return StringTable.StringSlot126();
        }

        /// <summary>
        /// Stores a list of time points. Like the ranged setters, it checks GetAlarmActive before
        /// parsing. It uses ParseValues, which takes no bounds, and assigns the list straight to
        /// TimePoints without going through StoreValuePoints.
        /// </summary>
        private M.ProcessResult ApplySampleValues(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                IList<double> values = this.ParseValues(command);

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    foreach (double value in values)
                    {
                        // Each value must lie between 0.001 and 129600 inclusive. For example,
                        // 0.0005 rejects the whole list with StringSlot87 and 129600 is accepted.
                        // The bounds are fixed here and don't come from a method or field.
                        if (value > 129600d || value < 0.001)
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    // Stores the parsed list object itself. QuerySampleListB and
                    // QuerySampleListBSummary read it back through JoinValues.
                    TimePoints = values;
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    // An empty list or one of more than 100 values is reported with StringSlot41.
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplySampleValuesCommand()
        {
            return StringTable.StringSlot127();
        }

        /// <summary>
        /// Follows ApplyRangedSamples step for step. The difference is that the bounds come from
        /// the MaxVoltage and minFloor fields instead of the programmable-current methods, and the
        /// first two StoreValuePoints flags are swapped.
        /// </summary>
        private M.ProcessResult ApplyBoundedSamples(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                IList<double> values = this.ParseValuePoints(command, MaxVoltage, minFloor);

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    foreach (double value in values)
                    {
                        // As in the ranged setter, one out-of-range point rejects the whole list
                        // before anything is stored.
                        if (value > MaxVoltage || value < minFloor)
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    this.StoreValuePoints(values, false, true, false, true);
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplyBoundedSamplesCommand()
        {
            return StringTable.StringSlot128();
        }

        /// <summary>
        /// Accepts only four exact strings. The text is not upper-cased first. A matched string is
        /// converted with Int32.Parse and handed to LoadSequencerCell, whose false result is
        /// reported as StringSlot47.
        /// </summary>
        private M.ProcessResult SetSlot(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                // Int32.Parse throws for text that is not an integer. Any string added to this
                // list must therefore be integer text.
                if (command == StringTable.StringSlot11() || command == StringTable.StringSlot20() || command == StringTable.StringSlot45() || command == StringTable.StringSlot46())
                {
                    int value = System.Int32.Parse(command);
                    if (this.LoadSequencerCell(value))
                    {
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot47());
                }
            }
            // Unlike most setters, an empty argument here falls through to StringSlot41 rather
            // than StringSlot81.
            return this.BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string SetSlotCommand()
        {
            return StringTable.StringSlot129();
        }

        /// <summary>
        /// Sets StepMode, which QuerySelectedMode reports back. StepMode is given the StringTable
        /// string, not the caller's text, so the stored value is always one of the two keywords.
        /// </summary>
        private M.ProcessResult SetSelectedMode(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot16())
                {
                    StepMode = StringTable.StringSlot16();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot17())
                {
                    StepMode = StringTable.StringSlot17();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetSelectedModeCommand()
        {
            return StringTable.StringSlot130();
        }

        /// <summary>
        /// Uses the same four accepted strings as SetSlot, but passes the index to
        /// SaveSequencerCell. No result from that call is checked, so a matched index always
        /// reports success.
        /// </summary>
        private M.ProcessResult SetIndex(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (command == StringTable.StringSlot11() || command == StringTable.StringSlot20() || command == StringTable.StringSlot45() || command == StringTable.StringSlot46())
                {
                    this.SaveSequencerCell(System.Int32.Parse(command));
                    return this.BuildProcessResult(null, null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot41());
        }

        public string SetIndexCommand()
        {
            return StringTable.StringSlot131();
        }

        /// <summary>
        /// Has the same gate, parse, count limit and range check as ApplyRangedSamples. It differs
        /// in the last two StoreValuePoints flags and in answering an empty or over-long list with
        /// StringSlot41.
        /// </summary>
        private M.ProcessResult ApplyRangedSamplesAlt(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                IList<double> values = this.ParseValuePoints(command, MaxProgrammableCurrent(), this.MinProgrammableCurrent());

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    foreach (double value in values)
                    {
                        if (value > MaxProgrammableCurrent() || value < this.MinProgrammableCurrent())
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    // The third and fourth flags are reversed compared with ApplyRangedSamples.
                    // That reversal is the only effect on state that sets this handler apart.
                    this.StoreValuePoints(values, true, false, true, false);
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplyRangedSamplesAltCommand()
        {
            return StringTable.StringSlot132();
        }

        /// <summary>
        /// Behaves like ApplySampleValues and writes the same TimePoints field. Whichever of the
        /// two runs last decides what the TimePoints queries return.
        /// </summary>
        private M.ProcessResult ApplySampleValuesAlt(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                IList<double> values = this.ParseValues(command);

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    foreach (double value in values)
                    {
                        // Uses the same fixed 0.001 to 129600 inclusive range as
                        // ApplySampleValues.
                        if (value > 129600d || value < 0.001)
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    TimePoints = values;
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplySampleValuesAltCommand()
        {
            return StringTable.StringSlot133();
        }

        /// <summary>
        /// Has the same MaxVoltage and minFloor checks as ApplyBoundedSamples, with the last two
        /// StoreValuePoints flags reversed.
        /// </summary>
        private M.ProcessResult ApplyBoundedSamplesAlt(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                if (this.GetAlarmActive())
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot125());
                }
                IList<double> values = this.ParseValuePoints(command, MaxVoltage, minFloor);

                if (values == null)
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
                else if (System.Linq.Enumerable.Count(values) > 0 && System.Linq.Enumerable.Count(values) <= 100)
                {
                    foreach (double value in values)
                    {
                        if (value > MaxVoltage || value < minFloor)
                        {
                            return this.BuildProcessResult(null, StringTable.StringSlot87());
                        }
                    }
                    this.StoreValuePoints(values, false, true, true, false);
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string ApplyBoundedSamplesAltCommand()
        {
            return StringTable.StringSlot134();
        }

        /// <summary>
        /// The reverse of SetRepeatCount. The int.MaxValue marker is reported as the StringSlot123
        /// keyword, and any other Counter as its decimal text. For example, after "250" was set,
        /// the reply is "250", and after "12000" the reply is the keyword.
        /// </summary>
        private M.ProcessResult QueryRepeatCount(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (Counter == System.Int32.MaxValue)
                {
                    return this.BuildProcessResult(StringTable.StringSlot123(), null);
                }
                return this.BuildProcessResult(Counter.ToString(), null);
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QueryRepeatCountCommand()
        {
            return StringTable.StringSlot135();
        }

        /// <summary>
        /// Replies with ValuePoints joined by JoinValues. A null list and an empty list both reply
        /// StringSlot12, so a caller can't tell "never set" from "cleared".
        /// </summary>
        private M.ProcessResult QuerySampleListA(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (ValuePoints == null || System.Linq.Enumerable.Count(ValuePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(ValuePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListACommand()
        {
            return StringTable.StringSlot136();
        }

        /// <summary>
        /// Follows the same pattern as QuerySampleListA but reads TimePoints, the list written by
        /// the two sample-value setters.
        /// </summary>
        private M.ProcessResult QuerySampleListB(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (TimePoints == null || System.Linq.Enumerable.Count(TimePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(TimePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListBCommand()
        {
            return StringTable.StringSlot137();
        }

        /// <summary>
        /// Gives the same reply as QuerySampleListA. QuerySampleListASummary and
        /// QuerySampleListAltSummary also read ValuePoints, and QuerySampleListBSummary mirrors
        /// QuerySampleListB. Each is a separate copy, so a change to one query's output does not
        /// reach the others.
        /// </summary>
        private M.ProcessResult QuerySampleListSummary(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (ValuePoints == null || System.Linq.Enumerable.Count(ValuePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(ValuePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListSummaryCommand()
        {
            return StringTable.StringSlot138();
        }

        /// <summary>
        /// Reports StepMode unchanged. SetSelectedMode only ever writes StringSlot16 or
        /// StringSlot17 to it.
        /// </summary>
        private M.ProcessResult QuerySelectedMode(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                return this.BuildProcessResult(StepMode, null);
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySelectedModeCommand()
        {
            return StringTable.StringSlot139();
        }

        /// <summary>
        /// Gives the same reply as QuerySampleListB and reads TimePoints.
        /// </summary>
        private M.ProcessResult QuerySampleListBSummary(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (TimePoints == null || System.Linq.Enumerable.Count(TimePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(TimePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListBSummaryCommand()
        {
            return StringTable.StringSlot140();
        }

        /// <summary>
        /// Gives the same reply as QuerySampleListA and reads ValuePoints.
        /// </summary>
        private M.ProcessResult QuerySampleListASummary(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (ValuePoints == null || System.Linq.Enumerable.Count(ValuePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(ValuePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListASummaryCommand()
        {
            return StringTable.StringSlot141();
        }

        /// <summary>
        /// Another copy of the ValuePoints query, with the same StringSlot12 reply for a null or
        /// empty list.
        /// </summary>
        private M.ProcessResult QuerySampleListAltSummary(string command)
        {
            if (M.BaseModel.IsEmpty(command))
            {
                if (ValuePoints == null || System.Linq.Enumerable.Count(ValuePoints) == 0)
                {
                    return this.BuildProcessResult(StringTable.StringSlot12(), null);
                }
                else
                {
                    return this.BuildProcessResult(this.JoinValues(ValuePoints), null);
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string QuerySampleListAltSummaryCommand()
        {
            return StringTable.StringSlot142();
        }

        /// <summary>
        /// Two spellings set enabledState to true and two set it to false, compared after
        /// upper-casing. No other state is checked, so the change is accepted whatever mode is
        /// active.
        /// </summary>
        private M.ProcessResult SetAutoMode(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot13() || command == StringTable.StringSlot11())
                {
                    enabledState = true;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot14() || command == StringTable.StringSlot12())
                {
                    enabledState = false;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetAutoModeCommand()
        {
            return StringTable.StringSlot143();
        }

        /// <summary>
        /// Records a requested mode in fallbackMode and keeps bit 13 of the questionable register
        /// in step with it. Turning it off clears the bit with no preconditions. Both "on"
        /// spellings are refused while any of four other features is active.
        /// </summary>
        private M.ProcessResult SetPendingCommandA(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot144() || command == StringTable.StringSlot12())
                {
                    // The stored text is the caller's spelling after ToUpper. Later reads of
                    // fallbackMode may therefore see either accepted form of the same state.
                    fallbackMode = command;
                    this.UpdateQuestionableRegister(false, 13);
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot38() || command == StringTable.StringSlot11())
                {
                    // Turning it on is checked in a fixed order: internal resistance, step, smoothing,
                    // then constant power. When several conditions hold, only the first one's error is
                    // returned, so changing the order changes which error the caller sees.
                    if (this.IsInternalResistanceOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot72());
                    }
                    else if (this.IsStepEnabled())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot145());
                    }
                    else if (this.IsSmoothingMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot73());
                    }
                    else if (this.IsConstantPowerOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot75());
                    }
                    else
                    {
                        fallbackMode = command;
                        // The register is updated only after all four checks pass. A rejected
                        // request leaves both fallbackMode and the register unchanged.
                        this.UpdateQuestionableRegister(true, 13);
                        return this.BuildProcessResult(null, null);
                    }
                }
                else if (command == StringTable.StringSlot39() || command == StringTable.StringSlot20())
                {
                    // This second "on" pair runs the same four checks in the same order. The
                    // branch stores its own spelling, so an edit to the checks must be made in
                    // both branches.
                    if (this.IsInternalResistanceOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot72());
                    }
                    else if (this.IsStepEnabled())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot145());
                    }
                    else if (this.IsSmoothingMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot73());
                    }
                    else if (this.IsConstantPowerOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot75());
                    }
                    else
                    {
                        fallbackMode = command;
                        this.UpdateQuestionableRegister(true, 13);
                        return this.BuildProcessResult(null, null);
                    }
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetPendingCommandACommand()
        {
            return StringTable.StringSlot146();
        }

        /// <summary>
        /// Accepts a number in the MinProgrammableCurrent() to MaxProgrammableCurrent() range. The two keywords select
        /// MaxCurrent and baseLevel, not those bounds. Numeric parsing is tried first, so a keyword
        /// is recognised only when it is not a number.
        /// </summary>
        private M.ProcessResult SetTargetLevel2(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                // double.TryParse reads the decimal separator from the current culture. For
                // example, "1.5" parses only where the period is that separator, and any other
                // text then goes on to the keyword comparisons.
                if (double.TryParse(command, out value))
                {
                    // Both bounds are inclusive. A value exactly equal to MaxProgrammableCurrent()
                    // or MinProgrammableCurrent() is stored.
                    if (value <= MaxProgrammableCurrent() && value >= this.MinProgrammableCurrent())
                    {
                        PresetLevel = value;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    PresetLevel = MaxCurrent;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    PresetLevel = baseLevel;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetTargetLevelCommand()
        {
            return StringTable.StringSlot147();
        }

        /// <summary>
        /// Takes a positive magnitude between CurrentFallRateStep and CurrentFallRateLimit
        /// inclusive and stores it negated in currentFallRate. The keywords store the negated limit
        /// or step.
        /// </summary>
        private M.ProcessResult SetNegatedOffsetAlpha(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= CurrentFallRateLimit && value >= CurrentFallRateStep)
                    {
                        // The range check uses the value as parsed. M.BaseModel.Round(value, 3) is
                        // applied only to what is stored, and the keyword values below are stored
                        // without that call.
                        currentFallRate = -M.BaseModel.Round(value, 3);
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    currentFallRate = -CurrentFallRateLimit;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    currentFallRate = -CurrentFallRateStep;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetNegatedOffsetAlphaCommand()
        {
            return StringTable.StringSlot148();
        }

        /// <summary>
        /// The rise counterpart of SetNegatedOffsetAlpha. It checks against CurrentRiseRateLimit
        /// and CurrentRiseRateStep and stores the value positive in currentRiseRate, again rounding
        /// only the numeric form.
        /// </summary>
        private M.ProcessResult SetOffsetBetaRounded(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= CurrentRiseRateLimit && value >= CurrentRiseRateStep)
                    {
                        currentRiseRate = M.BaseModel.Round(value, 3);
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    currentRiseRate = CurrentRiseRateLimit;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    currentRiseRate = CurrentRiseRateStep;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetOffsetBetaRoundedCommand()
        {
            return StringTable.StringSlot149();
        }

        /// <summary>
        /// Writes the currentMode and primaryMode pair. Selecting StringSlot18/11 or
        /// StringSlot19/20 stores the caller's spelling in currentMode and resets primaryMode to
        /// StringSlot37. Selecting StringSlot37/12 stores StringSlot37 in currentMode and leaves
        /// primaryMode alone. After any successful call, at least one of the two fields holds
        /// StringSlot37.
        /// </summary>
        private M.ProcessResult SetPrimaryStatus(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot37() || command == StringTable.StringSlot12())
                {
                    // StringSlot12 is accepted as an alternative spelling, but StringSlot37 is
                    // what gets stored. The field therefore holds one spelling for this state.
                    currentMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot18() || command == StringTable.StringSlot11())
                {
                    currentMode = command;
                    primaryMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot19() || command == StringTable.StringSlot20())
                {
                    currentMode = command;
                    primaryMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetPrimaryStatusCommand()
        {
            return StringTable.StringSlot150();
        }

        /// <summary>
        /// Mirrors SetPendingCommandA but writes currentTriggerMode and register bit 12. It refuses
        /// "on" under the same four conditions, in the same order and with the same errors.
        /// </summary>
        private M.ProcessResult SetPendingCommandB(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot144() || command == StringTable.StringSlot12())
                {
                    // Turning off clears bit 12 with no interlock checks, and the caller's
                    // upper-cased spelling is kept as typed.
                    currentTriggerMode = command;
                    this.UpdateQuestionableRegister(false, 12);
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot38() || command == StringTable.StringSlot11())
                {
                    if (this.IsInternalResistanceOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot72());
                    }
                    else if (this.IsStepEnabled())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot145());
                    }
                    else if (this.IsSmoothingMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot73());
                    }
                    else if (this.IsConstantPowerOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot75());
                    }
                    else
                    {
                        currentTriggerMode = command;
                        // Like handler A, this changes the register only after every check has
                        // passed.
                        this.UpdateQuestionableRegister(true, 12);
                        return this.BuildProcessResult(null, null);
                    }
                }
                else if (command == StringTable.StringSlot39() || command == StringTable.StringSlot20())
                {
                    if (this.IsInternalResistanceOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot72());
                    }
                    else if (this.IsStepEnabled())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot145());
                    }
                    else if (this.IsSmoothingMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot73());
                    }
                    else if (this.IsConstantPowerOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot75());
                    }
                    else
                    {
                        currentTriggerMode = command;
                        this.UpdateQuestionableRegister(true, 12);
                        return this.BuildProcessResult(null, null);
                    }
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetPendingCommandBCommand()
        {
            return StringTable.StringSlot151();
        }

        /// <summary>
        /// The upper bound is MaxProgrammableVoltage() and the lower bound is MinProgrammableVoltage(). The same
        /// pairing is used by both keywords below, so the stored value stays consistent with the
        /// check.
        /// </summary>
        private M.ProcessResult SetSetpointX(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                // Numeric text is tried before the keywords. A value equal to either bound is
                // accepted, and anything outside them gets StringSlot87 with ProgrammingVoltage
                // left unchanged.
                if (double.TryParse(command, out value))
                {
                    if (value <= this.MaxProgrammableVoltage() && value >= this.MinProgrammableVoltage())
                    {
                        ProgrammingVoltage = value;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    ProgrammingVoltage = this.MaxProgrammableVoltage();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    ProgrammingVoltage = this.MinProgrammableVoltage();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetSetpointXCommand()
        {
            return StringTable.StringSlot152();
        }

        /// <summary>
        /// The voltage counterpart of the current-fall setter. It checks against
        /// VoltageFallRateStep and VoltageFallRateLimit inclusive and stores the negated result in
        /// balanceValue.
        /// </summary>
        private M.ProcessResult SetOffsetGamma(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= VoltageFallRateLimit && value >= VoltageFallRateStep)
                    {
                        // As in the current setters, rounding follows the range check. A value
                        // within range is never rejected because of how it rounds.
                        balanceValue = -M.BaseModel.Round(value, 3);
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    balanceValue = -VoltageFallRateLimit;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    balanceValue = -VoltageFallRateStep;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetOffsetGammaCommand()
        {
            return StringTable.StringSlot153();
        }

        /// <summary>
        /// The voltage-rise setter. It checks against VoltageRiseRateStep and VoltageRiseRateLimit
        /// inclusive and stores the positive value in levelValue.
        /// </summary>
        private M.ProcessResult SetOffsetDelta(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= VoltageRiseRateLimit && value >= VoltageRiseRateStep)
                    {
                        levelValue = M.BaseModel.Round(value, 3);
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    levelValue = VoltageRiseRateLimit;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    levelValue = VoltageRiseRateStep;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetOffsetDeltaCommand()
        {
            return StringTable.StringSlot154();
        }

        /// <summary>
        /// The mirror of SetPrimaryStatus with the two fields swapped. Selecting StringSlot18/11 or
        /// StringSlot19/20 stores the caller's spelling in primaryMode and resets currentMode to
        /// StringSlot37, so the two handlers never leave both fields set to non-StringSlot37
        /// values.
        /// </summary>
        private M.ProcessResult SetSecondaryStatus(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot37() || command == StringTable.StringSlot12())
                {
                    primaryMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot18() || command == StringTable.StringSlot11())
                {
                    primaryMode = command;
                    currentMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot19() || command == StringTable.StringSlot20())
                {
                    primaryMode = command;
                    currentMode = StringTable.StringSlot37();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetSecondaryStatusCommand()
        {
            return StringTable.StringSlot155();
        }

        /// <summary>
        /// Stores OvpLimit. The upper bound comes from TopValue() and the lower bound from
        /// ScaledCeiling(), both inclusive. The keywords store exactly those two bounds, so the
        /// stored value always satisfies the same check.
        /// </summary>
        private M.ProcessResult SetLevel(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= this.TopValue() && value >= ScaledCeiling())
                    {
                        OvpLimit = value;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    OvpLimit = this.TopValue();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    OvpLimit = ScaledCeiling();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetLevelCommand()
        {
            return StringTable.StringSlot156();
        }

        /// <summary>
        /// Stores UvpDelay within a fixed range of 0.1 to 25.5 inclusive. For example, "30" gets
        /// StringSlot87, "0.1" is stored as is, and the keywords store the ends 25.5 and 0.1.
        /// </summary>
        private M.ProcessResult SetDuration(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= 25.5 && value >= 0.1)
                    {
                        UvpDelay = value;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    UvpDelay = 25.5;
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    UvpDelay = 0.1;
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetDurationCommand()
        {
            return StringTable.StringSlot157();
        }

        /// <summary>
        /// Turns the feature on or off through SetUvpEnabled with two spellings each. Unlike
        /// SetRunning2, no interlock is checked before enabling.
        /// </summary>
        private M.ProcessResult SetOn(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot13() || command == StringTable.StringSlot11())
                {
                    this.SetUvpEnabled(true);
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot14() || command == StringTable.StringSlot12())
                {
                    this.SetUvpEnabled(false);
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetOnCommand()
        {
            return StringTable.StringSlot158();
        }

        /// <summary>
        /// Stores UvpLimit. The upper bound is ScaledFloor() and the lower bound is StepValue(),
        /// both inclusive. The keywords store those same bounds.
        /// </summary>
        private M.ProcessResult SetSetpointY(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                double value;
                if (double.TryParse(command, out value))
                {
                    if (value <= ScaledFloor() && value >= this.StepValue())
                    {
                        UvpLimit = value;
                        return this.BuildProcessResult(null, null);
                    }
                    return this.BuildProcessResult(null, StringTable.StringSlot87());
                }
                else if (command == StringTable.StringSlot24())
                {
                    UvpLimit = ScaledFloor();
                    return this.BuildProcessResult(null, null);
                }
                else if (command == StringTable.StringSlot25())
                {
                    UvpLimit = this.StepValue();
                    return this.BuildProcessResult(null, null);
                }
                return this.BuildProcessResult(null, StringTable.StringSlot41());
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        public string SetSetpointYCommand()
        {
            return StringTable.StringSlot159();
        }

        /// <summary>
        /// Turns power on through SetPowerState only when none of four conditions holds. The order
        /// differs from the pending-command handlers: internal resistance, then smoothing, then
        /// secondary mode, then step. The first one that holds decides the error. Turning off is
        /// always accepted.
        /// </summary>
        private M.ProcessResult SetRunning2(string command)
        {
            if (!M.BaseModel.IsEmpty(command))
            {
                command = command.ToUpper();
                if (command == StringTable.StringSlot13() || command == StringTable.StringSlot11())
                {
                    if (this.IsInternalResistanceOn())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot72());
                    }
                    else if (this.IsSmoothingMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot73());
                    }
                    else if (this.IsSecondaryMode())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot74());
                    }
                    else if (this.IsStepEnabled())
                    {
                        return this.BuildProcessResult(null, StringTable.StringSlot145());
                    }
                    else
                    {
                        this.SetPowerState(true);
                        return this.BuildProcessResult(null, null);
                    }
                }
                else if (command == StringTable.StringSlot14() || command == StringTable.StringSlot12())
                {
                    // Switching off skips every check, so power can always be turned off whatever
                    // state the other features are in.
                    this.SetPowerState(false);
                    return this.BuildProcessResult(null, null);
                }
                else
                {
                    return this.BuildProcessResult(null, StringTable.StringSlot41());
                }
            }
            return this.BuildProcessResult(null, StringTable.StringSlot81());
        }

        /// <summary>
        /// Returns the keyword for this command set. Its name has no "2" even though the handler
        /// above is named SetRunning2.
        /// </summary>
        public string SetRunningCommand()
        {
            return StringTable.StringSlot160();
        }
    }
}
