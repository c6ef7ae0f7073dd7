/*
 * Most getters and setters here work through members declared in other parts of ChillerSimulator,
 * and a few work through fields declared here. A getter is matched to its setter by the backing
 * member, not by its name, so GetValueAk returns what SetProportionalGain stored. Output readings
 * are worked out on every call from Magnitude, RealComponent, ReactiveComponent, scale and
 * samples, each passed through RoundTo with 3. The series getters allocate a SampleCount-long
 * array of zeros on their first call and then keep it, so they can be read before anything is
 * written to them.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Curves
{
    /// <summary>
    /// The members of one channel that CommandHandler2 reads and writes: each setter stores what
    /// its command accepted, and the reader of the same setting returns it.
    /// </summary>
    internal partial class ChillerSimulator
    {
        /// <summary>
        /// These fields start at their type defaults, so a getter called before its setter returns
        /// 0 or false.
        /// </summary>
        private double proportionalGain;
        private double integralTime;
        private double derivativeTime;
        private double deadband;
        private double hysteresis;
        private double filterTime;
        private double averagingWindow;
        private double scaledValue;
        private double tenthValue;
        private double boundedValue;
        private int percent;
        private bool toggle;
        private bool toggleAlt;
        /// <summary>
        /// lockHeld is a plain flag: SetLockHeld and IsLockHeld only store it and read it, and do
        /// no locking of their own.
        /// </summary>
        private bool lockHeld;

        /// <summary>
        /// Sets or clears one bit of the status byte (Speed).
        /// </summary>
        public void SetStatusBit(bool on, int bit)
        {
            // bit is passed unchanged to SetBit or ClearBit, and the result replaces Speed. For
            // example, on=true with bit=2 stores SetBit(Speed, 2).
            Speed = on ? SetBit(Speed, bit) : ClearBit(Speed, bit);
        }

        /// <summary>
        /// The getter names do not follow the setter names: GetStatusChoice reads what
        /// SetControlMode wrote, GetReadout reads Parameter1 from SetCapacity, and GetIntReadoutAlt
        /// reads Count2 from SetStopDelay.
        /// </summary>
        public void SetControlMode(string value) => Text1 = value;
        public string GetStatusChoice() => Text1;
        public void SetCapacity(double value) => Parameter1 = value;
        public double GetReadout() => Parameter1;
        public void SetStartDelay(int value) => Count1 = value;
        public int GetIntReadout() => Count1;
        public void SetStopDelay(int value) => Count2 = value;
        public int GetIntReadoutAlt() => Count2;

        // Start, stop and reset requests are the three mutually exclusive selections.
        public void RequestStart(bool value) => PrimarySelected = value;
        public void RequestStop(bool value) => SecondarySelected = value;
        public void RequestReset(bool value) => TertiarySelected = value;
        /// <summary>
        /// IsFirstStateActive, IsSecondStateActive and IsThirdStateActive read back what
        /// RequestStart, RequestStop and RequestReset wrote, in that order.
        /// </summary>
        public bool IsFirstStateActive() => PrimarySelected;
        public bool IsSecondStateActive() => SecondarySelected;
        public bool IsThirdStateActive() => TertiarySelected;

        public void SetAngle(double value) => Parameter2 = value;
        public double GetAngle() => Parameter2;
        public void SetRampRate(double value) => Parameter3 = value;
        public double GetReadoutAlt() => Parameter3;
        public void SetSelection(string value) => Text2 = value;
        public string GetStringReadout() => Text2;
        public void SetSource(string value) => Text3 = value;
        public string GetStringReadoutAlt() => Text3;

        /// <summary>
        /// GetFlagAn, GetFlagAO and GetFlagAo differ only in letter case and read Switch1, Switch2
        /// and Switch3, matching SetAutoRestart, SetLoggingEnabled and SetRemoteEnabled.
        /// </summary>
        public void SetAutoRestart(bool value) => Switch1 = value;
        public bool GetFlagAn() => Switch1;
        public void SetLoggingEnabled(bool value) => Switch2 = value;
        public bool GetFlagAO() => Switch2;
        public void SetRemoteEnabled(bool value) => Switch3 = value;
        public bool GetFlagAo() => Switch3;

        /// <summary>
        /// GetValueAk reads proportionalGain and GetValueAK reads integralTime; these two names
        /// differ only in case, so check the backing field before using either one.
        /// </summary>
        public void SetProportionalGain(double value) => proportionalGain = value;
        public double GetValueAk() => proportionalGain;
        public void SetIntegralTime(double value) => integralTime = value;
        public double GetValueAK() => integralTime;
        public void SetDerivativeTime(double value) => derivativeTime = value;
        public double GetValueAl() => derivativeTime;
        public void SetDeadband(double value) => deadband = value;
        public double GetValueAL() => deadband;
        public void SetHysteresis(double value) => hysteresis = value;
        public double GetValueAN() => hysteresis;
        public void SetFilterTime(double value) => filterTime = value;
        public double GetValueAm() => filterTime;
        public void SetAveragingWindow(double value) => averagingWindow = value;
        public double GetValueAi() => averagingWindow;

        /// <summary>
        /// Text4 to Text9 each back one choice. GetModeSelectionZ reads Text5 and GetStatusX reads
        /// Text9, so renaming a getter must follow its backing member.
        /// </summary>
        public void SetModeChoice(string value) => Text4 = value;
        public string GetModeSelection() => Text4;
        public void SetModeChoiceUpper(string value) => Text5 = value;
        public string GetModeSelectionZ() => Text5;
        public void SetStateChoice(string value) => Text6 = value;
        public string GetModeSelectionY() => Text6;
        public void SetPolarityChoice(string value) => Text7 = value;
        public string GetModeSelectionAj() => Text7;
        public void SetLevelChoice(string value) => Text8 = value;
        public string GetStatusY() => Text8;
        public void SetRangeChoice(string value) => Text9 = value;
        public string GetStatusX() => Text9;
        public void SetToggle(bool value) => toggle = value;
        public void SetToggleAlt(bool value) => toggleAlt = value;

        // The four limits of the output: the upper and lower peak around the reactive part, and
        // the upper and lower magnitude; CanRaise, CanLower, CanStepUp and CanStepDown check
        // against them.
        public void SetDoubleRange(double value) => ReactiveHigh = value;
        /// <summary>
        /// GetValueAg reads ReactiveHigh, while GetValueAgAlt reads ApparentLow, not ReactiveLow;
        /// GetValueAh is the getter that returns ReactiveLow.
        /// </summary>
        public double GetValueAg() => ReactiveHigh;
        public void SetDoubleRangeAlt(double value) => ReactiveLow = value;
        public double GetValueAh() => ReactiveLow;
        public void SetValidatedValue(double value) => ApparentHigh = value;
        public double GetValueAf() => ApparentHigh;
        public void SetCheckedValue(double value) => ApparentLow = value;
        public double GetValueAgAlt() => ApparentLow;

        public void SetScaledValue(double value) => scaledValue = value;
        public double GetFixedLimitValue() => scaledValue;
        public void SetTenthValue(double value) => tenthValue = value;
        public double GetFixedRangeValue() => tenthValue;
        public void SetPercent(int value) => percent = value;
        /// <summary>
        /// The int percent widens to double on return, so SetPercent(45) is read back as 45.0.
        /// </summary>
        public double GetValueW() => percent;
        public void SetBoundedValue(double value) => boundedValue = value;
        public double GetValueAd() => boundedValue;
        /// <summary>
        /// These getters read apparentUpper and apparentLower, which differ in name from
        /// ApparentHigh and ApparentLow. No setter in this part writes them.
        /// </summary>
        public double GetEstimatedLoad() => apparentUpper;
        public double GetEstimatedPower() => apparentLower;

        // The programmed real and reactive parts.
        public double GetPairValue() => RealComponent;
        /// <summary>
        /// These return RealComponent and ReactiveComponent as stored, without the RoundTo applied
        /// in GetSecondValue and GetThirdValue.
        /// </summary>
        public double GetPairValueAlt() => ReactiveComponent;

        public bool IsLockHeld() => lockHeld;
        public void SetLockHeld(bool value) => lockHeld = value;

        /// <summary>
        /// None of UnitName, LocationName or RetryCount has a setter in this part.
        /// </summary>
        public string GetPrimaryAddress() => UnitName;
        public string GetAddressAc() => LocationName;
        public int GetCounterAd() => RetryCount;

        // Readings of the output. Without a load attached, only the voltage side is nonzero.
        public double GetFirstValue() => RoundTo(Magnitude, 3);
        public double GetSecondValue() => RoundTo(RealComponent, 3);
        public double GetThirdValue() => RoundTo(ReactiveComponent, 3);
        /// <summary>
        /// As an example, with ReactiveComponent 2, scale 1.5 and a largest sample of 0.8, the
        /// value is 2 + 1.2 = 3.2 before RoundTo. GetFifthValue does the same with the smallest
        /// sample.
        /// </summary>
        public double GetFourthValue() => RoundTo(ReactiveComponent + scale * MaxOf(samples), 3);
        public double GetFifthValue() => RoundTo(ReactiveComponent + scale * MinOf(samples), 3);
        /// <summary>
        /// GetSixthValue through GetTotal return Reading6 to Reading17 as stored, without RoundTo.
        /// </summary>
        public double GetSixthValue() => Reading6;
        public double GetSeventhValue() => Reading7;
        public double GetEighthValue() => Reading8;
        public double GetNinthValue() => Reading9;
        public double GetTenthValue() => Reading10;
        public double GetEleventhValue() => Reading11;
        public double GetOValue() => Reading12;
        public double GetOValueSimple() => Reading13;
        public double GetElapsed() => Reading14;
        public double GetDuration() => Reading15;
        public double GetCount() => Reading16;
        public double GetTotal() => Reading17;
        /// <summary>
        /// GetOffset reads Accumulator and GetStart reads reserveA.
        /// </summary>
        public double GetOffset() => Accumulator;
        public double GetStart() => reserveA;
        /// <summary>
        /// On the first call reserveSeries is null, so a new array of SampleCount zeros is stored
        /// and returned. Later calls return that same array until reserveSeries is reassigned.
        /// </summary>
        public IEnumerable<double> GetPoints() => reserveSeries ?? (reserveSeries = new double[SampleCount]);

        /// <summary>
        /// The output waveform: the sample window scaled to the real part, plus the reactive part.
        /// </summary>
        public IEnumerable<double> GetSampleWindow() => samples.Select(value => RoundTo(value * scale + ReactiveComponent, 3));
        public IEnumerable<double> GetAverageSamples() => PrimarySamples;
        /// <summary>
        /// Each series getter keeps its own array: GetSeriesM allocates Series1 at most once, and
        /// the same holds for GetSeriesN through GetSeriesQn with Series2 through Series7. A
        /// SampleCount of 0 gives an empty sequence.
        /// </summary>
        public IEnumerable<double> GetSeriesM() => Series1 ?? (Series1 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesN() => Series2 ?? (Series2 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesNn() => Series3 ?? (Series3 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesP() => Series4 ?? (Series4 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesPn() => Series5 ?? (Series5 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesQ() => Series6 ?? (Series6 = new double[SampleCount]);
        public IEnumerable<double> GetSeriesQn() => Series7 ?? (Series7 = new double[SampleCount]);
    }
}
