/*
 * Converts waveform function objects to and from groups of string key/value pairs, and reads back
 * the run settings stored alongside them. SerializedWaveformStructure writes one group per
 * recognized waveform and then adds single-entry groups for mode, optional counter, auto-repeat
 * and the two output flags. On the way back, DeserializeWaveform reads a group's Type field and
 * checks that the type's required keys are present. It then parses the texts into numbers and
 * builds the matching function, using the device's maximum voltage or current as a limit. The
 * other Deserialize methods each read one setting from a group. Numbers are written and parsed
 * with the current culture, so a round trip holds when both sides use the same culture. Missing
 * keys, text that does not parse and exceptions while building a function all give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenleVik.CoreHelpers.BootstrapCore;
using VirtualControlPanel.CrossPlatform.Enums;
using VirtualControlPanel.DeviceAccess;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.Waveform
{
    public static class WaveformHelper
    {
        /// <summary>
        /// These key texts are shared by the serializer and the deserializers. If a value changes,
        /// groups written under the old text are no longer found, because lookups are by exact key.
        /// </summary>
        public const string StartOffsetPrefix = "StartOffset";
        public const string EndOffsetPrefix = "EndOffset";
        /// <summary>
        /// The duration is stored under the key text "Period", not "Duration". Only the text, not
        /// the constant's name, appears in serialized groups.
        /// </summary>
        public const string DurationPrefix = "Period";
        public const string DutyCyclePrefix = "DutyCycle";
        public const string FrequencyPrefix = "Frequency";
        public const string AmplitudePrefix = "Amplitude";
        public const string PhasePrefix = "Phase";
        public const string WaveformTypePrefix = "Type";
        public const string CounterPrefix = "Counter";
        public const string AutoRepeatPrefix = "AutoRepeat";
        public const string StartWithOutputOnPrefix = "StartWithOutputOn";
        public const string EndWithOutputOffPrefix = "EndWithOutputOff";
        public const string ModePrefix = "Mode";

        /// <summary>
        /// Besides integers, these two texts are accepted as a counter value. IsInfParameter
        /// compares them without regard to case.
        /// </summary>
        private const string InfinityParameter = "INFINITY";
        private const string InfParameter = "INF";

        private static bool IsInfParameter(string parameter)
        {
            // Both sides are lowered before comparing, so "inf", "Inf" and "INFINITY" all match.
            // Any other text, such as "infinite", does not.
            return parameter.ToLower() == InfinityParameter.ToLower() ||
                   parameter.ToLower() == InfParameter.ToLower();
        }
        
        /// <summary>
        /// Gets the device limit for the mode: the maximum voltage for Voltage and the maximum
        /// current for Current. It reads the product from the container, casts it to IDCSeries and
        /// parses the text the product returns. Callers reach this only after ResolveWaveformMode
        /// has returned a value for the same text, so .Value has a mode to read. Any exception
        /// thrown here goes up to the calling TryCreate method, whose catch turns it into a null
        /// result.
        /// </summary>
        private static double GetMaxValue(string Mode)
        {
            var mod = ResolveWaveformMode(Mode).Value;
            var product = ContainerManager
                .Resolve<IDeviceAccess>()
                .Product as IDCSeries;
            // NaN is the result when the product's text does not parse as a double.
            double retV = Double.NaN;
            switch (mod)
            {
                case EWaveformMode.Voltage:
                    double maxVoltageTmp;
                    if (Double.TryParse(product.GetMaxVoltage(), out maxVoltageTmp))
                    {
                        retV = maxVoltageTmp;
                    }
                    break;
                case EWaveformMode.Current:
                    double maxCurrentTmp;
                    if (Double.TryParse(product.GetMaxCurrent(), out maxCurrentTmp))
                    {
                        retV = maxCurrentTmp;
                    }
                    break;      
            }
            return retV;
        }
        
        /// <summary>
        /// Builds a square waveform from raw texts, returning null unless all seven numeric fields
        /// parse and the mode text names a known mode. Duration must be an unsigned integer: "1000"
        /// passes, while "-5" or "1.5" fail and give null. The parameters arrive with Phase before
        /// Frequency and DutyCycle, but the constructor takes frequency, then duty cycle, then
        /// phase.
        /// </summary>
        private static IWaveformFunction TryCreateSquareWaveform(
            string Start,
            string End,
            string Amplitude,
            string Duration,
            string Phase,
            string Frequency,
            string DutyCycle,
            string Mode)
        {            
            try
            {
                double parsedStart,parsedEnd,parsedAmplitude,parsedPhase,parsedFrequency,parsedDutyCycle;
                ulong parsedDuration;
                // The && chain stops at the first field that does not parse, so later fields are
                // never parsed.
                if (double.TryParse(Start, out parsedStart) &&
                    double.TryParse(End, out parsedEnd) &&
                    double.TryParse(Amplitude, out parsedAmplitude) &&
                    ulong.TryParse(Duration, out parsedDuration) &&
                    double.TryParse(DutyCycle, out parsedDutyCycle) &&
                    double.TryParse(Frequency, out parsedFrequency) &&
                    double.TryParse(Phase, out parsedPhase))
                {
                    // The mode text must exactly match an enum name. The Create methods pass
                    // mode.ToString(), so here it always resolves to the caller's mode.
                    var resolved = ResolveWaveformMode(Mode);
                    if (resolved != null)
                        return new SquareWaveformFunction(resolved.Value, parsedStart, parsedEnd, 
                            parsedAmplitude, parsedDuration, parsedFrequency, parsedDutyCycle, parsedPhase,
                            GetMaxValue(Mode));                       
                }
            }
            catch
            {
            }
            // Reached when parsing or mode resolution fails, or when an exception was swallowed
            // above.
            return null;
        }

        /// <summary>
        /// Same steps as the square builder, without a duty cycle. Six fields must parse, with
        /// Duration as an unsigned integer, and the result takes the device limit from GetMaxValue.
        /// </summary>
        private static IWaveformFunction TryCreateSinWaveform(
            string Start,
            string End,
            string Amplitude,
            string Duration,
            string Phase,
            string Frequency,
            string Mode)
        {
            try
            {
                double parsedStart,parsedEnd,parsedAmplitude,parsedPhase,parsedFrequency;
                ulong parsedDuration;
                // Parse order is start, end, amplitude, duration, phase, frequency. The first
                // failure ends the check.
                if (double.TryParse(Start , out parsedStart) &&
                    double.TryParse(End , out parsedEnd) &&
                    double.TryParse(Amplitude , out parsedAmplitude) &&
                    ulong.TryParse(Duration , out parsedDuration) &&
                    double.TryParse(Phase , out parsedPhase) &&
                    double.TryParse(Frequency , out parsedFrequency))
                {
                    var resolved = ResolveWaveformMode(Mode);
                    if (resolved != null)
                        return new SineWaveformFunction(resolved.Value, parsedStart, parsedEnd, 
                            parsedAmplitude, parsedDuration, parsedFrequency, parsedPhase,
                            GetMaxValue(Mode));                       
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same steps as the sine builder, but it produces a SawtoothWaveformFunction with the same
        /// argument order.
        /// </summary>
        private static IWaveformFunction TryCreateSawtoothWaveform(
            string Start,
            string End,
            string Amplitude,
            string Duration,
            string Phase,
            string Frequency,
            string Mode)
        {
            try
            {
                double parsedStart,parsedEnd,parsedAmplitude,parsedPhase,parsedFrequency;
                ulong parsedDuration;
                if (double.TryParse(Start , out parsedStart) &&
                    double.TryParse(End , out parsedEnd) &&
                    double.TryParse(Amplitude , out parsedAmplitude) &&
                    ulong.TryParse(Duration , out parsedDuration) &&
                    double.TryParse(Phase , out parsedPhase) &&
                    double.TryParse(Frequency , out parsedFrequency))
                {
                    var resolved = ResolveWaveformMode(Mode);
                    if (resolved != null)
                        return new SawtoothWaveformFunction(resolved.Value, parsedStart, parsedEnd, 
                            parsedAmplitude, parsedDuration, parsedFrequency, parsedPhase,
                            GetMaxValue(Mode));                 
                }
            }
            catch
            {
            }
            return null;
        }
        
        /// <summary>
        /// Same steps as the sine builder, but it produces a TriangleWaveformFunction.
        /// </summary>
        private static IWaveformFunction TryCreateTriangleWaveform(
            string Start,
            string End,
            string Amplitude,
            string Duration,
            string Phase,
            string Frequency,
            string Mode)
        {
            try
            {
                double parsedStart,parsedEnd,parsedAmplitude,parsedPhase,parsedFrequency;
                ulong parsedDuration;
                if (double.TryParse(Start , out parsedStart) && 
                    double.TryParse(End , out parsedEnd) &&
                    double.TryParse(Amplitude , out parsedAmplitude) &&
                    ulong.TryParse(Duration , out parsedDuration) &&
                    double.TryParse(Phase , out parsedPhase) &&
                    double.TryParse(Frequency , out parsedFrequency))
                {
                    var resolved = ResolveWaveformMode(Mode);
                    if (resolved != null)
                        return new TriangleWaveformFunction(resolved.Value, parsedStart, parsedEnd, 
                            parsedAmplitude, parsedDuration, parsedFrequency, parsedPhase,
                            GetMaxValue(Mode));                     
                }
            }
            catch
            {
            }
            return null;
        }
        
        /// <summary>
        /// A linear waveform needs only start, end and duration. Amplitude, frequency and phase are
        /// not read, even if present.
        /// </summary>
        private static IWaveformFunction TryCreateLinearWaveform(
            string Start,
            string End,
            string Duration,
            string Mode)
        {
            try
            {
                double parsedStart,parsedEnd;
                ulong parsedDuration;
                if (double.TryParse(Start, out parsedStart) &&
                    double.TryParse(End, out parsedEnd) &&
                    ulong.TryParse(Duration, out parsedDuration))
                {
                    var resolved = ResolveWaveformMode(Mode);
                    if (resolved != null)
                        return new LinearWaveformFunction(resolved.Value, parsedStart, 
                            parsedEnd, parsedDuration,
                            GetMaxValue(Mode));                 
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Matches the text exactly and case-sensitively against the two enum names. Null or empty
        /// text gives null, and so does "voltage" in lower case.
        /// </summary>
        private static EWaveformMode? ResolveWaveformMode(string WaveformMode)
        {
            if (String.IsNullOrEmpty(WaveformMode))
                return null;
            if (String.Equals(EWaveformMode.Voltage.ToString(), WaveformMode))
                return EWaveformMode.Voltage;
            if (String.Equals(EWaveformMode.Current.ToString(), WaveformMode))
                return EWaveformMode.Current;
            return null;
        }

        /// <summary>
        /// Requires the Type key and all six sine fields; any missing key gives null without trying
        /// to parse. Type is checked but not forwarded. The mode travels as its name and is
        /// resolved again inside TryCreateSinWaveform.
        /// </summary>
        private static IWaveformFunction CreateSineWaveform(Dictionary<string, string> Properties, EWaveformMode mode)
        {
            if (Properties.ContainsKey(WaveformTypePrefix) &&
                Properties.ContainsKey(StartOffsetPrefix) && 
                Properties.ContainsKey(EndOffsetPrefix) &&
                Properties.ContainsKey(DurationPrefix) &&
                Properties.ContainsKey(AmplitudePrefix) &&
                Properties.ContainsKey(FrequencyPrefix) &&
                Properties.ContainsKey(PhasePrefix))
            {
                return TryCreateSinWaveform(
                    Properties[StartOffsetPrefix], 
                    Properties[EndOffsetPrefix], 
                    Properties[AmplitudePrefix], 
                    Properties[DurationPrefix], 
                    Properties[PhasePrefix], 
                    Properties[FrequencyPrefix],
                    mode.ToString());
            }
            return null;
        }
        
        /// <summary>
        /// Requires the same keys as the sine case and forwards them to the sawtooth builder.
        /// </summary>
        private static IWaveformFunction CreateSawtoothWaveform(Dictionary<string, string> Properties, EWaveformMode mode)
        {
            if (Properties.ContainsKey(WaveformTypePrefix) &&
                Properties.ContainsKey(StartOffsetPrefix) && 
                Properties.ContainsKey(EndOffsetPrefix) &&
                Properties.ContainsKey(DurationPrefix) &&
                Properties.ContainsKey(AmplitudePrefix) &&
                Properties.ContainsKey(FrequencyPrefix) &&
                Properties.ContainsKey(PhasePrefix))
            {
                return TryCreateSawtoothWaveform(
                    Properties[StartOffsetPrefix], 
                    Properties[EndOffsetPrefix], 
                    Properties[AmplitudePrefix], 
                    Properties[DurationPrefix], 
                    Properties[PhasePrefix], 
                    Properties[FrequencyPrefix],
                    mode.ToString());
            }
            return null;
        }
        
        /// <summary>
        /// Requires the same keys as the sine case and forwards them to the triangle builder.
        /// </summary>
        private static IWaveformFunction CreateTriangleWaveform(Dictionary<string, string> Properties, EWaveformMode mode)
        {
            if (Properties.ContainsKey(WaveformTypePrefix) &&
                Properties.ContainsKey(StartOffsetPrefix) && 
                Properties.ContainsKey(EndOffsetPrefix) &&
                Properties.ContainsKey(DurationPrefix) &&
                Properties.ContainsKey(AmplitudePrefix) &&
                Properties.ContainsKey(FrequencyPrefix) &&
                Properties.ContainsKey(PhasePrefix))
            {
                return TryCreateTriangleWaveform(
                    Properties[StartOffsetPrefix], 
                    Properties[EndOffsetPrefix], 
                    Properties[AmplitudePrefix], 
                    Properties[DurationPrefix], 
                    Properties[PhasePrefix], 
                    Properties[FrequencyPrefix],
                    mode.ToString());
            }
            return null;
        }
        
        /// <summary>
        /// The square case adds DutyCycle to the sine keys, so a square group without a duty cycle
        /// gives null.
        /// </summary>
        private static IWaveformFunction CreateSquareWaveform(Dictionary<string, string> Properties, EWaveformMode mode)
        {
            
            if (Properties.ContainsKey(WaveformTypePrefix) &&
                Properties.ContainsKey(StartOffsetPrefix) && 
                Properties.ContainsKey(EndOffsetPrefix) &&
                Properties.ContainsKey(DurationPrefix) &&
                Properties.ContainsKey(AmplitudePrefix) &&
                Properties.ContainsKey(FrequencyPrefix) &&
                Properties.ContainsKey(PhasePrefix) &&
                Properties.ContainsKey(DutyCyclePrefix))
            {
                return TryCreateSquareWaveform(
                    Properties[StartOffsetPrefix], 
                    Properties[EndOffsetPrefix], 
                    Properties[AmplitudePrefix], 
                    Properties[DurationPrefix], 
                    Properties[PhasePrefix], 
                    Properties[FrequencyPrefix],
                    Properties[DutyCyclePrefix],
                    mode.ToString());
            }
            return null;
        }

        /// <summary>
        /// Only Type, StartOffset, EndOffset and Period are required. Any other keys in the group
        /// are ignored.
        /// </summary>
        private static IWaveformFunction CreateLinearWaveform(Dictionary<string, string> Properties, EWaveformMode mode)
        {
            if (Properties.ContainsKey(WaveformTypePrefix) &&
                Properties.ContainsKey(StartOffsetPrefix) &&
                Properties.ContainsKey(EndOffsetPrefix) &&
                Properties.ContainsKey(DurationPrefix))
                return TryCreateLinearWaveform(
                    Properties[StartOffsetPrefix], 
                    Properties[EndOffsetPrefix], 
                    Properties[DurationPrefix], 
                    mode.ToString());
            return null;
        }

        /// <summary>
        /// Uses the same exact, case-sensitive match as ResolveWaveformMode. A null input falls
        /// through both comparisons and gives null.
        /// </summary>
        private static EWaveformMode? GetEWaveformMode(string ModeType)
        {
            var voltageType = EWaveformMode.Voltage.ToString();
            var currentType = EWaveformMode.Current.ToString();

            if (voltageType == ModeType)
                return EWaveformMode.Voltage;
            else if (currentType == ModeType)
                return EWaveformMode.Current;
            return null;
        }
        
        /// <summary>
        /// Maps a Type text to the enum by exact, case-sensitive name. "Sine" matches, but "sine"
        /// or "Sin" give null, and DeserializeWaveform then returns null.
        /// </summary>
        private static EWaveformFunction? GetEWaveformFunction(string WaveformType)
        {
            var linearType = EWaveformFunction.Linear.ToString();
            var sawtoothType = EWaveformFunction.Sawtooth.ToString();
            var squareType = EWaveformFunction.Square.ToString();
            var triangleType = EWaveformFunction.Triangle.ToString();
            var sinType = EWaveformFunction.Sine.ToString();

            if (linearType == WaveformType)
                return EWaveformFunction.Linear;
            else if (sawtoothType == WaveformType)
                return EWaveformFunction.Sawtooth;
            else if (squareType == WaveformType)
                return EWaveformFunction.Square;
            else if (triangleType == WaveformType)
                return EWaveformFunction.Triangle;
            else if (sinType == WaveformType)
                return EWaveformFunction.Sine;
            return null;
        }
        
        /// <summary>
        /// Flattens a waveform sequence and its run settings into a list of key/value groups.
        /// Waveforms come first in input order, followed by Mode, Counter when it is non-null,
        /// AutoRepeat, StartWithOutputOn and EndWithOutputOff. For example, two waveforms with
        /// counter "5" produce seven groups; with a null counter they produce six. The waveform
        /// groups carry no mode, so a reader must take it from the Mode group and pass it to
        /// DeserializeWaveform.
        /// </summary>
        public static IEnumerable<IEnumerable<KeyValuePair<string, string>>>
            SerializedWaveformStructure(IEnumerable<WaveformFunction> Waveforms, EWaveformMode Mode, string Counter,
                bool startWithOutputOn, bool endWithOutputOff, bool autoRepeat)
        {
            List<IEnumerable<KeyValuePair<string, string>>> Values =
                new List<IEnumerable<KeyValuePair<string, string>>>();
            IEnumerable<KeyValuePair<string, string>> WaveformValue = null;
            foreach (WaveformFunction waveformFunction in Waveforms)
            {
                // The inner Function is matched against the five concrete types, and each type has
                // its own serializer.
                if (waveformFunction.Function is SineWaveformFunction sineWaveform)
                {
                    WaveformValue = SerielizeSineWave(sineWaveform);
                }
                else if (waveformFunction.Function is SquareWaveformFunction squareWaveform)
                {
                    WaveformValue = SerielizeSquareWave(squareWaveform);
                }

                else if (waveformFunction.Function is TriangleWaveformFunction triangleWaveform)
                {
                    WaveformValue = SerielizeTriangleWave(triangleWaveform);
                }

                else if (waveformFunction.Function is SawtoothWaveformFunction sawtoothWaveform)
                {
                    WaveformValue = SerielizeSawtootheWave(sawtoothWaveform);
                }

                else if (waveformFunction.Function is LinearWaveformFunction linearWaveform)
                {
                    WaveformValue = SerielizeLinearWave(linearWaveform);
                }

                if (WaveformValue != null)
                {
                    Values.Add(WaveformValue);
                }
            }

            // The Mode group is always written, so DeserializeMode can find it in any output of
            // this method.
            Values.Add(new Dictionary<string, string>()
            {
                {ModePrefix, Mode.ToString()}
            });
            // With a null counter no Counter group is written, and DeserializeCounter returns null
            // for every group.
            if (Counter != null)
            {
                Values.Add(new Dictionary<string, string>() {{CounterPrefix, Counter.ToString()}});
            }
            
            // bool.ToString gives "True" or "False", which Boolean.TryParse in the Deserialize
            // methods reads back.
            Values.Add(new Dictionary<string, string>() {{AutoRepeatPrefix, autoRepeat.ToString()}});
            
            Values.Add(new Dictionary<string, string>() {{StartWithOutputOnPrefix, startWithOutputOn.ToString()}});
            
            Values.Add(new Dictionary<string, string>() {{EndWithOutputOffPrefix, endWithOutputOff.ToString()}});
            
            return Values;
        }

        /// <summary>
        /// Writes the four keys that CreateLinearWaveform requires. Duration must come out as an
        /// unsigned integer text, or ulong.TryParse rejects it when the group is read back.
        /// </summary>
        private static IEnumerable<KeyValuePair<string,string>> SerielizeLinearWave(LinearWaveformFunction linearWaveformFunction)
        {
            return new Dictionary<string, string>()
            {
                {
                    WaveformTypePrefix,
                    EWaveformFunction.Linear.ToString()
                },
                {
                    StartOffsetPrefix,
                    linearWaveformFunction.Start.ToString()
                },
                {
                    EndOffsetPrefix,
                    linearWaveformFunction.End.ToString()
                },
                {
                    DurationPrefix,
                    linearWaveformFunction.Duration.ToString()
                }
            };
        }

        /// <summary>
        /// Writes Type plus the six sine fields. Lookups are by key, so the order of entries does
        /// not matter to the deserializer.
        /// </summary>
        private static IEnumerable<KeyValuePair<string,string>> SerielizeSineWave(SineWaveformFunction sineWaveformFunction)
        {
            return new Dictionary<string, string>()
            {
                {
                    WaveformTypePrefix,
                    EWaveformFunction.Sine.ToString()
                },
                {
                    StartOffsetPrefix,
                    sineWaveformFunction.Start.ToString()
                },
                {
                    EndOffsetPrefix,
                    sineWaveformFunction.End.ToString()
                },
                {
                    DurationPrefix,
                    sineWaveformFunction.Duration.ToString()
                },
                {AmplitudePrefix,
                    sineWaveformFunction.Amplitude.ToString()
                },
                {FrequencyPrefix,
                    sineWaveformFunction.Frequency.ToString()
                },
                {PhasePrefix,
                    sineWaveformFunction.Phase.ToString()
                }
            };
        }
        /// <summary>
        /// Writes the same seven keys as a sine group but with Type "Sawtooth", which selects the
        /// sawtooth builder on the way back.
        /// </summary>
        private static IEnumerable<KeyValuePair<string,string>> SerielizeSawtootheWave(SawtoothWaveformFunction sawtoothWaveformFunction)
        {
            return new Dictionary<string, string>()
            {
                {
                    WaveformTypePrefix,
                    EWaveformFunction.Sawtooth.ToString()
                },
                {
                    StartOffsetPrefix,
                    sawtoothWaveformFunction.Start.ToString()
                },
                {
                    EndOffsetPrefix,
                    sawtoothWaveformFunction.End.ToString()
                },
                {
                    DurationPrefix,
                    sawtoothWaveformFunction.Duration.ToString()
                },
                {PhasePrefix,
                    sawtoothWaveformFunction.Phase.ToString()
                },
                {AmplitudePrefix,
                    sawtoothWaveformFunction.Amplitude.ToString()
                },
                {FrequencyPrefix,
                    sawtoothWaveformFunction.Frequency.ToString()
                }
            };
        }
        
        /// <summary>
        /// Writes the sine keys plus DutyCycle, which CreateSquareWaveform requires.
        /// </summary>
        private static IEnumerable<KeyValuePair<string,string>> SerielizeSquareWave(SquareWaveformFunction squareWaveformFunction)
        {
            return new Dictionary<string, string>()
            {
                {
                    WaveformTypePrefix,
                    EWaveformFunction.Square.ToString()
                },
                {
                    StartOffsetPrefix,
                    squareWaveformFunction.Start.ToString()
                },
                {
                    EndOffsetPrefix,
                    squareWaveformFunction.End.ToString()
                },
                {
                    DurationPrefix,
                    squareWaveformFunction.Duration.ToString()
                },
                {PhasePrefix,
                    squareWaveformFunction.Phase.ToString()
                },
                {AmplitudePrefix,
                    squareWaveformFunction.Amplitude.ToString()
                },
                {FrequencyPrefix,
                    squareWaveformFunction.Frequency.ToString()
                },
                {DutyCyclePrefix,
                    squareWaveformFunction.DutyCycle.ToString()
                }
            };
        }
        
        /// <summary>
        /// Writes the same seven keys as a sine group with Type "Triangle".
        /// </summary>
        private static IEnumerable<KeyValuePair<string,string>> SerielizeTriangleWave(TriangleWaveformFunction triangleWaveformFunction)
        {
            return new Dictionary<string, string>()
            {
                {
                    WaveformTypePrefix,
                    EWaveformFunction.Triangle.ToString()
                },
                {
                    StartOffsetPrefix,
                    triangleWaveformFunction.Start.ToString()
                },
                {
                    EndOffsetPrefix,
                    triangleWaveformFunction.End.ToString()
                },
                {
                    DurationPrefix,
                    triangleWaveformFunction.Duration.ToString()
                },
                {PhasePrefix,
                    triangleWaveformFunction.Phase.ToString()
                },
                {AmplitudePrefix,
                    triangleWaveformFunction.Amplitude.ToString()
                },
                {FrequencyPrefix,
                    triangleWaveformFunction.Frequency.ToString()
                }
            };
        }
        

        /// <summary>
        /// Rebuilds one waveform from a group, using the mode supplied by the caller because the
        /// group has no mode key. The pairs are turned into a dictionary, so duplicate keys make
        /// ToDictionary throw instead of returning null. For example, Type "Linear", StartOffset
        /// "0", EndOffset "5" and Period "1000" with Voltage give a linear function from 0 to 5
        /// over 1000, limited by the device's maximum voltage. A group with no Type key, such as
        /// the Mode group, gives null.
        /// </summary>
        public static IWaveformFunction 
            DeserializeWaveform(IEnumerable<KeyValuePair<string, string>> objs , EWaveformMode Mode)
        {
            Dictionary<string, string> dic = objs
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(WaveformTypePrefix))
            {
                var wftype = GetEWaveformFunction(dic[WaveformTypePrefix]);
                if (wftype != null)
                {
                    IWaveformFunction ret = null;
                    // Each case's Create method checks its own required keys, so a known Type with
                    // missing fields still gives null.
                    switch (wftype)
                    {
                        case EWaveformFunction.Sine:
                            ret = CreateSineWaveform(dic, Mode);
                            break;
                        case EWaveformFunction.Linear:
                            ret = CreateLinearWaveform(dic, Mode);
                            break;
                        case EWaveformFunction.Sawtooth:
                            ret = CreateSawtoothWaveform(dic, Mode);
                            break;
                        case EWaveformFunction.Triangle:
                            ret = CreateTriangleWaveform(dic, Mode);
                            break;
                        case EWaveformFunction.Square:
                            ret = CreateSquareWaveform(dic, Mode);
                            break;
                    }
                    return ret;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the counter text unchanged when it parses as an Int32 or is an INF/INFINITY
        /// spelling, and null otherwise or when the key is absent. For example, "007" returns
        /// "007", "inf" returns "inf", and "1.5" or "3000000000" (outside Int32 range) give null.
        /// The result is the original text, not a number, so callers see INF values exactly as
        /// written.
        /// </summary>
        public static string DeserializeCounter(IEnumerable<KeyValuePair<string, string>> obj)
        {

            Dictionary<string, string> dic = obj
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(CounterPrefix))
            {
                string tmpCounter = dic[CounterPrefix];
                int parseResult;
                // The parsed integer is used only to check the text. The text itself is what gets
                // returned.
                if (Int32.TryParse(tmpCounter, out parseResult))
                {
                    return tmpCounter;
                }
                else
                {
                    if (IsInfParameter(tmpCounter))
                    {
                        return tmpCounter;
                    }
                    return null;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Boolean.TryParse accepts "true" or "false" in any case, while "1" or "yes" give null. A
        /// missing key also gives null, so callers cannot tell an absent setting from an invalid
        /// one.
        /// </summary>
        public static bool? DeserializeAutoRepeat(IEnumerable<KeyValuePair<string, string>> obj)
        {

            Dictionary<string, string> dic = obj
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(AutoRepeatPrefix))
            {
                string tmpValue = dic[AutoRepeatPrefix];
                bool parseResult;
                if (Boolean.TryParse(tmpValue, out parseResult))
                {
                    return parseResult;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Same parsing and null rules as DeserializeAutoRepeat, applied to the StartWithOutputOn
        /// key.
        /// </summary>
        public static bool? DeserializeStartWithOutputOn(IEnumerable<KeyValuePair<string, string>> obj)
        {

            Dictionary<string, string> dic = obj
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(StartWithOutputOnPrefix))
            {
                string tmpValue = dic[StartWithOutputOnPrefix];
                bool parseResult;
                if (Boolean.TryParse(tmpValue, out parseResult))
                {
                    return parseResult;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Same parsing and null rules as DeserializeAutoRepeat, applied to the EndWithOutputOff
        /// key.
        /// </summary>
        public static bool? DeserializeEndWithOutputOff(IEnumerable<KeyValuePair<string, string>> obj)
        {

            Dictionary<string, string> dic = obj
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(EndWithOutputOffPrefix))
            {
                string tmpValue = dic[EndWithOutputOffPrefix];
                bool parseResult;
                if (Boolean.TryParse(tmpValue, out parseResult))
                {
                    return parseResult;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Reads the Mode group written by SerializedWaveformStructure. Only the exact names
        /// "Voltage" and "Current" resolve; other text or a missing key gives null.
        /// </summary>
        public static EWaveformMode? DeserializeMode(IEnumerable<KeyValuePair<string, string>> obj)
        {

            Dictionary<string, string> dic = obj
                .ToDictionary(x => x.Key, x => x.Value);
            if (dic.ContainsKey(ModePrefix))
            
            {
                var value = GetEWaveformMode(dic[ModePrefix]);
                if (value != null)
                {
                    return value;
                }
            }

            return null;
        }
    }
}
