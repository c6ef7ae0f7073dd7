/*
 * Simulates one numbered channel by keeping unsigned status words and a set of numeric readings
 * whose setters keep them consistent with each other. Bit helpers and property setters spread each
 * change across related words: a low- or high-stage change updates the speed word, and a pump
 * change also flips a low-stage bit. Two components, real and reactive, combine into a magnitude,
 * and fixed ratings widened or narrowed by a 5% margin give the bounds that the
 * CanRaise/CanLower/CanStep checks test against. Those checks also scale a loaded sample window to
 * the real component to see whether its peaks fit between ReactiveLow and ReactiveHigh. Start runs
 * a 20 ms thread-pool timer whose ticks ramp private working values toward the public targets
 * under a lock, and Stop halts and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Communications.Simulator.Models.AC;
using RegionManager = VirtualControlPanel.Communications.Simulator.Models.AC.RegionManager;

namespace App.Curves
{
    internal partial class ChillerSimulator
    {
        /// <summary>
        /// Supplies the bit positions used below, so the flag layout is defined by this code book
        /// and not by literal numbers here.
        /// </summary>
        private CodeBook bitIndex = new CodeBook();

        public uint StatusFlags;

        public bool IsPowered;

        public string ModelName;

        public double SupplyTemperature;

        public string SerialNumber;

        public double ReturnTemperature;

        public bool IsAlarmed;

        public string DisplayLabel;

        public string Manufacturer;

        public bool IsEnabled;

        public string FirmwareVersion;

        public string StatusText;

        public string ErrorText;

        public bool IsHeating;

        public bool IsCooling;

        public bool IsFanOn;

        public bool IsPumpOn;

        public double SetpointHigh;

        public double SetpointLow;

        public string UnitName;

        public string LocationName;

        public uint ModeBits;

        /// <summary>
        /// Mask tested against each value written to Mode: any overlap sets a speed bit, no overlap
        /// clears it.
        /// </summary>
        public uint ActiveMask;

        public uint Mode2;

        public bool IsActive;

        public bool IsReady;

        /// <summary>
        /// Backing word for Speed, and it should be written through that property so the extra bit
        /// it forces is kept.
        /// </summary>
        public uint SpeedBits;

        public uint LowStageBits;

        /// <summary>
        /// Only low-stage bits that are also present in this mask are copied into HighStageBits
        /// when a stage turns on.
        /// </summary>
        public uint LowStageMask;

        public uint HighStageBits;

        public uint CompressorBits;

        /// <summary>
        /// Plays the same gating role for PumpBits that LowStageMask plays for HighStageBits.
        /// </summary>
        public uint CompressorMask;

        public uint PumpBits;

        public uint PumpMask;

        public bool IsDefrosting;

        public double MinTemperature;

        public double MaxTemperature;

        public double TargetTemperature;

        public bool IsOverride;

        public bool IsLocked;

        public bool IsAutoMode;

        public string AlarmCode;

        public bool IsWarning;

        public int RetryCount;

        public bool IsFault;

        public string FaultText;

        public double Pressure;

        public string Remark;

        public bool IsAvailable;

        public int Priority;

        public double Humidity;

        public int Stage;

        public bool IsCalibrated;

        public int TimerTicks;

        public double Flow;

        public int Sequence;

        public bool IsLinked;

        public bool IsSimulated;

        public bool IsRecording;

        public bool IsDirty;

        public bool IsConnected;

        public bool IsMaintenance;

        public bool IsBypassed;

        public string Title;

        public string Notes;

        public string Tag;

        public string Label;

        public RegionManager Region;

        public PollingTimer Controls;

        public uint ChannelNumber { get; private set; }

        /// <summary>
        /// Window length that IsFullWindow requires exactly, and also the length of the zero-filled
        /// arrays created at construction.
        /// </summary>
        private const int SampleCount = 4096;

        /// <summary>
        /// Five-percent factor: multiplying widens a positive bound, dividing narrows it, and
        /// InitializeLimits applies it once or twice.
        /// </summary>
        private const double Margin = 1.05;

        /// <summary>
        /// Lock object for OnTimerTick, because thread-pool timer callbacks can overlap when one
        /// runs longer than the period.
        /// </summary>
        private object syncRoot;

        public double[] PrimarySamples { get; private set; } = new double[SampleCount];

        public double[] SecondarySamples { get; private set; } = new double[SampleCount];

        public double Reading1 { get; private set; }

        public double Reading2 { get; private set; }

        public double Reading3 { get; private set; }

        public double Accumulator { get; private set; }

        public double Reading4 { get; private set; }

        public double[] Series1 { get; private set; }

        public double[] Series2 { get; private set; }

        public double[] Series3 { get; private set; }

        public double Reading5 { get; private set; }

        public double Reading6 { get; private set; }

        public double Reading7 { get; private set; }

        public double Reading8 { get; private set; }

        public double Reading9 { get; private set; }

        public double Reading10 { get; private set; }

        public double Reading11 { get; private set; }

        public double Reading12 { get; private set; }

        public double Reading13 { get; private set; }

        public double Reading14 { get; private set; }

        public double[] Series4 { get; private set; }

        public double Reading15 { get; private set; }

        public double[] Series5 { get; private set; }

        public double[] Series6 { get; private set; }

        public double Reading16 { get; private set; }

        public double Reading17 { get; private set; }

        public double[] Series7 { get; private set; }

        public double[] Series8 { get; private set; }

        public double[] Series9 { get; private set; }

        public double[] Series10 { get; private set; }

        private double reserveA;

        private double reserveB;

        /// <summary>
        /// Cached RMS of the window last passed to LoadSamples; it stays 0 until then, so ratios
        /// computed from it are infinite or NaN under IEEE division.
        /// </summary>
        private double sampleRms;

        public double RangeLimit { get; private set; }

        public double NominalLimit { get; private set; }

        public double ApparentLimit { get; private set; }

        public double CapacityLimit { get; private set; }

        public double Magnitude { get; private set; }

        public double RealComponent { get; set; }

        public double ReactiveComponent { get; set; }

        public double Parameter1 { get; set; }

        public bool Switch1 { get; set; }

        public double Parameter2 { get; set; }

        public double Parameter3 { get; set; }

        public bool Switch2 { get; set; }

        public double Parameter4 { get; set; }

        public string Text1 { get; set; }

        public string Text2 { get; set; }

        public string Text3 { get; set; }

        public string Text4 { get; set; }

        public string Text5 { get; set; }

        public double AppliedValue { get; set; }

        public string Text6 { get; set; }

        public int Count1 { get; set; }

        public int Count2 { get; set; }

        public string Text7 { get; set; }

        public bool Switch3 { get; set; }

        public int Count3 { get; set; }

        public double Parameter5 { get; set; }

        private bool primarySelected;

        private bool secondarySelected;

        private bool tertiarySelected;

        public double ApparentHigh { get; set; }

        public double ApparentLow { get; set; }

        public double ReactiveHigh { get; set; }

        public double ReactiveLow { get; set; }

        public double SupplyValue { get; set; }

        public string Text8 { get; set; }

        public double SetpointTarget { get; set; }

        public string Text9 { get; set; }

        public string Text10 { get; set; }

        public double LowLimit { get; set; }

        public double HighLimit { get; set; }

        public double RiseRate { get; set; }

        public double FallRate { get; set; }

        public double Bias { get; set; }

        public double TargetRiseRate { get; set; }

        public double TargetFallRate { get; set; }

        public bool RampReactive { get; set; }

        public bool RampReal { get; set; }

        public bool RampTarget { get; set; }

        private const int StageCount = 3;

        private double reactiveUpper;

        private double reactiveLower;

        private double ceilingCap;

        private double floorCap;

        private double apparentUpper;

        private double apparentLower;

        private double maxCapacity;

        private double minCapacity;

        private double peakLimit;

        private double troughLimit;

        private double floorLimit;

        private double supplyLimit;

        private double squaredLimit;

        private double negSquaredLimit;

        /// <summary>
        /// Ratio of the real component to the sample RMS, recomputed by UpdateMagnitude.
        /// </summary>
        private double scale;

        private double currentScale;

        /// <summary>
        /// Working values that OnTimerTick moves step by step toward RealComponent,
        /// ReactiveComponent and SetpointTarget.
        /// </summary>
        private double currentReal;

        private double currentReactive;

        private double currentMagnitude;

        private double currentApplied;

        private double currentTarget;

        private double[] samples = new double[SampleCount];

        private double[] reserveSeries;

        /// <summary>
        /// Held so StopTimer can halt and dispose it, and set back to null afterwards.
        /// </summary>
        private System.Threading.Timer timer;

        /// <summary>
        /// The lock object is created before any timer exists, so the first tick always finds it,
        /// and the limits are fixed here from constant ratings.
        /// </summary>
        public ChillerSimulator(uint channelNumber)
        {
            ChannelNumber = channelNumber;
            syncRoot = new object();
            InitializeLimits();
        }

        private static uint SetBit(uint value, int bit)
        {
            return value | 1u << bit;
        }

        /// <summary>
        /// ORs in the bit only when the mask also has it, and never clears it: with mask 0b0100,
        /// bit 2 is copied and bit 1 is left as it was.
        /// </summary>
        private static uint CopyBit(uint value, uint mask, int bit)
        {
            if ((mask & 1u << bit) != 0u)
            {
                return value | 1u << bit;
            }
            return value;
        }

        private static uint ClearBit(uint value, int bit)
        {
            return value & ~(1u << bit);
        }

        /// <summary>
        /// Writing Mode stores the word and then sets or clears Code5 in Speed, depending on
        /// whether the new word shares any bit with ActiveMask.
        /// </summary>
        public uint Mode
        {
            get { return Mode2; }
            set
            {
                Mode2 = value;
                if ((value & ActiveMask) != 0u)
                {
                    Speed = SetBit(Speed, bitIndex.Addresses.Code5);
                }
                else
                {
                    Speed = ClearBit(Speed, bitIndex.Addresses.Code5);
                }
            }
        }

        /// <summary>
        /// The low-stage bit is changed before IsActive, so the speed word is already updated by
        /// the time the flag reads true.
        /// </summary>
        public bool Running
        {
            get { return IsActive; }
            set
            {
                if (value)
                {
                    SetLowStage(true, bitIndex.Channels.Code1);
                }
                else
                {
                    SetLowStage(false, bitIndex.Channels.Code1);
                }
                IsActive = value;
            }
        }

        /// <summary>
        /// Any nonzero write also forces Code6 on, and the clear calls elsewhere in this class
        /// never touch Code6. Once another bit is set, Code6 therefore stays on until 0 is written
        /// directly.
        /// </summary>
        public uint Speed
        {
            get { return SpeedBits; }
            set
            {
                SpeedBits = value;
                if (SpeedBits != 0u)
                {
                    SpeedBits = SetBit(SpeedBits, bitIndex.Addresses.Code6);
                }
            }
        }

        /// <summary>
        /// Setting one selection true sets the other two false through their setters. Recursion
        /// stops because those nested writes are false and skip the branch, so at most one
        /// selection is true, though all three may be false.
        /// </summary>
        public bool PrimarySelected
        {
            get { return primarySelected; }
            set
            {
                primarySelected = value;
                if (value)
                {
                    SecondarySelected = false;
                    TertiarySelected = false;
                }
            }
        }

        public bool SecondarySelected
        {
            get { return secondarySelected; }
            set
            {
                secondarySelected = value;
                if (value)
                {
                    PrimarySelected = false;
                    TertiarySelected = false;
                }
            }
        }

        public bool TertiarySelected
        {
            get { return tertiarySelected; }
            set
            {
                tertiarySelected = value;
                if (value)
                {
                    PrimarySelected = false;
                    SecondarySelected = false;
                }
            }
        }

        /// <summary>
        /// With Margin 1.05: maxCapacity 31.5, reactive bounds ±525, apparentUpper 367.5, peakLimit
        /// 350×1.1025 = 385.875, supplyLimit about 333.33, and squared limits ±551.25.
        /// </summary>
        private void InitializeLimits()
        {
            RangeLimit = 500d;
            NominalLimit = 350d;
            ApparentLimit = 350d;
            CapacityLimit = 30d;
            maxCapacity = CapacityLimit * Margin;
            minCapacity = 0d;
            reactiveUpper = RangeLimit * Margin;
            reactiveLower = -RangeLimit * Margin;
            apparentUpper = ApparentLimit * Margin;
            apparentLower = 0d;
            // The Ceiling and floor caps reuse the apparent window, so GetCeiling never exceeds
            // 367.5 and GetFloor never goes below 0.
            ceilingCap = apparentUpper;
            floorCap = apparentLower;
            peakLimit = ApparentLimit * Margin * Margin;
            troughLimit = 0d;
            supplyLimit = ApparentLimit / Margin;
            floorLimit = 0d;
            squaredLimit = RangeLimit * Margin * Margin;
            negSquaredLimit = -RangeLimit * Margin * Margin;
        }

        protected static double RoundTo(double value, int digits)
        {
            return Math.Round(value, digits);
        }

        private static double Square(double value)
        {
            return Math.Pow(value, 2d);
        }

        private static double SquareRoot(double value)
        {
            return Math.Sqrt(value);
        }

        private static double Hypotenuse(double first, double second = 0d)
        {
            return SquareRoot(Square(first) + Square(second));
        }

        /// <summary>
        /// Returns the other leg of a right triangle, for example Cathetus(350, 210) = √(122500 −
        /// 44100) = 280. It gives NaN when the side is larger in magnitude than the hypotenuse.
        /// </summary>
        private static double Cathetus(double hypotenuse, double side)
        {
            return SquareRoot(Square(hypotenuse) - Square(side));
        }

        /// <summary>
        /// Square root of the mean of squares, and the sequence is enumerated twice. For {1, −1, 1,
        /// −1} it returns 1, and for an empty sequence 0/0 gives NaN.
        /// </summary>
        private static double Rms(IEnumerable<double> values)
        {
            double sum = 0d;
            foreach (double value in values)
            {
                sum += Math.Pow(value, 2d);
            }
            return Math.Sqrt(sum / values.Count());
        }

        private double Ratio(double numerator, double denominator)
        {
            return numerator / denominator;
        }

        /// <summary>
        /// Both the magnitude and the scale are refreshed whenever either component is written
        /// through its setter method.
        /// </summary>
        private void UpdateMagnitude()
        {
            Magnitude = Hypotenuse(RealComponent, ReactiveComponent);
            scale = Ratio(RealComponent, sampleRms);
        }

        private void StoreAppliedValue(double value)
        {
            AppliedValue = value;
        }

        /// <summary>
        /// Despite the method name, the value becomes the reactive component, and the magnitude and
        /// scale are recomputed from it.
        /// </summary>
        public void SetTemperature(double value)
        {
            ReactiveComponent = value;
            UpdateMagnitude();
        }

        /// <summary>
        /// Despite the method name, the value becomes the real component, which feeds the
        /// magnitude, the scale and the reactive bounds.
        /// </summary>
        public void SetPressure(double value)
        {
            RealComponent = value;
            UpdateMagnitude();
        }

        /// <summary>
        /// Replaces the window with a new array and caches its RMS, so later UpdateMagnitude and
        /// timer ticks scale against this window.
        /// </summary>
        public void LoadSamples(IEnumerable<double> values)
        {
            samples = values.ToArray();
            sampleRms = Rms(samples);
        }

        /// <summary>
        /// Stores the value that OnTimerTick copies into currentApplied on every tick, without
        /// ramping it.
        /// </summary>
        public void ApplyHumidity(double value)
        {
            StoreAppliedValue(value);
        }

        public void SetSupply(double value)
        {
            SupplyValue = value;
        }

        public void SetSetpointHigh(double value)
        {
            SetpointTarget = value;
        }

        /// <summary>
        /// Sets the per-tick rise rate for the real and reactive ramps.
        /// </summary>
        public void SetOffset(double value)
        {
            RiseRate = value;
        }

        /// <summary>
        /// Sets the fall rate for the real and reactive ramps, which StepToward adds as is, so its
        /// sign matters when a value moves down.
        /// </summary>
        public void SetDelay(double value)
        {
            FallRate = value;
        }

        public void SetLowLimit(double value)
        {
            LowLimit = value;
        }

        public void SetHighLimit(double value)
        {
            HighLimit = value;
        }

        public void SetBias(double value)
        {
            Bias = value;
        }

        /// <summary>
        /// Sets the rise rate used only by the SetpointTarget ramp.
        /// </summary>
        public void SetGain(double value)
        {
            TargetRiseRate = value;
        }

        /// <summary>
        /// Sets the fall rate used only by the SetpointTarget ramp.
        /// </summary>
        public void SetCeiling(double value)
        {
            TargetFallRate = value;
        }

        public void ResetAccumulator()
        {
            Accumulator = 0d;
        }

        /// <summary>
        /// Takes the smallest of ReactiveHigh/1.05, 525 and the reactive room left under the 350
        /// rating. With ReactiveHigh 420 and real 210 that is min(400, 525, 280) = 280. When |real|
        /// &gt; 350 the room is NaN, and Math.Min returns NaN.
        /// </summary>
        public double GetUpperBound()
        {
            double limit = Math.Min(GetDerivative() / Margin, reactiveUpper);
            double available = Cathetus(ApparentLimit, RealComponent);
            return Math.Min(limit, available);
        }

        /// <summary>
        /// This is the mirror of GetUpperBound. With ReactiveLow −420 and real 210 it gives
        /// max(−400, −525, −280) = −280.
        /// </summary>
        public double GetLowerBound()
        {
            double limit = Math.Max(GetDerivativeLimit() / Margin, reactiveLower);
            double available = -Cathetus(ApparentLimit, RealComponent);
            return Math.Max(limit, available);
        }

        /// <summary>
        /// Takes the real room left under ApparentHigh/1.05 for the current reactive part. With
        /// ApparentHigh 367.5 and reactive 100 that is √(350² − 100²) ≈ 335.4, which is below the
        /// 367.5 cap.
        /// </summary>
        public double GetCeiling()
        {
            double value = Cathetus(GetError() / Margin, ReactiveComponent);
            return Math.Min(value, ceilingCap);
        }

        /// <summary>
        /// Takes the real room under ApparentLow×1.05, raised to at least 0. A NaN from Cathetus
        /// passes through Math.Max, which makes any CanLower comparison false.
        /// </summary>
        public double GetFloor()
        {
            double value = Cathetus(GetTargetLevel() * Margin, ReactiveComponent);
            return Math.Max(value, floorCap);
        }

        public double GetMaxCapacity()
        {
            return maxCapacity;
        }

        public double GetMinCapacity()
        {
            return minCapacity;
        }

        /// <summary>
        /// Seeds the result from the first element, so an empty sequence throws from ElementAt
        /// instead of returning a value.
        /// </summary>
        private double MaxOf(IEnumerable<double> values)
        {
            double result = values.ElementAt(0);
            foreach (double value in values)
            {
                if (result < value)
                {
                    result = value;
                }
            }
            return result;
        }

        private double MinOf(IEnumerable<double> values)
        {
            double result = values.ElementAt(0);
            foreach (double value in values)
            {
                if (result > value)
                {
                    result = value;
                }
            }
            return result;
        }

        public double GetPeakLimit()
        {
            return peakLimit;
        }

        public double GetTroughLimit()
        {
            return troughLimit;
        }

        /// <summary>
        /// ApparentHigh must lie within [0, 385.875] and the candidate must exceed the magnitude by
        /// more than 5% before the current real and reactive pair is tested against the window.
        /// </summary>
        public bool CanStepUp(double value)
        {
            if (ApparentHigh <= GetPeakLimit() && ApparentHigh >= GetTroughLimit() && Magnitude * Margin < value)
            {
                return FitsWindow(samples, RealComponent, ReactiveComponent, ReactiveHigh, ReactiveLow);
            }
            return false;
        }

        /// <summary>
        /// This is the downward counterpart: ApparentLow must be in range and the candidate below
        /// magnitude/1.05. The window test still uses the current components, not the candidate.
        /// </summary>
        public bool CanStepDown(double value)
        {
            if (ApparentLow <= GetPeakLimit() && ApparentLow >= GetTroughLimit() && Magnitude / Margin > value)
            {
                return FitsWindow(samples, RealComponent, ReactiveComponent, ReactiveHigh, ReactiveLow);
            }
            return false;
        }

        public double GetError()
        {
            return ApparentHigh;
        }

        public double GetSquaredLimit()
        {
            return squaredLimit;
        }

        /// <summary>
        /// Always returns the larger offset value, pushing away from zero when positive and toward
        /// zero when negative: 100 → 105, and −100 → about −95.24.
        /// </summary>
        public double GetUpperSetpoint()
        {
            if (ReactiveComponent >= 0d)
            {
                return ReactiveComponent * Margin;
            }
            return ReactiveComponent / Margin;
        }

        public double GetDerivative()
        {
            return ReactiveHigh;
        }

        public double GetNegSquaredLimit()
        {
            return negSquaredLimit;
        }

        /// <summary>
        /// Always returns the smaller offset value: 100 → about 95.24, and −100 → −105.
        /// </summary>
        public double GetLowerSetpoint()
        {
            if (ReactiveComponent >= 0d)
            {
                return ReactiveComponent / Margin;
            }
            return ReactiveComponent * Margin;
        }

        public double GetDerivativeLimit()
        {
            return ReactiveLow;
        }

        public double GetSupplyLimit()
        {
            return supplyLimit;
        }

        public double GetFloorLimit()
        {
            return floorLimit;
        }

        public double GetTargetLevel()
        {
            return ApparentLow;
        }

        /// <summary>
        /// Turning a stage on sets the compressor bit and copies it to PumpBits only if
        /// CompressorMask allows it. Turning it off clears both.
        /// </summary>
        public void SetStageFlag(bool on, int bit)
        {
            if (on)
            {
                CompressorBits = SetBit(CompressorBits, bit);
                PumpBits = CopyBit(PumpBits, CompressorMask, bit);
            }
            else
            {
                CompressorBits = ClearBit(CompressorBits, bit);
                PumpBits = ClearBit(PumpBits, bit);
            }
            // Code7 in Speed reflects whether any pump bit remains set, not just the bit changed
            // by this call.
            if (PumpBits != 0u)
            {
                Speed = SetBit(Speed, bitIndex.Addresses.Code7);
            }
            else
            {
                Speed = ClearBit(Speed, bitIndex.Addresses.Code7);
            }
            // This is inverted: while any pump bit is on, the Code2 low stage is turned off, and
            // once PumpBits is empty it is turned back on. That in turn updates Code3 in Speed.
            if (PumpBits != 0u)
            {
                SetLowStage(false, bitIndex.Channels.Code2);
            }
            else
            {
                SetLowStage(true, bitIndex.Channels.Code2);
            }
        }

        /// <summary>
        /// Each call recomputes the dependent bits, so after the third one Code7 is clear only if
        /// no other pump bits were set.
        /// </summary>
        public void TurnOffStages()
        {
            SetStageFlag(false, bitIndex.Offsets.Code9);
            SetStageFlag(false, bitIndex.Offsets.Code4);
            SetStageFlag(false, bitIndex.Offsets.Code3);
        }

        /// <summary>
        /// The high-stage bit follows the low one only where LowStageMask permits. Code3 in Speed
        /// then mirrors whether any high-stage bit is set.
        /// </summary>
        public void SetLowStage(bool on, int bit)
        {
            if (on)
            {
                LowStageBits = SetBit(LowStageBits, bit);
                HighStageBits = CopyBit(HighStageBits, LowStageMask, bit);
            }
            else
            {
                LowStageBits = ClearBit(LowStageBits, bit);
                HighStageBits = ClearBit(HighStageBits, bit);
            }
            if (HighStageBits != 0u)
            {
                Speed = SetBit(Speed, bitIndex.Addresses.Code3);
            }
            else
            {
                Speed = ClearBit(Speed, bitIndex.Addresses.Code3);
            }
        }

        public void Tick()
        {
        }

        /// <summary>
        /// Tests a candidate reactive value: it must sit between GetLowerBound and GetUpperBound,
        /// and the window scaled to the current real part must still fit once shifted by it.
        /// </summary>
        public bool CanRaise(double value)
        {
            if (value <= GetUpperBound() && value >= GetLowerBound())
            {
                return FitsWindow(samples, RealComponent, value, ReactiveHigh, ReactiveLow);
            }
            return false;
        }

        /// <summary>
        /// Tests a candidate real value, which changes the window's scale, against GetFloor and
        /// GetCeiling, while keeping the current reactive offset.
        /// </summary>
        public bool CanLower(double value)
        {
            if (value <= GetCeiling() && value >= GetFloor())
            {
                return FitsWindow(samples, value, ReactiveComponent, ReactiveHigh, ReactiveLow);
            }
            return false;
        }

        /// <summary>
        /// A null window or any length other than 4096 is rejected before scaling.
        /// </summary>
        public bool IsFullWindow(IEnumerable<double> values)
        {
            if (values != null && values.Count() == SampleCount)
            {
                return FitsWindow(values, RealComponent, ReactiveComponent, ReactiveHigh, ReactiveLow);
            }
            return false;
        }

        /// <summary>
        /// Scales the window so its RMS equals real, then shifts it by reactive and requires its
        /// peak ≤ upper and its trough ≥ lower. For a unit sine (RMS 0.7071, max 1, min −1) with
        /// real 100 and reactive 50, the gain is 141.42, so the peak is 191.42 and the trough is
        /// −91.42.
        /// </summary>
        private bool FitsWindow(IEnumerable<double> values, double real, double reactive, double upper, double lower)
        {
            double rms = Rms(values);
            double gain = Ratio(real, rms);
            double high = gain * MaxOf(values);
            double low = gain * MinOf(values);
            return reactive + high <= upper && reactive + low >= lower;
        }

        /// <summary>
        /// Each tick adds step × rate to the working values. Rates are added with their sign, so a
        /// falling value needs a negative FallRate: from 10 toward 5, a rate of −0.01 walks down by
        /// 1 per tick, while +0.01 jumps straight to 5. A rate of 0 leaves the value where it is.
        /// </summary>
        protected virtual void OnTimerTick(object state)
        {
            int step = 100;
            lock (syncRoot)
            {
                bool changed = false;
                if (RampReactive && currentReactive != ReactiveComponent)
                {
                    double rate = 0d;
                    if (currentReactive < ReactiveComponent)
                    {
                        rate = RiseRate;
                    }
                    else if (currentReactive > ReactiveComponent)
                    {
                        rate = FallRate;
                    }
                    currentReactive = StepToward(currentReactive, ReactiveComponent, step * rate);
                    changed = true;
                }
                if (RampReal && currentReal != RealComponent)
                {
                    double rate = 0d;
                    if (currentReal < RealComponent)
                    {
                        rate = RiseRate;
                    }
                    else if (currentReal > RealComponent)
                    {
                        rate = FallRate;
                    }
                    currentReal = StepToward(currentReal, RealComponent, step * rate);
                    changed = true;
                }
                // The magnitude and scale are recomputed only when the real or reactive part moved
                // this tick, so a target-only ramp leaves them as they were.
                if (changed)
                {
                    currentMagnitude = Hypotenuse(currentReal, currentReactive);
                    currentScale = Ratio(currentReal, sampleRms);
                }
                if (RampTarget && currentTarget != SetpointTarget)
                {
                    double rate = 0d;
                    if (currentTarget < SetpointTarget)
                    {
                        rate = TargetRiseRate;
                    }
                    else if (currentTarget > SetpointTarget)
                    {
                        rate = TargetFallRate;
                    }
                    currentTarget = StepToward(currentTarget, SetpointTarget, step * rate);
                }
                // The applied value is taken over whole on every tick, with no ramp.
                currentApplied = AppliedValue;
            }
        }

        /// <summary>
        /// Adds the step and clamps only in the step's direction. From 0 toward 1 with step 0.3 it
        /// gives 0.3, and at 0.9 it gives 1. A step of opposite sign overshoots past the target,
        /// and the clamp then lands exactly on it.
        /// </summary>
        private double StepToward(double current, double target, double step)
        {
            double next = current + step;
            if (step > 0d)
            {
                if (next > target)
                {
                    next = target;
                }
            }
            else if (step < 0d)
            {
                if (next < target)
                {
                    next = target;
                }
            }
            return next;
        }

        /// <summary>
        /// Starts ticking at once (due time 0) and then every 20 ms on the thread pool.
        /// </summary>
        private void StartTimer()
        {
            timer = new System.Threading.Timer(OnTimerTick, null, 0, 20);
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                // Further callbacks are stopped before disposing. Clearing the field makes a
                // second Stop a no-op, but a tick already running may still finish after this
                // returns.
                timer.Change(Timeout.Infinite, Timeout.Infinite);
                timer.Dispose();
                timer = null;
            }
        }

        public void Start()
        {
            StartTimer();
        }

        public void Stop()
        {
            StopTimer();
        }
    }
}
