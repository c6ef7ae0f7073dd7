/*
 * Supplies the text for user dialogs as read-only static string properties grouped by regions,
 * each getter calling one numbered StringResources.LoadText method and returning the result as is.
 * No value is cached or formatted here, so each read goes back to StringResources, and any text
 * substitution must happen at the caller. The numbering continues from CommunicationAlerts and
 * runs from LoadText15 to LoadText115. Several getters reuse an index already used elsewhere, so
 * two property names can return the same resource, and editing such a resource changes every
 * property that reads it.
 */
using App.Localization;

namespace VirtualControlPanel.UserMessages
{
    /// <summary>
    /// There are only get accessors here, with no setter, constructor or field, so the texts cannot
    /// be replaced through this type, only by what StringResources returns.
    /// </summary>
    public static class UserDialogMessages
    {
        #region "Limitations and fatal errors while simulation is running"

        /// <summary>
        /// First index of this class, directly after CommunicationAlerts.ArgumentIsNull at
        /// LoadText14.
        /// </summary>
        public static string LimitSimulationInstances
        {
            get
            {
                return StringResources.LoadText15();
            }
        }
        #endregion "Limitations and fatal errors while simulation is running"

        #region "Exiting VCP Messages"

        /// <summary>
        /// The exit messages occupy LoadText16 to LoadText22 in the order declared; QuitMessage and
        /// CancelMessage below are also read, under other names, by Yes and No.
        /// </summary>
        public static string ExitingTerminalFaieldMessage
        {
            get
            {
                return StringResources.LoadText16();
            }
        }

        /// <summary>
        /// QuitAppMessage and QuitAppMakeDecision are separate properties on LoadText17 and
        /// LoadText18, so the message and its decision prompt can be read and worded independently.
        /// </summary>
        public static string QuitAppMessage
        {
            get
            {
                return StringResources.LoadText17();
            }
        }

        public static string QuitAppMakeDecision
        {
            get
            {
                return StringResources.LoadText18();
            }
        }

        /// <summary>
        /// LoadText19 is shared with the Yes property further down, so this text and the Yes
        /// caption are the same resource.
        /// </summary>
        public static string QuitMessage
        {
            get
            {
                return StringResources.LoadText19();
            }
        }

        /// <summary>
        /// LoadText20 is shared with No, so this text and the No caption cannot differ unless one
        /// of them is moved to a new index.
        /// </summary>
        public static string CancelMessage
        {
            get
            {
                return StringResources.LoadText20();
            }
        }

        /// <summary>
        /// The installer pair, LoadText21 and LoadText22, follows the same shape as the QuitApp
        /// pair but reads its own indices.
        /// </summary>
        public static string QuitInstallerMessage
        {
            get
            {
                return StringResources.LoadText21();
            }
        }

        public static string QuitInstallerMakeDecision
        {
            get
            {
                return StringResources.LoadText22();
            }
        }

        #endregion "Exiting VCP Messages"

        #region "Scan and Multi model alert"

        /// <summary>
        /// The only member of its region, at LoadText23; regions add no behaviour, so moving a
        /// property between them changes nothing at run time.
        /// </summary>
        public static string DeviceSeriesCanNotResolved
        {
            get
            {
                return StringResources.LoadText23();
            }
        }

        #endregion "Scan and Multi model alert"

        #region "Performance-related alerts and messages"

        /// <summary>
        /// Title and message texts are separate indices, LoadText24 to LoadText26, so a caller that
        /// needs both reads two properties.
        /// </summary>
        public static string WaveformRealTimeBadPerformanceMessage
        {
            get
            {
                return StringResources.LoadText24();
            }
        }

        public static string WaveformRealTimeSwitchPerformanceMessage
        {
            get
            {
                return StringResources.LoadText25();
            }
        }

        public static string WaveformRealTimeBadPerformanceTitle
        {
            get
            {
                return StringResources.LoadText26();
            }
        }

        #endregion "Performance-related alerts and messages"


        #region "Scan Request Messages"
        /// <summary>
        /// The scan-request group runs LoadText27 to LoadText39, except for Yes and No, which step
        /// back to earlier indices.
        /// </summary>
        public static string StartScanDialogTitle
        {
            get
            {
                return StringResources.LoadText27();
            }
        }

        public static string ScanRunningTitle
        {
            get
            {
                return StringResources.LoadText28();
            }
        }

        public static string MultiModelWhileScanRunningMessage
        {
            get
            {
                return StringResources.LoadText29();
            }
        }

        public static string SimulationModeTitle
        {
            get
            {
                return StringResources.LoadText30();
            }
        }

        public static string StartScanMakeDecision
        {
            get
            {
                return StringResources.LoadText31();
            }
        }

        public static string SelectionIsInvalid
        {
            get
            {
                return StringResources.LoadText32();
            }
        }

        /// <summary>
        /// Reads LoadText19 rather than a new index, the same call QuitMessage makes; giving Yes
        /// its own wording needs a new LoadText index here, since editing resource 19 also changes
        /// QuitMessage.
        /// </summary>
        public static string Yes
        {
            get
            {
                return StringResources.LoadText19();
            }
        }

        /// <summary>
        /// Reads LoadText20, the index CancelMessage uses, with the same consequence as for Yes.
        /// </summary>
        public static string No
        {
            get
            {
                return StringResources.LoadText20();
            }
        }

        /// <summary>
        /// Numbering resumes at LoadText33, continuing after SelectionIsInvalid at LoadText32.
        /// </summary>
        public static string OK
        {
            get
            {
                return StringResources.LoadText33();
            }
        }

        public static string Close
        {
            get
            {
                return StringResources.LoadText34();
            }
        }

        public static string ERROR
        {
            get
            {
                return StringResources.LoadText35();
            }
        }

        public static string AlreadyConnectedContent
        {
            get
            {
                return StringResources.LoadText36();
            }
        }

        public static string AlreadyConnectedDialogTitle
        {
            get
            {
                return StringResources.LoadText37();
            }
        }

        /// <summary>
        /// ToContinue and ToStop, LoadText38 and LoadText39, close the scan-request group with
        /// indices of their own, unlike the Yes and No captions above.
        /// </summary>
        public static string ToContinue
        {
            get
            {
                return StringResources.LoadText38();
            }
        }

        public static string ToStop
        {
            get
            {
                return StringResources.LoadText39();
            }
        }
        #endregion "Scan Request Messages"

        #region "Connection Dialog Messages"
        /// <summary>
        /// Connection-dialog texts take LoadText40 to LoadText44, one index each.
        /// </summary>
        public static string ScanWhileConnecting
        {
            get
            {
                return StringResources.LoadText40();
            }
        }

        public static string SimulationModeWhileConnecting
        {
            get
            {
                return StringResources.LoadText41();
            }
        }

        public static string WrongDeviceAddress
        {
            get
            {
                return StringResources.LoadText42();
            }
        }

        public static string TestMessageFail
        {
            get
            {
                return StringResources.LoadText43();
            }
        }

        public static string UnknownDeviceFatalError
        {
            get
            {
                return StringResources.LoadText44();
            }
        }
        #endregion "Connection Dialog Messages"

        #region "Value Out-offRange"

        /// <summary>
        /// The WithPoints variants and the plain variants read different indices, LoadText45 to
        /// LoadText48, so the two forms can be worded separately; choosing between them is left to
        /// the caller.
        /// </summary>
        public static string ParameterValuesOutOffRangeWithPoints
        {
            get
            {
                return StringResources.LoadText45();
            }
        }

        public static string ParameterValuesOutOffRange
        {
            get
            {
                return StringResources.LoadText46();
            }
        }

        public static string TimeValuesOutOffRangeWithPoints
        {
            get
            {
                return StringResources.LoadText47();
            }
        }

        public static string TimeValuesOutOffRange
        {
            get
            {
                return StringResources.LoadText48();
            }
        }

        #endregion "Value Out-offRange"

        #region "Waveform Mode Dialog Messages"

        /// <summary>
        /// The waveform group spans LoadText49 to LoadText87 without gaps, then ends with
        /// OopsMessage, which steps back to LoadText0.
        /// </summary>
        public static string CounterCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText49();
            }
        }

        public static string TriggerSourceCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText50();
            }
        }

        public static string TriggerDElayCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText51();
            }
        }

        public static string ContinuosCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText52();
            }
        }

        public static string VolatgeModeCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText53();
            }
        }

        public static string TimeCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText54();
            }
        }

        public static string DwellCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText55();
            }
        }

        public static string ValueParametersCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText56();
            }
        }

        public static string CurrentModeCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText57();
            }
        }

        public static string StepModeCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText58();
            }
        }

        public static string FaildToReadCellMessage
        {
            get
            {
                return StringResources.LoadText59();
            }
        }

        public static string StoreCommandFaild
        {
            get
            {
                return StringResources.LoadText60();
            }
        }

        public static string SaveFileField
        {
            get
            {
                return StringResources.LoadText61();
            }
        }

        public static string EmptyWaveformStoreField
        {
            get
            {
                return StringResources.LoadText62();
            }
        }

        /// <summary>
        /// OperationFailedInvalidTable at LoadText63 lies inside the unbroken waveform run; because
        /// each getter names its index explicitly, adding a property with a new number needs no
        /// renumbering of the others.
        /// </summary>
        public static string OperationFailedInvalidTable
        {
            get
            {
                return StringResources.LoadText63();
            }
        }

        public static string ClipboardField
        {
            get
            {
                return StringResources.LoadText64();
            }
        }

        public static string LoadFileField
        {
            get
            {
                return StringResources.LoadText65();
            }
        }

        public static string StoreCommandNotAccepted
        {
            get
            {
                return StringResources.LoadText66();
            }
        }

        public static string FillAllFields
        {
            get
            {
                return StringResources.LoadText67();
            }
        }

        public static string MissingInputFields
        {
            get
            {
                return StringResources.LoadText68();
            }
        }

        public static string UnkownFileStructure
        {
            get
            {
                return StringResources.LoadText69();
            }
        }

        public static string CantReadFile
        {
            get
            {
                return StringResources.LoadText70();
            }
        }

        public static string FailedToLoadFile
        {
            get
            {
                return StringResources.LoadText71();
            }
        }

        /// <summary>
        /// The InvalidValue properties from here to ParameterModeInvalidValue take consecutive
        /// indices LoadText72 to LoadText81, one per property.
        /// </summary>
        public static string SequenceModeInvalidValue
        {
            get
            {
                return StringResources.LoadText72();
            }
        }

        public static string TimesInvalidValue
        {
            get
            {
                return StringResources.LoadText73();
            }
        }

        public static string ParametersInvalidValue
        {
            get
            {
                return StringResources.LoadText74();
            }
        }

        public static string StepModeInvalidValue
        {
            get
            {
                return StringResources.LoadText75();
            }
        }

        public static string ContinuousModeInvalidValue
        {
            get
            {
                return StringResources.LoadText76();
            }
        }

        public static string TTLTriggerModeInvalidValue
        {
            get
            {
                return StringResources.LoadText77();
            }
        }

        public static string TriggerDelayInvalidValue
        {
            get
            {
                return StringResources.LoadText78();
            }
        }

        public static string TriggerSourceInvalidValue
        {
            get
            {
                return StringResources.LoadText79();
            }
        }

        public static string CounterInvalidValue
        {
            get
            {
                return StringResources.LoadText80();
            }
        }

        public static string ParameterModeInvalidValue
        {
            get
            {
                return StringResources.LoadText81();
            }
        }

        public static string UnknownProperty
        {
            get
            {
                return StringResources.LoadText82();
            }
        }

        public static string UnknownParameter
        {
            get
            {
                return StringResources.LoadText83();
            }
        }

        /// <summary>
        /// TooManyParameters and ParameterAreMissing read separate indices, LoadText84 and
        /// LoadText85.
        /// </summary>
        public static string TooManyParameters
        {
            get
            {
                return StringResources.LoadText84();
            }
        }

        public static string ParameterAreMissing
        {
            get
            {
                return StringResources.LoadText85();
            }
        }

        public static string TooManyRowsInFile
        {
            get
            {
                return StringResources.LoadText86();
            }
        }

        /// <summary>
        /// LoadText87 is also read by EmptyFile in the AdvancedDialog region, so these two names
        /// always return the same text.
        /// </summary>
        public static string FileIsEmpty
        {
            get
            {
                return StringResources.LoadText87();
            }
        }

        /// <summary>
        /// Same getter as CommunicationAlerts.OopsMessage, both reading LoadText0; because both
        /// classes declare a property of this name, code that imports both with using static must
        /// qualify it with the class name.
        /// </summary>
        public static string OopsMessage
        {
            get
            {
                return StringResources.LoadText0();
            }
        }


        #endregion "Waveform Mode Dialog Messages"

        #region "AdvancedDialog Messages"

        /// <summary>
        /// The advanced-dialog group restarts the fresh numbering at LoadText88, right after
        /// FileIsEmpty's LoadText87.
        /// </summary>
        public static string DeviceNotSupportedMessage
        {
            get
            {
                return StringResources.LoadText88();
            }
        }

        public static string NotifyUserBeforeFactoryReset
        {
            get
            {
                return StringResources.LoadText89();
            }
        }

        /// <summary>
        /// LoadText90 is read both here and by AskLANResetContinue, so the two continue prompts are
        /// one resource.
        /// </summary>
        public static string AskFactoryResetContinue
        {
            get
            {
                return StringResources.LoadText90();
            }
        }

        public static string NotifyUserBeforeLANReset
        {
            get
            {
                return StringResources.LoadText91();
            }
        }

        /// <summary>
        /// Reuses LoadText90 from AskFactoryResetContinue instead of taking its own index, while
        /// NotifyUserBeforeLANReset above does have its own, LoadText91.
        /// </summary>
        public static string AskLANResetContinue
        {
            get
            {
                return StringResources.LoadText90();
            }
        }

        public static string DeviceNotRespond
        {
            get
            {
                return StringResources.LoadText92();
            }
        }

        public static string AdvancedFunctionModeYesNoEnableMessage
        {
            get
            {
                return StringResources.LoadText93();
            }
        }

        public static string AdvancedFunctionModeFalidTitle
        {
            get
            {
                return StringResources.LoadText94();
            }
        }

        public static string AnalogFnctionFailed
        {
            get
            {
                return StringResources.LoadText95();
            }
        }

        /// <summary>
        /// SCPIToGENTitle and SCPIToGENMessage, LoadText96 and LoadText97, share no index with any
        /// other property.
        /// </summary>
        public static string SCPIToGENTitle
        {
            get
            {
                return StringResources.LoadText96();
            }
        }

        public static string SCPIToGENMessage
        {
            get
            {
                return StringResources.LoadText97();
            }
        }

        /// <summary>
        /// The restore, save and reset titles and their success and failure messages each have
        /// their own index, LoadText98 to LoadText106.
        /// </summary>
        public static string RestoreTitle
        {
            get
            {
                return StringResources.LoadText98();
            }
        }

        public static string SaveTitle
        {
            get
            {
                return StringResources.LoadText99();
            }
        }

        public static string RestoreSucceededMessage
        {
            get
            {
                return StringResources.LoadText100();
            }
        }

        public static string RestoreFailedMessage
        {
            get
            {
                return StringResources.LoadText101();
            }
        }

        public static string SaveSucceededMessage
        {
            get
            {
                return StringResources.LoadText102();
            }
        }

        public static string SaveFailedMessage
        {
            get
            {
                return StringResources.LoadText103();
            }
        }

        public static string ResetTitle
        {
            get
            {
                return StringResources.LoadText104();
            }
        }

        public static string ResetSucceededMessage
        {
            get
            {
                return StringResources.LoadText105();
            }
        }

        public static string ResetFailedMessage
        {
            get
            {
                return StringResources.LoadText106();
            }
        }

        /// <summary>
        /// The global restore and save texts, LoadText107 and LoadText108, are separate resources
        /// from RestoreTitle and SaveTitle above.
        /// </summary>
        public static string GlobalRestoreSentMessage
        {
            get
            {
                return StringResources.LoadText107();
            }
        }

        public static string GlobalSaveSentMessage
        {
            get
            {
                return StringResources.LoadText108();
            }
        }

        /// <summary>
        /// VCPConnectedErrorTitle and VCPConnectedErrorMessage take LoadText109 and LoadText110 in
        /// order.
        /// </summary>
        public static string VCPConnectedErrorTitle
        {
            get
            {
                return StringResources.LoadText109();
            }
        }

        public static string VCPConnectedErrorMessage
        {
            get
            {
                return StringResources.LoadText110();
            }
        }

        public static string SCPISessionDetectGENResponse
        {
            get
            {
                return StringResources.LoadText111();
            }
        }

        public static string LoggerContentEmpty
        {
            get
            {
                return StringResources.LoadText112();
            }
        }

        /// <summary>
        /// Reuses LoadText87, the index FileIsEmpty reads in the waveform region.
        /// </summary>
        public static string EmptyFile
        {
            get
            {
                return StringResources.LoadText87();
            }
        }

        /// <summary>
        /// The scripting title and its two messages use consecutive indices, LoadText113 to
        /// LoadText115.
        /// </summary>
        public static string ScriptingTitle
        {
            get
            {
                return StringResources.LoadText113();
            }
        }

        public static string ScriptingRunningMessage
        {
            get
            {
                return StringResources.LoadText114();
            }
        }

        /// <summary>
        /// Highest index in this class; UserWarnings continues at LoadText116.
        /// </summary>
        public static string ScriptingBlockMessage
        {
            get
            {
                return StringResources.LoadText115();
            }
        }
        #endregion
    }
}
