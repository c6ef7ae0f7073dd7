/*
 * Builds the message-handler table for CommandHandler2 as one fixed, hand-written sequence of
 * pairs. Each line wraps one member in a GetAssociatedMessage delegate and a second member, the
 * routine, in one of four delegate types: ProcessRequestHandler, CommandHandler,
 * ProcessResponseHandler or QueryHandler. The routine's delegate goes through
 * ErrorAwareModel.CopyDelegate, and both delegates are handed to CreateHandler. The resulting
 * MessageHandler objects are collected in a new list in exactly the written order and returned,
 * with nothing sorted, filtered or de-duplicated. The method keeps no state of its own; it only
 * references members reachable from the class and its base and builds objects from them.
 */
using VirtualControlPanel.Communications.Simulator.Delegates;
using VirtualControlPanel.Communications.Simulator.Models.MessageHandlers;
using System.Collections.Generic;

namespace App.Curves
{
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        /// <summary>
        /// Each call allocates a fresh list and fresh delegate instances, because every `new` here
        /// runs again. Two calls therefore return distinct objects with equal content. A caller
        /// that holds an earlier result keeps the handler objects created by that call, not ones
        /// created later. The list is returned under its IEnumerable&lt;MessageHandler&gt; type,
        /// and its element order is the order of the Add calls below.
        /// </summary>
        public override IEnumerable<MessageHandler> GetHandlers()
        {
            // The list starts at default capacity and grows as entries are appended. Entries are
            // only ever appended, never replaced or removed. A message member or routine named on
            // two lines therefore yields two separate MessageHandler objects, one per line.
            List<MessageHandler> handlers = new List<MessageHandler>();

            // Every line has the same three-part shape. The member inside GetAssociatedMessage is
            // one half of the pair and the routine inside the inner delegate is the other;
            // CopyDelegate is applied to the routine's delegate before CreateHandler receives it.
            // The inner delegate type written on the line must accept the routine's signature, or
            // the line does not compile. This first entry pairs LabelHelp with ApplyChannelCommand
            // as a ProcessRequestHandler, while the lines right after it switch to CommandHandler.
            handlers.Add(CreateHandler(new GetAssociatedMessage(LabelHelp), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyChannelCommand))));
            // This line through the SetChannel line form a run bound as CommandHandler. The
            // Help-suffixed members for Power, Level, Intensity, Interval, Mute, Mode, Invert and
            // Reverse pair with the Set routine of the same stem. The Prompt-suffixed members for
            // those same stems show up later, paired with Query routines under QueryHandler.
            handlers.Add(CreateHandler(new GetAssociatedMessage(PowerHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetPower))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(LevelHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetLevel))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntensityHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetIntensity))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntervalHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetInterval))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(MuteHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetMute))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetMode))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(InvertHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetInvert))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ReverseHelp), ErrorAwareModel.CopyDelegate(new CommandHandler(SetReverse))));
            // The last two CommandHandler entries of this run break the Help pattern. LabelPrompt
            // feeds SetLabel and ChannelPrompt feeds SetChannel, whereas PowerPrompt through
            // ReversePrompt later feed Query routines. A member's suffix therefore does not say
            // whether its routine is a setter or a query; only the routine named on the same line
            // does.
            handlers.Add(CreateHandler(new GetAssociatedMessage(LabelPrompt), ErrorAwareModel.CopyDelegate(new CommandHandler(SetLabel))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ChannelPrompt), ErrorAwareModel.CopyDelegate(new CommandHandler(SetChannel))));
            // The binding type returns to ProcessRequestHandler here and stays there through the
            // ValueUdText line. A routine's delegate type can differ from its neighbours' even
            // when the names look alike, so check the wrapper on each line rather than assume the
            // run continues.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RegionUsage), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(RequestLock))));
            // TvText and TriggerText feed SetTvEnabled and SetTrigger as request handlers. Their
            // Help counterparts, TvHelp and TriggerHelp, are bound much further down to
            // QueryTvEnabled and QueryTrigger as ProcessResponseHandler.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TvText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(SetTvEnabled))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TriggerText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(SetTrigger))));
            // From here to FrequencyText, the stems of member and routine diverge: TimeText feeds
            // ResetSession, TimeHelp feeds ClearState, OffsetText feeds DisableUe, OffsetHelp
            // feeds SetFrequency and FrequencyText feeds SetPhase. The pairing is fixed only by
            // what sits on the same line.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TimeText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ResetSession))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TimeHelp), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ClearState))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OffsetText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(DisableUe))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OffsetHelp), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(SetFrequency))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FrequencyText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(SetPhase))));
            // From this line to RangeUzKeyword, each routine carries the stem of the member on the
            // next line. For example, SourceSelectKeyword feeds ProcessOnOffMode, OnOffModeKeyword
            // feeds ProcessOnOffUj, and OnOffUjKeyword feeds ProcessModeSelect. Because pairing is
            // per line, inserting, deleting or reordering a line changes which routine a given
            // member reaches, so edit the member and the routine together as a unit.
            handlers.Add(CreateHandler(new GetAssociatedMessage(SourceSelectKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffMode))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffModeKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffUj))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffUjKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessModeSelect))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeSelectKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffVa))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffVaKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffVc))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffVcKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffVd))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffVdKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessAngleSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AngleSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffUm))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffUmKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessIntSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffUo))));
            // OnOffUoKeyword feeds ProcessNotImplemented here. The member whose stem matches that
            // routine, NotImplementedKeyword, is on the next line and feeds ProcessResetState, in
            // keeping with the one-line offset of this run.
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffUoKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessNotImplemented))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(NotImplementedKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessResetState))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ResetStateKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessModeUp))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeUpKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessDecimalSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DecimalSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffUs))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffUsKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessMaxSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(MaxSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessDoubleSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessRangeSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeSettingKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessOnOffUw))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OnOffUwKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessRangeUx))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeUxKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessDoubleUy))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleUyKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessRangeUz))));
            // The offset pattern ends here. RangeUzKeyword feeds ProcessModeVi, but ModeViKeyword
            // is not the next member; it appears much later, in the ProcessResponseHandler run,
            // where it feeds ProcessUiName.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeUzKeyword), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ProcessModeVi))));
            // This line starts a run of GetCaption members with two-letter suffixes, bound to
            // Apply routines. C# identifiers are case-sensitive, so GetCaptionBS and GetCaptionBs
            // are different members, as are ApplyCommandValueBC and ApplyIntegerValueBc. A case
            // slip while editing still compiles whenever the other-case name exists, and it then
            // silently binds a different member.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBr), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyNumericValueBb))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBS), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyCommandValueBC))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBs), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerValueBc))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBT), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerValueBD))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBt), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyFlagValueBd))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBU), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyAngleValueBE))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBu), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyFractionValueBe))));
            // GetCaptionBV and GetCaptionBv feed ApplySelectionValueBF and ApplySelectionValueBf.
            // These four names differ only in the case of one letter, and each line keeps its own
            // case-matched pair.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBV), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplySelectionValueBF))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBv), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplySelectionValueBf))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBW), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyNumericValueBG))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBw), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyNumericValueBg))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBX), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyFlagValueBH))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBx), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBh))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBY), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBI))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBy), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyFlagValueBi))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBZ), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBJ))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBz), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBj))));
            // The prefix changes case here, from GetCaptionB to GetCaptionb. GetCaptionbA and
            // GetCaptionba are distinct from each other and from any GetCaptionB member, for the
            // same case-sensitivity reason.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionbA), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyDecimalRangeValueBK))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionba), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyFlagValueBk))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionbB), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBL))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionbb), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntegerRangeValueBl))));
            // GetCaptionbC closes the caption run and starts a Label-named chain. From here to
            // IntPercentLabel, each routine is named after the next line's member minus its Label
            // suffix. For example, ModeChoiceLabel feeds ApplyModeChoiceUpper and
            // ModeChoiceUpperLabel feeds ApplyStateChoice.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionbC), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyModeChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyModeChoiceUpper))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeChoiceUpperLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyStateChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(StateChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyPolarityChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(PolarityChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyLevelChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(LevelChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyRangeChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyToggleChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ToggleChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyDoubleRange))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleRangeLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyDoubleRangeAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleRangeAltLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyScaledValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ScaledValueLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyDoubleIfValid))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleIfValidLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyTenthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TenthValueLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyCheckedDouble))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(CheckedDoubleLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyToggleChoiceAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ToggleChoiceAltLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyIntPercent))));
            // IntPercentLabel feeds ApplyBoundedDouble. The member of that stem,
            // BoundedDoubleLabel, appears only in the later ProcessResponseHandler run, where it
            // feeds ReadRoundedReadout.
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntPercentLabel), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ApplyBoundedDouble))));
            // These four entries cross into names used later. ValueTxText feeds PowerOfTwoTy here,
            // while PowerOfTwoTyText feeds ValueTx further down as a ProcessResponseHandler. In
            // the same way, ValueUaText feeds PowerOfTwoUb here, and PowerOfTwoUbText feeds
            // ValueUa later on.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueTxText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(PowerOfTwoTy))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueUaText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(PowerOfTwoUb))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueUbText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(RangeUd))));
            // ValueUdText feeds RangeSw, and RangeSwText on the next line opens the CommandHandler
            // run. The routine-to-next-member offset therefore continues across the change of
            // delegate type.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueUdText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(RangeSw))));
            // This line through CountMatchText form a second CommandHandler run, chained the same
            // way. RangeSwText feeds ModeName, ModeNameText feeds FlagToggle, FlagToggleText feeds
            // InterfaceRespond, and so on down the run.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeSwText), ErrorAwareModel.CopyDelegate(new CommandHandler(ModeName))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeNameText), ErrorAwareModel.CopyDelegate(new CommandHandler(FlagToggle))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FlagToggleText), ErrorAwareModel.CopyDelegate(new CommandHandler(InterfaceRespond))));
            // InterfaceUpperMatch is bound here as a CommandHandler and again near the end as a
            // QueryHandler. The compiler resolves each `new` against the method group separately,
            // so both lines compile only while the group holds a member compatible with each
            // delegate type. Changing that signature for one use can break the other line.
            handlers.Add(CreateHandler(new GetAssociatedMessage(InterfaceRespondText), ErrorAwareModel.CopyDelegate(new CommandHandler(InterfaceUpperMatch))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(InterfaceUpperMatchText), ErrorAwareModel.CopyDelegate(new CommandHandler(AddressMatch))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AddressMatchText), ErrorAwareModel.CopyDelegate(new CommandHandler(DisableResponse))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DisableResponseText), ErrorAwareModel.CopyDelegate(new CommandHandler(EnableFlag))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(EnableFlagText), ErrorAwareModel.CopyDelegate(new CommandHandler(IntervalSecondsSetter))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntervalSecondsText), ErrorAwareModel.CopyDelegate(new CommandHandler(RespondCheck))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RespondCheckText), ErrorAwareModel.CopyDelegate(new CommandHandler(BaseToggle))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(BaseToggleText), ErrorAwareModel.CopyDelegate(new CommandHandler(CountMatch))));
            // ProcessRequestHandler resumes and holds through TdSettingText. CountMatchText feeds
            // DoubleSz, and the GetStatusText, GetResetText, GetAngleLimitText and GetNameText
            // entries each feed an Execute routine.
            handlers.Add(CreateHandler(new GetAssociatedMessage(CountMatchText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(DoubleSz))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetStatusText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ExecuteReset))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetResetText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ExecuteSetAngleLimit))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetAngleLimitText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ExecuteSetName))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetNameText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(ExecuteSetHeading))));
            // These two lines cross: TaSettingText feeds DoubleTb and DoubleSzText feeds
            // TaSetting. Each member's namesake routine is on the other line, so changing or
            // moving one of them needs the other checked as well.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TaSettingText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(DoubleTb))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleSzText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(TaSetting))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DoubleTbText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(TcFlag))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TcFlagText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(TdSetting))));
            // TdSettingText feeds TeSetting. TeSettingText reappears near the end of the
            // ProcessResponseHandler run, where it feeds ValueSw.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TdSettingText), ErrorAwareModel.CopyDelegate(new ProcessRequestHandler(TeSetting))));
            // This single ProcessResponseHandler entry sits between the request runs and the
            // QueryHandler run. ChannelHelp pairs with QueryTimeout here, and the same member and
            // routine are paired again with the same delegate type in the later mixed section.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ChannelHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryTimeout))));
            // This line through LabelUsage are bound as QueryHandler. PowerPrompt through
            // ReversePrompt feed the Query routine of their own stem. LabelError feeds QueryLabel
            // and LabelUsage feeds QueryChannel, which completes the Label and Channel stems left
            // open by the CommandHandler run.
            handlers.Add(CreateHandler(new GetAssociatedMessage(PowerPrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryPower))));
            // QueryLevel2 here and QueryLevel in the later mixed section are separate routines,
            // and both are bound as QueryHandler.
            handlers.Add(CreateHandler(new GetAssociatedMessage(LevelPrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryLevel2))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntensityPrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryIntensity))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntervalPrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryInterval))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(MutePrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryMute))));
            // QueryMode is bound here as a QueryHandler and again near the end, for GetDelayText,
            // as a ProcessResponseHandler. As with InterfaceUpperMatch, the method group must
            // offer a compatible member for each delegate type.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModePrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryMode))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(InvertPrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryInvert))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ReversePrompt), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryReverse))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(LabelError), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryLabel))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(LabelUsage), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryChannel))));
            // ProcessResponseHandler is used for every entry from QueryTvEnabled to
            // QuerySelectedMode, including the routines named Apply… and Read…. The wrapper on the
            // line, not the routine's name, decides which delegate type the routine is bound as.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TvHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryTvEnabled))));
            // TriggerHelp through CountHelp pair Help and Text members with Query routines whose
            // stems mostly differ from theirs. For example, FrequencyHelp feeds QueryElapsed and
            // PhaseText feeds QueryDuration.
            handlers.Add(CreateHandler(new GetAssociatedMessage(TriggerHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryTrigger))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FrequencyHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryElapsed))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(PhaseText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryDuration))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(PhaseHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryCount))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DurationText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryTotal))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(DurationHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryOffset))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(CountText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryStart))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(CountHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryPoint))));
            // PointText feeds ProcessAverageSamples and opens a Keyword chain running to
            // AverageOfQnKeyword. On each of these lines the routine carries the stem of the next
            // line's member, the same one-line offset as in the request-side Keyword run.
            handlers.Add(CreateHandler(new GetAssociatedMessage(PointText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageSamples))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageSamplesKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessSampleAt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(SampleAtKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageWindow))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageWindowKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessFirstValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FirstValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessSecondValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(SecondValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessThirdValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ThirdValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessFourthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FourthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessFifthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FifthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessSixthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(SixthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessSeventhValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(SeventhValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessEighthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(EighthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessNinthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(NinthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessTenthValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TenthValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessEleventhValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(EleventhValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfM))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfMKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessIndexedSampleM))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IndexedSampleMKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfN))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfNKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessIndexedSampleN))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IndexedSampleNKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfNn))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfNnKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessOValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OValueKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessOValueSimple))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(OValueSimpleKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfP))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfPKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfPn))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfPnKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfQ))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfQKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessAverageOfQn))));
            // AverageOfQnKeyword feeds ProcessSourceSelect. SourceSelectKeyword is the member that
            // opened the request-side Keyword run, where it feeds ProcessOnOffMode.
            handlers.Add(CreateHandler(new GetAssociatedMessage(AverageOfQnKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessSourceSelect))));
            // ModeViKeyword and UiNameKeyword link this run back to the request side.
            // ModeViKeyword completes the stem of ProcessModeVi, and UiNameKeyword feeds
            // ApplyTargetValueAO, which leads into the response-side GetCaption run.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeViKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ProcessUiName))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(UiNameKeyword), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAO))));
            // This GetCaption run uses a different set of suffixes from the request-side run. It
            // ends with GetCaptionBR, which differs from the request-side GetCaptionBr only in
            // case and is a different member.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBe), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAo))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBf), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAp))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBG), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAQ))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBg), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyModeValueAq))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBj), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyRangeValueAt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBK), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAU))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBk), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAu))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBL), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAV))));
            // Binding a routine only creates a delegate and does not call it. ThrowNotSupportedAv
            // is not run while the list is built, so building the table succeeds whatever that
            // routine does when it is later invoked.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBl), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ThrowNotSupportedAv))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBM), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplySelectionValueAW))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBm), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyRoundedValueAw))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBN), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAX))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBn), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyCountValueAx))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBO), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyRoundedValueAY))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBo), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyLimitValueAy))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBP), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyTargetValueAZ))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyCountValueAz))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBQ), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyRoundedValueBA))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBq), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyLimitValueBa))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCaptionBR), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplySelectionValueBB))));
            // This Label chain runs from BoundedDoubleLabel to StatusXLabel with Read and Apply
            // routines. On most lines the routine's stem is the next line's member, but not on
            // all.
            handlers.Add(CreateHandler(new GetAssociatedMessage(BoundedDoubleLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedReadout))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedReadoutLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ApplyStatusChoice))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(StatusChoiceLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadIntReadout))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntReadoutLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadIntReadoutAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(IntReadoutAltLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadFlagReadout))));
            // The offset breaks here. ReadFlagReadout, on the line above, takes its stem from
            // FlagReadoutLabel two lines down, and this line's member, RoundedReadoutAltLabel, is
            // the stem of the routine bound on the next line.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedReadoutAltLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAngle))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FlagReadoutLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedReadoutAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAngleLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadStringReadout))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(StringReadoutLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadStringReadoutAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(StringReadoutAltLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedPair))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedPairLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedPairAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedPairAltLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadFlagAn))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FlagAnLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAk))));
            // RoundedAkLabel and RoundedAKLabel, ReadFlagAO and ReadFlagAo, and the RoundedAl and
            // RoundedAL pairs each differ only by letter case. Every one of these names is a
            // separate member, so an edit must keep the exact case on both halves of the line.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAkLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAK))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAKLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadFlagAO))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FlagAOLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAl))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAlLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAL))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedALLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAi))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAiLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadFlagAo))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FlagAoLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAN))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedANLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadRoundedAm))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedAmLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadStatusY))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(StatusYLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ReadStatusX))));
            // StatusXLabel feeds ModeSelection, which starts a ModeSelection chain that runs into
            // PrimaryAddress and the RoundedValue entries.
            handlers.Add(CreateHandler(new GetAssociatedMessage(StatusXLabel), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ModeSelection))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeSelectionText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ModeSelectionZ))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeSelectionZText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ModeSelectionY))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeSelectionYText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ModeSelectionAj))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ModeSelectionAjText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(PrimaryAddress))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(PrimaryAddressText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueAg))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueAgText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueAh))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueAhText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(FixedLimitValue))));
            // From here, neighbouring lines swap stems in pairs. RoundedValueWText feeds
            // RoundedValueAf and RoundedValueAfText feeds RoundedValueW, and the FixedRangeValue,
            // AddressAc/CounterAd and RoundedValueAd/ValueTz pairs that follow are arranged the
            // same way.
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueWText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueAf))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueAfText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueW))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(FixedRangeValueText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueAgAlt))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueAgAltText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(FixedRangeValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(AddressAcText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(CounterAd))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(CounterAdText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(AddressAc))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RoundedValueAdText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueTz))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueTzText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(RoundedValueAd))));
            // This line through RangeUdText are the response-side halves of the crossed request
            // entries. PowerOfTwoTyText feeds ValueTx, PowerOfTwoUbText feeds ValueUa and
            // RangeUdText feeds ValueUb, mirroring ValueTxText feeding PowerOfTwoTy earlier.
            handlers.Add(CreateHandler(new GetAssociatedMessage(PowerOfTwoTyText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueTx))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueTyText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueUc))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueUcText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueTy))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(PowerOfTwoUbText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueUa))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(RangeUdText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueUb))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(TeSettingText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ValueSw))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ValueSwText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QuerySelectedMode))));
            // After this point the delegate type changes from line to line between QueryHandler
            // and ProcessResponseHandler. Each line's wrapper decides the binding, so copying a
            // neighbouring line as a template can carry over the wrong delegate type.
            handlers.Add(CreateHandler(new GetAssociatedMessage(SelectedModeText), ErrorAwareModel.CopyDelegate(new QueryHandler(ActiveMode))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(ActiveModeText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryLocalAddress))));
            // GetIpAddressText feeds InterfaceUpperMatch as a QueryHandler. That same routine is
            // bound earlier as a CommandHandler for InterfaceUpperMatchText.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetIpAddressText), ErrorAwareModel.CopyDelegate(new QueryHandler(InterfaceUpperMatch))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetUnimplementedText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryRemoteAddress))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetRemoteNameText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryEnabledState))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetEnabledStateText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryLevel))));
            // GetSetWithErrorText feeds QuerySampleCount as a ProcessResponseHandler, even though
            // the lines on either side bind Query routines as QueryHandler.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetSetWithErrorText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QuerySampleCount))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetNextValueText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryElementCount))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetElapsedSessionText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetLevel))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetTargetText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetTolerance))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetLevelSettingText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetTarget))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetToleranceText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetDelay))));
            // GetDelayText feeds QueryMode as a ProcessResponseHandler, the second binding of that
            // routine name. GetModeText on the next line then feeds QueryPolarity.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetDelayText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryMode))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetModeText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryPolarity))));
            // Same message member, routine and delegate type as the earlier ChannelHelp entry, so
            // the returned list holds two separately created MessageHandler objects for that pair,
            // at different positions.
            handlers.Add(CreateHandler(new GetAssociatedMessage(ChannelHelp), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryTimeout))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetLocalAddressText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryIpAddress))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetRemoteAddressText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryRemoteName))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetLevelText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetWithError))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetSampleCountText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryServiceName))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetServiceNameText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(ExecuteSetOffset))));
            // GetOffsetText through GetCapabilityText are bound as QueryHandler, each feeding a
            // Query routine whose stem belongs to a different Get member. For example,
            // GetOffsetText feeds QueryFirstValue and GetFirstValueText feeds QueryNextValue.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetOffsetText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryFirstValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetFirstValueText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryNextValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetElementCountText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryElapsedStart))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetElapsedStartText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryElapsedSession))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetPolarityText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryCapability))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetCapabilityText), ErrorAwareModel.CopyDelegate(new QueryHandler(QueryStatus))));
            // The table ends with three ProcessResponseHandler entries. GetHeadingText feeds
            // QueryScaledValue, GetScaledValueText feeds QueryNamedTarget and GetNamedTargetText
            // feeds QueryHeadingValue.
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetHeadingText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryScaledValue))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetScaledValueText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryNamedTarget))));
            handlers.Add(CreateHandler(new GetAssociatedMessage(GetNamedTargetText), ErrorAwareModel.CopyDelegate(new ProcessResponseHandler(QueryHeadingValue))));

            // The list is returned as built. Its first element comes from the LabelHelp line and
            // its last from the GetNamedTargetText line, with every line in between contributing
            // exactly one element in written order.
            return handlers;
        }
    }
}
