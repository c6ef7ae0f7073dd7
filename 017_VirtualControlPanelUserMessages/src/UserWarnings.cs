/*
 * Supplies warning texts as read-only static string properties, each getter forwarding to one
 * numbered StringResources.LoadText method and returning its result unchanged. Nothing is cached
 * or formatted here, so every read calls StringResources again and any substitution into the text
 * is up to the caller. The indices continue from UserDialogMessages and run from LoadText116 to
 * LoadText214. Two pairs of properties share an index, so each pair always returns one text. The
 * later properties sit outside any region, which has no effect on how they behave.
 */
using App.Localization;

namespace VirtualControlPanel.UserMessages
{
    /// <summary>
    /// Like the other message classes, it is static with get-only properties and no fields, so
    /// adding a warning means adding one property that names its own LoadText index.
    /// </summary>
    public static class UserWarnings
    {
        #region "Input Voltage"
        /// <summary>
        /// The Input Voltage region uses LoadText116 to LoadText145 in declaration order with no
        /// index repeated, so On and Off, Up and Down, and the mode variants can all be worded
        /// independently.
        /// </summary>
        public static string UVPOffNotAccepted
        {
            get
            {
                return StringResources.LoadText116();
            }
        }

        public static string UVPOnNotAccepted
        {
            get
            {
                return StringResources.LoadText117();
            }
        }

        public static string InputVoltageNotAccepted
        {
            get
            {
                return StringResources.LoadText118();
            }
        }

        public static string InputOVPNotAccepted
        {
            get
            {
                return StringResources.LoadText119();
            }
        }

        public static string InputUVLNotAccepted
        {
            get
            {
                return StringResources.LoadText120();
            }
        }

        public static string InputUVLDelayNotAccepted
        {
            get
            {
                return StringResources.LoadText121();
            }
        }

        public static string InputVoltageSlewUpNotAccepted
        {
            get
            {
                return StringResources.LoadText122();
            }
        }

        public static string InputVoltageSlewDownNotAccepted
        {
            get
            {
                return StringResources.LoadText123();
            }
        }

        /// <summary>
        /// The RangeOf and OutOfRange properties for OVP and UVL read separate indices, LoadText125
        /// to LoadText128, so the range statement and the out-of-range notice are distinct
        /// resources.
        /// </summary>
        public static string VoltageRange
        {
            get
            {
                return StringResources.LoadText124();
            }
        }

        public static string OVPRangeOf
        {
            get
            {
                return StringResources.LoadText125();
            }
        }

        public static string OVPOutOfRange
        {
            get
            {
                return StringResources.LoadText126();
            }
        }

        public static string UVLRangeOf
        {
            get
            {
                return StringResources.LoadText127();
            }
        }

        public static string UVLOutOfRange
        {
            get
            {
                return StringResources.LoadText128();
            }
        }

        public static string UVLDelayRangeOf
        {
            get
            {
                return StringResources.LoadText129();
            }
        }

        /// <summary>
        /// UVPDelayRangeOf at LoadText130 sits between the UVL delay and PSOK delay range texts,
        /// each on its own index.
        /// </summary>
        public static string UVPDelayRangeOf
        {
            get
            {
                return StringResources.LoadText130();
            }

        }

        public static string PSOKDelayRangeOf
        {
            get
            {
                return StringResources.LoadText131();
            }
        }

        /// <summary>
        /// The voltage mode texts, LoadText132 to LoadText137, give six modes one index each; the
        /// current mode texts in the Current generation region, LoadText154 to LoadText159, follow
        /// the same pattern but are separate resources.
        /// </summary>
        public static string VoltageNoneModeNotAccepted
        {
            get
            {
                return StringResources.LoadText132();
            }
        }

        public static string VoltageListModeNotAccepted
        {
            get
            {
                return StringResources.LoadText133();
            }
        }

        public static string VoltageWaveModeNotAccepted
        {
            get
            {
                return StringResources.LoadText134();
            }
        }

        public static string VoltageDIGExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText135();
            }
        }

        public static string VoltageVOLExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText136();
            }
        }

        public static string VoltageRESExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText137();
            }
        }

        public static string CurrentExternalLimitOnNotAccepted
        {
            get
            {
                return StringResources.LoadText138();
            }
        }

        public static string CurrentExternalLimitOffNotAccepted
        {
            get
            {
                return StringResources.LoadText139();
            }
        }

        public static string InputCurrentSlewUpNotAccepted
        {
            get
            {
                return StringResources.LoadText140();
            }
        }

        public static string InputCurrentSlewDownNotAccepted
        {
            get
            {
                return StringResources.LoadText141();
            }
        }

        /// <summary>
        /// The four slew range texts, LoadText142 to LoadText145, are separate from the slew
        /// NotAccepted texts on LoadText122, LoadText123, LoadText140 and LoadText141.
        /// </summary>
        public static string InputVoltageSlewUpRange
        {
            get
            {
                return StringResources.LoadText142();
            }
        }

        public static string InputVoltageSlewDownRange
        {
            get
            {
                return StringResources.LoadText143();
            }
        }

        public static string InputCurrentSlewUpRange
        {
            get
            {
                return StringResources.LoadText144();
            }
        }

        public static string InputCurrentSlewDownRange
        {
            get
            {
                return StringResources.LoadText145();
            }
        }


        #endregion "Input Voltage"

        #region "Input Current"

        /// <summary>
        /// The Input Current, Frequency, Phase and Duty Cycle regions each hold a single range
        /// text, LoadText146 to LoadText149 in that order.
        /// </summary>
        public static string CurrentRange
        {
            get
            {
                return StringResources.LoadText146();
            }
        }

        #endregion "Input Current"

        #region "Frequency"

        public static string FrequencyRange
        {
            get
            {
                return StringResources.LoadText147();
            }
        }

        #endregion "Frequency"

        #region "Phase"

        public static string PhaseRange
        {
            get
            {
                return StringResources.LoadText148();
            }
        }

        #endregion"Phase"

        #region "Duty Cycle"

        public static string DutyCycleRange
        {
            get
            {
                return StringResources.LoadText149();
            }
        }
        #endregion "Duty Cycle"

        #region "Offset"

        /// <summary>
        /// Offset has separate max, min and general range texts on LoadText150 to LoadText152, so
        /// the caller picks the one matching the bound that was crossed.
        /// </summary>
        public static string OffsetMaxRange
        {
            get
            {
                return StringResources.LoadText150();
            }
        }

        public static string OffsetMinRange
        {
            get
            {
                return StringResources.LoadText151();
            }
        }

        public static string OffsetRange
        {
            get
            {
                return StringResources.LoadText152();
            }
        }


        #endregion "Offset"

        #region "Current generation"

        /// <summary>
        /// Current generation begins at LoadText153 with a general rejection text, followed by the
        /// six mode texts.
        /// </summary>
        public static string CurrentNotAccepted
        {
            get
            {
                return StringResources.LoadText153();
            }
        }

        public static string CurrentNoneModeNotAccepted
        {
            get
            {
                return StringResources.LoadText154();
            }
        }

        public static string CurrentListModeNotAccepted
        {
            get
            {
                return StringResources.LoadText155();
            }
        }

        public static string CurrentWaveModeNotAccepted
        {
            get
            {
                return StringResources.LoadText156();
            }
        }

        public static string CurrentDIGExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText157();
            }
        }

        public static string CurrentVOLExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText158();
            }
        }

        public static string CurrentRESExternalModeNotAccepted
        {
            get
            {
                return StringResources.LoadText159();
            }
        }

        #endregion "Current generation"

        #region "Power generation"

        /// <summary>
        /// Power generation has one rejection text and one range text, LoadText160 and LoadText161.
        /// </summary>
        public static string PowerNotAccepted
        {
            get
            {
                return StringResources.LoadText160();
            }
        }

        public static string PowerRange
        {
            get
            {
                return StringResources.LoadText161();
            }
        }
        #endregion "Power generation"

        #region "Output things"

        /// <summary>
        /// Output texts take LoadText162 to LoadText165, with output on and off on separate
        /// indices.
        /// </summary>
        public static string OutputOnNotAccepted
        {
            get
            {
                return StringResources.LoadText162();
            }
        }

        public static string OutputOffNotAccepted
        {
            get
            {
                return StringResources.LoadText163();
            }
        }

        public static string AutoStartNotAccepted
        {
            get
            {
                return StringResources.LoadText164();
            }
        }

        public static string SafeStartNotAccepted
        {
            get
            {
                return StringResources.LoadText165();
            }
        }

        #endregion "Output things"

        #region "Foldback things"

        /// <summary>
        /// Foldback texts run LoadText166 to LoadText171: the delay rejection, the delay range
        /// statement and the delay out-of-range notice, then one text per mode.
        /// </summary>
        public static string InputFoldbackDelayNotAccepted
        {
            get
            {
                return StringResources.LoadText166();
            }
        }

        public static string FoldbackDelayRangeOf
        {
            get
            {
                return StringResources.LoadText167();
            }
        }

        public static string FoldbackDelayOutOfRange
        {
            get
            {
                return StringResources.LoadText168();
            }
        }

        public static string FoldbackOFFModeNotAccepted
        {
            get
            {
                return StringResources.LoadText169();
            }
        }

        public static string FoldbackCCModeNotAccepted
        {
            get
            {
                return StringResources.LoadText170();
            }
        }

        public static string FoldbackCVModeNotAccepted
        {
            get
            {
                return StringResources.LoadText171();
            }
        }

        #endregion "Foldback things"

        #region "Relay things"

        /// <summary>
        /// The Relay, ENA and ILC regions continue with one index per state, LoadText172 to
        /// LoadText181, so every on, off or polarity text can be worded independently.
        /// </summary>
        public static string Relay1OnNotAccepted
        {
            get
            {
                return StringResources.LoadText172();
            }
        }

        public static string Relay1OffNotAccepted
        {
            get
            {
                return StringResources.LoadText173();
            }
        }

        public static string Relay2OnNotAccepted
        {
            get
            {
                return StringResources.LoadText174();
            }
        }

        public static string Relay2OffNotAccepted
        {
            get
            {
                return StringResources.LoadText175();
            }
        }

        #endregion "Relay things"

        #region "ENA Pin things"

        public static string ENAOnNotAccepted
        {
            get
            {
                return StringResources.LoadText176();
            }
        }

        public static string ENAOffNotAccepted
        {
            get
            {
                return StringResources.LoadText177();
            }
        }

        public static string ENAPolREVNotAccepted
        {
            get
            {
                return StringResources.LoadText178();
            }
        }

        public static string ENAPolNORMNotAccepted
        {
            get
            {
                return StringResources.LoadText179();
            }
        }

        #endregion "ENA Pin things"

        #region "ILC Pin Things"

        public static string ILCOnNotAccepted
        {
            get
            {
                return StringResources.LoadText180();
            }
        }

        public static string ILCOffNotAccepted
        {
            get
            {
                return StringResources.LoadText181();
            }
        }


        #endregion "ILC Pin Things"

        /// <summary>
        /// From here to the end, the properties sit outside any region; the indices keep counting
        /// up from LoadText182, apart from the two reused ones further down.
        /// </summary>
        public static string SaveEmptyFileTitle
        {
            get
            {
                return StringResources.LoadText182();
            }
        }

        public static string SaveEmptyFileMessage
        {
            get
            {
                return StringResources.LoadText183();
            }
        }

        /// <summary>
        /// ChartIsFreezeForInputMessages at LoadText184 follows the save-empty-file title and
        /// message pair on LoadText182 and LoadText183.
        /// </summary>
        public static string ChartIsFreezeForInputMessages
        {
            get
            {
                return StringResources.LoadText184();
            }
        }

        public static string NumbersOnlyMessage
        {
            get
            {
                return StringResources.LoadText185();
            }
        }

        /// <summary>
        /// ToLong at LoadText186 sits among the numeric-input texts on LoadText185 to LoadText188.
        /// </summary>
        public static string ToLong
        {
            get
            {
                return StringResources.LoadText186();
            }
        }

        public static string PositiveNumbersOnlyMessage
        {
            get
            {
                return StringResources.LoadText187();
            }
        }

        public static string NaturalNumbersOnlyMessage
        {
            get
            {
                return StringResources.LoadText188();
            }
        }

        /// <summary>
        /// DiscoveryMustSelection and MultipleSelection take LoadText189 and LoadText190.
        /// </summary>
        public static string DiscoveryMustSelection
        {
            get
            {
                return StringResources.LoadText189();
            }
        }

        public static string MultipleSelection
        {
            get
            {
                return StringResources.LoadText190();
            }
        }

        public static string CommandException
        {
            get
            {
                return StringResources.LoadText191();
            }
        }

        /// <summary>
        /// UserRequestGeneralReset and UserRequestGlobalGeneralReset read separate indices,
        /// LoadText192 and LoadText193, with the title property on LoadText194.
        /// </summary>
        public static string UserRequestGeneralReset
        {
            get
            {
                return StringResources.LoadText192();
            }
        }

        public static string UserRequestGlobalGeneralReset
        {
            get
            {
                return StringResources.LoadText193();
            }
        }

        public static string UserRequestResetTitle
        {
            get
            {
                return StringResources.LoadText194();
            }
        }

        /// <summary>
        /// The three VISA texts, LoadText195 to LoadText197, are separate resources; choosing among
        /// them happens in the caller.
        /// </summary>
        public static string IVIAndNIVisaNotInstalled
        {
            get
            {
                return StringResources.LoadText195();
            }
        }

        public static string IVIVisaNotInstalled
        {
            get
            {
                return StringResources.LoadText196();
            }
        }

        public static string NIVisaNotInstalled
        {
            get
            {
                return StringResources.LoadText197();
            }
        }

       

        public static string CHMNotOpend
        {
            get
            {
                return StringResources.LoadText198();
            }
        }

        /// <summary>
        /// The counter texts, LoadText199 to LoadText202, keep the upper-limit, range, interval and
        /// general cases on distinct indices.
        /// </summary>
        public static string CounterExceedUpperRange
        {
            get
            {
                return StringResources.LoadText199();
            }
        }

        public static string CounterRangeMessage
        {
            get
            {
                return StringResources.LoadText200();
            }
        }

        public static string IntervalRangeMessage
        {
            get
            {
                return StringResources.LoadText201();
            }
        }

        /// <summary>
        /// CounterGeneralOutOfRange reads LoadText202, which TriggerDelayGeneralOutOfRange also
        /// reads, so both return one text.
        /// </summary>
        public static string CounterGeneralOutOfRange
        {
            get
            {
                return StringResources.LoadText202();
            }
        }

        public static string ParameterIsNotSupported
        {
            get
            {
                return StringResources.LoadText203();
            }
        }

        public static string TriggerDelayExceedRange
        {
            get
            {
                return StringResources.LoadText204();
            }
        }

        /// <summary>
        /// Reuses LoadText202 from CounterGeneralOutOfRange instead of a new index, while
        /// TriggerDelayExceedRange just above has its own, LoadText204; rewording resource 202
        /// changes both general out-of-range texts.
        /// </summary>
        public static string TriggerDelayGeneralOutOfRange
        {
            get
            {
                return StringResources.LoadText202();
            }
        }

       

        /// <summary>
        /// AxisMaxRangeIsHigher and AxisMinRangeIsLower, LoadText205 and LoadText206, are separate
        /// texts for the upper and lower axis bounds.
        /// </summary>
        public static string AxisMaxRangeIsHigher
        {
            get
            {
                return StringResources.LoadText205();
            }
        }

        public static string AxisMinRangeIsLower
        {
            get
            {
                return StringResources.LoadText206();
            }
        }

        public static string NoteMessage
        {
            get
            {
                return StringResources.LoadText207();
            }
        }

        public static string AskUserEnableQueryResponseMessage
        {
            get
            {
                return StringResources.LoadText208();
            }
        }

        /// <summary>
        /// The input range texts for internal resistance, constant power and watchdog timeout take
        /// LoadText209 to LoadText211.
        /// </summary>
        public static string InputInternalResistanceRange
        {
            get
            {
                return StringResources.LoadText209();
            }
        }

        public static string InputConstantPowerRange
        {
            get
            {
                return StringResources.LoadText210();
            }
        }

        public static string InputMaxWatchdogTimeoutRange
        {
            get
            {
                return StringResources.LoadText211();
            }
        }

        /// <summary>
        /// TimeValuesRange and DwellValuesRange both read LoadText212, so they are one resource;
        /// giving dwell a separate text needs a new index in DwellValuesRange.
        /// </summary>
        public static string TimeValuesRange
        {
            get
            {
                return StringResources.LoadText212();
            }
        }

        /// <summary>
        /// Same call as TimeValuesRange; the next property, DurationRange, resumes the fresh
        /// numbering at LoadText213.
        /// </summary>
        public static string DwellValuesRange
        {
            get
            {
                return StringResources.LoadText212();
            }
        }

        

        public static string DurationRange
        {
            get
            {
                return StringResources.LoadText213();
            }
        }

        /// <summary>
        /// LoadText214 is the highest index across the three message classes.
        /// </summary>
        public static string ScriptDelayExceedRange
        {
            get
            {
                return StringResources.LoadText214();
            }
        }
    }
}
