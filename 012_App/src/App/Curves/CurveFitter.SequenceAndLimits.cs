/*
 * Chooses the value and time point lists for a sequence from the current mode settings, pairs them
 * into SequenceData and starts it with an interpolate or indexed flag. The chosen lists go through
 * PadShorter and then PadLonger before use. Small helpers then derive programmable voltage and
 * current bounds and test state and mode strings against localized slots.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace App.Curves
{
    internal partial class CurveFitter : ErrorAwareModel
    {
        /// <summary>
        /// primaryMode is tested first, and currentMode only when primaryMode matches none of its
        /// four slots. Slots 18 and 11 set indexed; slots 19 and 20 set interpolate. Returns true
        /// only after StartSequence has been called.
        /// </summary>
        private bool TryStartSequence()
        {
            // These stay null when no branch matches or either point list is null, so the method
            // returns false.
            IEnumerable<double> values = null, times = null;

            bool interpolate = false;
            bool indexed = false;

            if (primaryMode == Localization.StringTable.StringSlot18() || primaryMode == Localization.StringTable.StringSlot11())
            {
                if (ValuePoints != null && TimePoints != null)
                {
                    // ValuePoints is reassigned before PadLonger runs, so PadLonger sees the
                    // already padded values together with the 0.001 argument.
                    ValuePoints = this.PadShorter(ValuePoints, TimePoints);
                    TimePoints = this.PadLonger(ValuePoints, TimePoints, 0.001);
                    values = ValuePoints;
                    times = TimePoints;
                    indexed = true;
                }
            }
            else if (primaryMode == Localization.StringTable.StringSlot19() || primaryMode == Localization.StringTable.StringSlot20())
            {
                if (ValuePoints != null && TimePoints != null)
                {
                    ValuePoints = this.PadShorter(ValuePoints, TimePoints);
                    TimePoints = this.PadLonger(ValuePoints, TimePoints, 0.001);
                    values = ValuePoints;
                    times = TimePoints;
                    interpolate = true;
                }
            }
            else if (currentMode == Localization.StringTable.StringSlot18() || currentMode == Localization.StringTable.StringSlot11())
            {
                if (ValuePoints != null && TimePoints != null)
                {
                    ValuePoints = this.PadShorter(ValuePoints, TimePoints);
                    TimePoints = this.PadLonger(ValuePoints, TimePoints, 0.001);
                    values = ValuePoints;
                    times = TimePoints;
                    indexed = true;
                }
            }
            else if (currentMode == Localization.StringTable.StringSlot19() || currentMode == Localization.StringTable.StringSlot20())
            {
                if (ValuePoints != null && TimePoints != null)
                {
                    ValuePoints = this.PadShorter(ValuePoints, TimePoints);
                    TimePoints = this.PadLonger(ValuePoints, TimePoints, 0.001);
                    values = ValuePoints;
                    times = TimePoints;
                    interpolate = true;
                }

            }

            // Cleared before any check, so the runner is null even when the method returns false.
            this.activeSequenceRunner = null;

            // The counts must match because BuildSequenceData reads times by the same index it
            // uses for values.
            if (values != null && times != null
                && times.Count() == values.Count())
            {
                // Step mode is on only when StepMode equals slot 17. Counter is passed through
                // unchanged.
                SequenceData data = this.BuildSequenceData(values, times, StepMode == Localization.StringTable.StringSlot17(), Counter);

                if (data != null)
                {
                    this.StartSequence(data, interpolate, indexed);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds point s from ds[s] as the first ValuePoint argument and ss[s] as the second. The
        /// loop length comes from ss, and empty input gives a sequence with no points.
        /// </summary>
        private SequenceData BuildSequenceData(IEnumerable<double> ss, IEnumerable<double> ds, bool stepMode, int counter)
        {
            List<ValuePoint> ms = new List<ValuePoint>();

            int count = ss.Count();
            for (int s = 0; s < count; s++)
            {
                double d = ds.ElementAt(s);
                double s1 = ss.ElementAt(s);
                ms.Add(new ValuePoint(d, s1));
            }
            return new SequenceData(ms, stepMode, counter);
        }
        /// <summary>
        /// The lower of the OVP limit and MaxVoltage. For example, OvpLimit 30 with MaxVoltage 32
        /// gives 30.
        /// </summary>
        private double MaxProgrammableVoltage() => System.Math.Min(this.OvpLimit, this.MaxVoltage);
        private double MaxProgrammableCurrent() => this.MaxCurrent;
        /// <summary>
        /// The higher of UvpLimit and minFloor. For example, UvpLimit 0.5 with minFloor 0 gives
        /// 0.5.
        /// </summary>
        private double MinProgrammableVoltage() => System.Math.Max(this.UvpLimit, this.minFloor);
        private double MinProgrammableCurrent() => this.baseLevel;
        /// <summary>
        /// If UpperVoltageMargin were 1.1 and ProgrammingVoltage 10, this would give min(11,
        /// TableVoltageStep), rounded with precision argument 3.
        /// </summary>
        private double ScaledCeiling() => VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(System.Math.Min(this.ProgrammingVoltage * UpperVoltageMargin, this.TableVoltageStep), 3);
        private double TopValue() => this.MaxOvp;
        private double StepValue() => this.minOvp;
        /// <summary>
        /// Divides by the margin where ScaledCeiling multiplies, and applies no rounding.
        /// </summary>
        private double ScaledFloor() => System.Math.Max(this.TableVoltageLimit, this.ProgrammingVoltage / UpperVoltageMargin);
        private bool IsConstantPowerOn() => this.GetPowerState();
        private bool IsStepEnabled() => this.GetStepEnabled();
        private bool IsInternalResistanceOn() => this.InternalResistanceState;
        /// <summary>
        /// True when displayMode matches any of slots 21, 11, 22 or 20.
        /// </summary>
        private bool IsSmoothingMode() => this.displayMode == Localization.StringTable.StringSlot21() || this.displayMode == Localization.StringTable.StringSlot11() || this.displayMode == Localization.StringTable.StringSlot22() || this.displayMode == Localization.StringTable.StringSlot20();

        /// <summary>
        /// True if either currentTriggerMode or fallbackMode matches any of slots 38, 11, 39 or 20.
        /// </summary>
        private bool IsSecondaryMode() => this.currentTriggerMode == Localization.StringTable.StringSlot38() || this.currentTriggerMode == Localization.StringTable.StringSlot11() || this.currentTriggerMode == Localization.StringTable.StringSlot39() || this.currentTriggerMode == Localization.StringTable.StringSlot20() ||
            this.fallbackMode == Localization.StringTable.StringSlot38() || this.fallbackMode == Localization.StringTable.StringSlot11() || this.fallbackMode == Localization.StringTable.StringSlot39() || this.fallbackMode == Localization.StringTable.StringSlot20();
    }
}
