/*
 * Answers text commands that read or change a simulated chiller and the handler's own interface
 * settings. Each handler takes the command argument, and some also a ChillerSimulator, and returns
 * a ProcessResult from CreateResult, whose first argument is reply text and second an error text
 * taken from StringTable. Each handler is followed by a public method that returns one fixed
 * StringTable entry. Queries accept only an empty argument, while setters need one and either
 * match it against StringTable keywords or parse it as a number. Several setter and query pairs
 * share state, such as SelectedMode, IsAltMode, the device masks and ShouldRespond.
 */
using VirtualControlPanel.Communications.Simulator.Models;
using VirtualControlPanel.Products.Enums;
using Localization;
using System;
using System.Linq;
using System.Net;

namespace App.Curves
{
    internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
    {
        /// <summary>
        /// Query only. It reads the device's mode text and folds it onto one of four canonical
        /// replies. Each canonical value has two accepted spellings, and the reply is always the
        /// first one of the pair. For example, if GetModeSelection returns StringSlot12, the reply
        /// is StringSlot283. A device value outside the eight accepted strings gives error
        /// StringSlot41, and any non-empty argument gives error StringSlot52 without reading the
        /// device.
        /// </summary>
        ProcessResult ModeSelection(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
            {
                // These are ordinal, case-sensitive string comparisons, so the device must return
                // the exact table spelling to be recognised. The checks run in order and the first
                // match wins.
                string setValue = device.GetModeSelection();
                if (setValue == StringTable.StringSlot283() || setValue == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
                if (setValue == StringTable.StringSlot284() || setValue == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
                if (setValue == StringTable.StringSlot285() || setValue == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
                if (setValue == StringTable.StringSlot18() || setValue == StringTable.StringSlot45())     return CreateResult(StringTable.StringSlot18(), null);
                // An unrecognised device value is reported as an error with no reply text, not
                // passed through to the caller.
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            else
                return                                                                                   CreateResult(null, StringTable.StringSlot52());
        }

        /// <summary>
        /// Does not depend on any handler or device state. The entry it returns is fixed.
        /// </summary>
        public string ModeSelectionText()
        {
            return                                                                                       StringTable.StringSlot455();
        }

        /// <summary>
        /// Uses the same four-way mapping and error codes as ModeSelection but reads
        /// GetModeSelectionZ. Any change to the accepted spellings has to be repeated in each of
        /// the four mode handlers to keep their answers consistent.
        /// </summary>
        ProcessResult ModeSelectionZ(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
            {
                string setValue = device.GetModeSelectionZ();
                // Same pairs as in ModeSelection. For example, a device value of StringSlot20 is
                // answered as StringSlot285.
                if (setValue == StringTable.StringSlot283() || setValue == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
                if (setValue == StringTable.StringSlot284() || setValue == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
                if (setValue == StringTable.StringSlot285() || setValue == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
                if (setValue == StringTable.StringSlot18() || setValue == StringTable.StringSlot45())     return CreateResult(StringTable.StringSlot18(), null);
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            else
                return                                                                                   CreateResult(null, StringTable.StringSlot52());
        }

        public string ModeSelectionZText()
        {
            return                                                                                       StringTable.StringSlot456();
        }

        /// <summary>
        /// Same mapping as ModeSelection, applied to GetModeSelectionY. Errors are StringSlot41 for
        /// an unknown device value and StringSlot52 for any argument.
        /// </summary>
        ProcessResult ModeSelectionY(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
            {
                string setValue = device.GetModeSelectionY();
                if (setValue == StringTable.StringSlot283() || setValue == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
                if (setValue == StringTable.StringSlot284() || setValue == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
                if (setValue == StringTable.StringSlot285() || setValue == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
                if (setValue == StringTable.StringSlot18() || setValue == StringTable.StringSlot45())     return CreateResult(StringTable.StringSlot18(), null);
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            else
                return                                                                                   CreateResult(null, StringTable.StringSlot52());
        }

        public string ModeSelectionYText()
        {
            return                                                                                       StringTable.StringSlot457();
        }

        /// <summary>
        /// Same mapping as ModeSelection, applied to GetModeSelectionAj. Because StringSlot45 is
        /// paired with StringSlot18, either device spelling replies StringSlot18.
        /// </summary>
        ProcessResult ModeSelectionAj(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
            {
                string setValue = device.GetModeSelectionAj();
                if (setValue == StringTable.StringSlot283() || setValue == StringTable.StringSlot12())   return CreateResult(StringTable.StringSlot283(), null);
                if (setValue == StringTable.StringSlot284() || setValue == StringTable.StringSlot11())   return CreateResult(StringTable.StringSlot284(), null);
                if (setValue == StringTable.StringSlot285() || setValue == StringTable.StringSlot20())   return CreateResult(StringTable.StringSlot285(), null);
                if (setValue == StringTable.StringSlot18() || setValue == StringTable.StringSlot45())     return CreateResult(StringTable.StringSlot18(), null);
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            else
                return                                                                                   CreateResult(null, StringTable.StringSlot52());
        }

        public string ModeSelectionAjText()
        {
            return                                                                                       StringTable.StringSlot458();
        }

        /// <summary>
        /// Query only. The reply is whatever FirstToken returns for the device's primary address
        /// string. Any argument is rejected with StringSlot52, so this command cannot set the
        /// address.
        /// </summary>
        ProcessResult PrimaryAddress(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(FirstToken(device.GetPrimaryAddress()), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string PrimaryAddressText()
        {
            return                                                                                       StringTable.StringSlot459();
        }

        /// <summary>
        /// With no argument, the reply is the device's current Ag value passed through
        /// BaseModel.Round with 3, then turned to text with double.ToString. That uses the current
        /// culture, so the decimal separator follows the host settings. With the StringSlot24 or
        /// StringSlot25 keyword, it instead reports one of two related device values. Any other
        /// argument gives StringSlot41.
        /// </summary>
        ProcessResult RoundedValueAg(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueAg(), 3).ToString(), null);
            // Upper-casing lets a caller send the keyword in lower case, as long as the table
            // spelling is upper case. ToUpper follows the current culture.
            argument = argument.ToUpper();
            // For this command, StringSlot24 returns GetSquaredLimit and StringSlot25 returns
            // GetUpperSetpoint. Both are rounded the same way as the plain query.
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(device.GetSquaredLimit(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(device.GetUpperSetpoint(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueAgText()
        {
            return                                                                                       StringTable.StringSlot460();
        }

        /// <summary>
        /// Same shape as RoundedValueAg but for the Ah value. Here StringSlot24 maps to
        /// GetLowerSetpoint and StringSlot25 maps to GetNegSquaredLimit, so the keyword-to-getter
        /// pairing differs from the Ag command.
        /// </summary>
        ProcessResult RoundedValueAh(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueAh(), 3).ToString(), null);
            argument = argument.ToUpper();
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(device.GetLowerSetpoint(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(device.GetNegSquaredLimit(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueAhText()
        {
            return                                                                                       StringTable.StringSlot461();
        }

        /// <summary>
        /// The plain query reads GetFixedLimitValue from the device. The two keyword answers are
        /// constants held in this handler: StringSlot24 gives 100000 and StringSlot25 gives 0. Both
        /// still pass through BaseModel.Round so they are formatted like the live value.
        /// </summary>
        ProcessResult FixedLimitValue(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetFixedLimitValue(), 3).ToString(), null);
            argument = argument.ToUpper();
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(100000d, 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(0d, 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string FixedLimitValueText()
        {
            return                                                                                       StringTable.StringSlot462();
        }

        ProcessResult RoundedValueW(string argument, ChillerSimulator device)
        {
            // The plain query reads GetValueW from the device, even though the keyword answers
            // come from this handler.
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueW(), 3).ToString(), null);
            argument = argument.ToUpper();
            // For this value, the two limits come from MaxPercent() and MinPercent() on this handler,
            // not from the device.
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(MaxPercent(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(MinPercent(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueWText()
        {
            return                                                                                       StringTable.StringSlot463();
        }

        /// <summary>
        /// The plain query reads GetValueAf. StringSlot24 reports GetPeakLimit and StringSlot25
        /// reports GetTroughLimit, each passed through BaseModel.Round with 3.
        /// </summary>
        ProcessResult RoundedValueAf(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueAf(), 3).ToString(), null);
            argument = argument.ToUpper();
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(device.GetPeakLimit(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(device.GetTroughLimit(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueAfText()
        {
            return                                                                                       StringTable.StringSlot464();
        }

        /// <summary>
        /// The plain query reads and rounds GetFixedRangeValue. The keyword answers are literal
        /// constants that skip BaseModel.Round.
        /// </summary>
        ProcessResult FixedRangeValue(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetFixedRangeValue(), 3).ToString(), null);
            argument = argument.ToUpper();
            // 25.5 and 0.1 are formatted with the current culture, so a host that uses a comma
            // separator replies "25,5" and "0,1".
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(25.5.ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(0.1.ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string FixedRangeValueText()
        {
            return                                                                                       StringTable.StringSlot465();
        }

        /// <summary>
        /// Same pattern as the other rounded queries, but for the AgAlt value. StringSlot24 reports
        /// GetSupplyLimit and StringSlot25 reports GetFloorLimit.
        /// </summary>
        ProcessResult RoundedValueAgAlt(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueAgAlt(), 3).ToString(), null);
            argument = argument.ToUpper();
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(device.GetSupplyLimit(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(device.GetFloorLimit(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueAgAltText()
        {
            return                                                                                       StringTable.StringSlot466();
        }

        /// <summary>
        /// Query only, like PrimaryAddress. The device's Ac address string goes through FirstToken,
        /// and any argument is rejected with StringSlot52.
        /// </summary>
        ProcessResult AddressAc(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(FirstToken(device.GetAddressAc()), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string AddressAcText()
        {
            return                                                                                       StringTable.StringSlot467();
        }

        /// <summary>
        /// Query only. The counter's own ToString is used with no rounding step, unlike the
        /// neighbouring value queries.
        /// </summary>
        ProcessResult CounterAd(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.GetCounterAd().ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string CounterAdText()
        {
            return                                                                                       StringTable.StringSlot468();
        }

        /// <summary>
        /// StringSlot24 reports GetEstimatedLoad and StringSlot25 reports GetEstimatedPower. The
        /// plain query reports GetValueAd. All three are passed through BaseModel.Round with 3.
        /// </summary>
        ProcessResult RoundedValueAd(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(BaseModel.Round(device.GetValueAd(), 3).ToString(), null);
            argument = argument.ToUpper();
            if (argument == StringTable.StringSlot24())                                                  return CreateResult(BaseModel.Round(device.GetEstimatedLoad(), 3).ToString(), null);
            if (argument == StringTable.StringSlot25())                                                  return CreateResult(BaseModel.Round(device.GetEstimatedPower(), 3).ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot41());
        }

        public string RoundedValueAdText()
        {
            return                                                                                       StringTable.StringSlot469();
        }

        /// <summary>
        /// With an empty argument, the reply is the device's HighStageBits as text. The value is
        /// read directly from the property, with no rounding.
        /// </summary>
        ProcessResult ValueTz(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.HighStageBits.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueTzText()
        {
            return                                                                                       StringTable.StringSlot470();
        }

        /// <summary>
        /// Reads the device's LowStageBits. This is a different property from the LowStageMask that
        /// PowerOfTwoTy writes and ValueTy reads.
        /// </summary>
        ProcessResult ValueTx(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.LowStageBits.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueTxText()
        {
            return                                                                                       StringTable.StringSlot471();
        }

        /// <summary>
        /// Setter for LowStageMask. The argument must parse as a uint, and BaseModel.IsPowerOfTwo
        /// must accept it. uint.TryParse rejects negative values, fractions and anything above
        /// uint.MaxValue. For example, "8" is stored if IsPowerOfTwo(8) is true, while "abc" is
        /// rejected. An empty argument gives StringSlot81.
        /// </summary>
        ProcessResult PowerOfTwoTy(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (uint.TryParse(argument, out uint value))
                {
                    if (BaseModel.IsPowerOfTwo(value))
                    {
                        // Only a value that passed both checks reaches the device. ValueTy reads
                        // it back.
                        device.LowStageMask = value;
                        return                                                                           CreateResult(null, null);
                    }
                }
                // A parse failure and a value refused by IsPowerOfTwo give the same StringSlot41
                // error, so the caller cannot tell them apart.
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string PowerOfTwoTyText()
        {
            return                                                                                       StringTable.StringSlot472();
        }

        /// <summary>
        /// Reads back LowStageMask, which PowerOfTwoTy sets.
        /// </summary>
        ProcessResult ValueTy(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.LowStageMask.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueTyText()
        {
            return                                                                                       StringTable.StringSlot473();
        }

        /// <summary>
        /// Reads PumpBits. This is separate from PumpMask, which RangeUd writes and ValueUd reads.
        /// </summary>
        ProcessResult ValueUc(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.PumpBits.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueUcText()
        {
            return                                                                                       StringTable.StringSlot474();
        }

        /// <summary>
        /// Reads CompressorBits. This is separate from CompressorMask, which PowerOfTwoUb writes.
        /// </summary>
        ProcessResult ValueUa(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.CompressorBits.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueUaText()
        {
            return                                                                                       StringTable.StringSlot475();
        }

        /// <summary>
        /// Setter for CompressorMask. It has the same parsing and error codes as PowerOfTwoTy, plus
        /// one extra rule that excludes 1.
        /// </summary>
        ProcessResult PowerOfTwoUb(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (uint.TryParse(argument, out uint value))
                {
                    // Math.Pow(2d, 0d) is 1. The uint is widened to double for the comparison, so
                    // "1" is refused with StringSlot41 even if IsPowerOfTwo(1) holds, while "2" is
                    // accepted if IsPowerOfTwo(2) holds.
                    if (BaseModel.IsPowerOfTwo(value) && value != Math.Pow(2d, 0d))
                    {
                        // ValueUb reads this mask back.
                        device.CompressorMask = value;
                        return                                                                           CreateResult(null, null);
                    }
                }
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string PowerOfTwoUbText()
        {
            return                                                                                       StringTable.StringSlot476();
        }

        /// <summary>
        /// Reads back CompressorMask as written by PowerOfTwoUb.
        /// </summary>
        ProcessResult ValueUb(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.CompressorMask.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueUbText()
        {
            return                                                                                       StringTable.StringSlot477();
        }

        /// <summary>
        /// Setter for PumpMask that accepts any whole number from 0 to 65535, the range of 16 bits.
        /// For example, "65535" is stored, while "65536" parses but fails the range check. Unlike
        /// RangeSw, an out-of-range number here gives the same StringSlot41 error as unparseable
        /// text.
        /// </summary>
        ProcessResult RangeUd(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (uint.TryParse(argument, out uint value))
                {
                    if (value >= 0u && value <= 65535u)
                    {
                        // ValueUd reads this back.
                        device.PumpMask = value;
                        return                                                                           CreateResult(null, null);
                    }
                }
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string RangeUdText()
        {
            return                                                                                       StringTable.StringSlot478();
        }

        /// <summary>
        /// Reads back PumpMask, which RangeUd sets.
        /// </summary>
        ProcessResult ValueUd(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.PumpMask.ToString(), null);
            return                                                                                       CreateResult(StringTable.StringSlot52(), null);
        }

        public string ValueUdText()
        {
            return                                                                                       StringTable.StringSlot479();
        }

        /// <summary>
        /// Setter for StatusFlags that takes 0 to 31, the values that fit in five bits. Three
        /// errors are distinguished here. For example, "31" is stored, "32" gives StringSlot87
        /// because it parses but is out of range, "abc" gives StringSlot41, and an empty argument
        /// gives StringSlot81.
        /// </summary>
        ProcessResult RangeSw(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (uint.TryParse(argument, out uint value))
                {
                    if (value <= 31u && value >= 0u)
                    {
                        // ValueSw reports this value.
                        device.StatusFlags = value;
                        return                                                                           CreateResult(null, null);
                    }
                    return                                                                               CreateResult(null, StringTable.StringSlot87());
                }
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string RangeSwText()
        {
            return                                                                                       StringTable.StringSlot191();
        }

        /// <summary>
        /// Stores one of five keywords in SelectedMode, which QuerySelectedMode returns. The stored
        /// value is the table entry, not the caller's text. For example, a lower-case form of
        /// StringSlot193 stores the table spelling StringSlot193. An unmatched keyword returns
        /// StringSlot41 before any assignment, so SelectedMode keeps its previous value.
        /// </summary>
        ProcessResult ModeName(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot192())                                             SelectedMode = StringTable.StringSlot192();
                else if (argument == StringTable.StringSlot193())                                        SelectedMode = StringTable.StringSlot193();
                else if (argument == StringTable.StringSlot194())                                        SelectedMode = StringTable.StringSlot194();
                else if (argument == StringTable.StringSlot195())                                        SelectedMode = StringTable.StringSlot195();
                else if (argument == StringTable.StringSlot31())                                         SelectedMode = StringTable.StringSlot31();
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        /// <summary>
        /// ModeName's description entry. It is separate from SelectedModeText, which describes the
        /// query.
        /// </summary>
        public string ModeNameText()
        {
            return                                                                                       StringTable.StringSlot188();
        }

        /// <summary>
        /// Sets IsAltMode from two keyword pairs. StringSlot11 or StringSlot189 clears it, and
        /// StringSlot12 or StringSlot190 sets it. ActiveMode reports the flag using StringSlot190
        /// or StringSlot189, so a value set with either spelling is read back in that second form.
        /// </summary>
        ProcessResult FlagToggle(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot11() || argument == StringTable.StringSlot189())   IsAltMode = false;
                else if (argument == StringTable.StringSlot12() || argument == StringTable.StringSlot190()) IsAltMode = true;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string FlagToggleText()
        {
            return                                                                                       StringTable.StringSlot196();
        }

        /// <summary>
        /// The argument names a group of interfaces. ShouldRespond becomes true only if this
        /// handler's InterfaceKind belongs to that group, and false otherwise, so the command can
        /// switch responding off as well as on. For example, with InterfaceKind USB, StringSlot9
        /// makes it true and StringSlot7 makes it false. An unknown argument leaves ShouldRespond
        /// unchanged.
        /// </summary>
        ProcessResult InterfaceRespond(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot10() || argument == StringTable.StringSlot197())
                {
                    // StringSlot10 and StringSlot197 cover three interface kinds together: Modbus,
                    // RS and EtherCAT.
                    ShouldRespond = (InterfaceKind == EInterface.Modbus) || (InterfaceKind == EInterface.RS) || (InterfaceKind == EInterface.EtherCAT);
                }
                else if (argument == StringTable.StringSlot9() || argument == StringTable.StringSlot198())
                {
                    ShouldRespond = (InterfaceKind == EInterface.USB);
                }
                else if (argument == StringTable.StringSlot7())
                {
                    ShouldRespond = (InterfaceKind == EInterface.LAN);
                }
                else if (argument == StringTable.StringSlot8())
                {
                    ShouldRespond = (InterfaceKind == EInterface.GPIB);
                }
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string InterfaceRespondText()
        {
            return                                                                                       StringTable.StringSlot199();
        }

        /// <summary>
        /// Accepted only when InterfaceKind is LAN. On LAN, the four keywords StringSlot11 to
        /// StringSlot14 return success. Nothing in this method stores them or changes any field.
        /// </summary>
        ProcessResult InterfaceUpperMatch(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                // The interface check comes before the keyword check. On any other interface,
                // every non-empty argument gives StringSlot200, valid or not.
                if (InterfaceKind == EInterface.LAN)
                {
                    argument = argument.ToUpper();
                    if (argument == StringTable.StringSlot14() || argument == StringTable.StringSlot12()) return CreateResult(null, null);
                    if (argument == StringTable.StringSlot13() || argument == StringTable.StringSlot11()) return CreateResult(null, null);
                    return                                                                               CreateResult(null, StringTable.StringSlot41());
                }
                else
                    return                                                                               CreateResult(null, StringTable.StringSlot200());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string InterfaceUpperMatchText()
        {
            return                                                                                       StringTable.StringSlot201();
        }

        /// <summary>
        /// On LAN, the argument is parsed as an IP address and compared with BoundAddress. A
        /// different address clears ShouldRespond. A matching one leaves ShouldRespond as it was
        /// and does not set it to true. An empty argument, or unparseable text on LAN, gives
        /// StringSlot52. A non-LAN interface with an argument gives StringSlot200.
        /// </summary>
        ProcessResult AddressMatch(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (InterfaceKind == EInterface.LAN)
                {
                    // IPAddress.TryParse accepts both IPv4 and IPv6 text. Failure is not reported
                    // here and reaches the final StringSlot52 return.
                    if (IPAddress.TryParse(argument, out IPAddress address))
                    {
                        // IPAddress.Equals compares the address family before the bytes, so an
                        // IPv4-mapped IPv6 form does not equal the plain IPv4 form and will clear
                        // ShouldRespond.
                        if (!address.Equals(BoundAddress))                                               ShouldRespond = false;
                        return                                                                           CreateResult(null, null);
                    }
                }
                else
                    return                                                                               CreateResult(null, StringTable.StringSlot200());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string AddressMatchText()
        {
            return                                                                                       StringTable.StringSlot202();
        }

        /// <summary>
        /// Takes no argument. On LAN it always clears ShouldRespond. On other interfaces it gives
        /// StringSlot200. Any argument gives StringSlot52 before the interface is checked.
        /// </summary>
        ProcessResult DisableResponse(string argument)
        {
            if (BaseModel.IsEmpty(argument))
            {
                if (InterfaceKind == EInterface.LAN)
                {
                    ShouldRespond = false;
                    return                                                                               CreateResult(null, null);
                }
                else
                    return                                                                               CreateResult(null, StringTable.StringSlot200());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string DisableResponseText()
        {
            return                                                                                       StringTable.StringSlot223();
        }

        /// <summary>
        /// Sets IsActive2. StringSlot13 or StringSlot11 sets it to true, and StringSlot14 or
        /// StringSlot12 sets it to false. BaseToggle and TcFlag use the same two keyword pairs for
        /// their own flags.
        /// </summary>
        ProcessResult EnableFlag(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot13() || argument == StringTable.StringSlot11())    IsActive2 = true;
                else if (argument == StringTable.StringSlot14() || argument == StringTable.StringSlot12()) IsActive2 = false;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string EnableFlagText()
        {
            return                                                                                       StringTable.StringSlot224();
        }

        /// <summary>
        /// Sets IntervalSeconds to a whole number from 1 to 3600, or to a bound by keyword. Numbers
        /// are tried first. For example, "60" is stored, while "0" and "3601" parse but give
        /// StringSlot87. If the argument does not parse, StringSlot24 sets 3600, StringSlot25 sets
        /// 1, and anything else gives StringSlot41.
        /// </summary>
        ProcessResult IntervalSecondsSetter(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                // Upper-casing has no effect on digits. It only matters for the keyword
                // comparisons further down.
                if (uint.TryParse(argument, out uint value))
                {
                    if (value <= 3600u && value >= 1u)
                    {
                        IntervalSeconds = value;
                        return                                                                           CreateResult(null, null);
                    }
                    return                                                                               CreateResult(null, StringTable.StringSlot87());
                }
                // The keyword values equal the numeric bounds checked above, so both paths keep
                // IntervalSeconds within 1 to 3600.
                if (argument == StringTable.StringSlot24())                                              IntervalSeconds = 3600u;
                else if (argument == StringTable.StringSlot25())                                         IntervalSeconds = 1u;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string IntervalSecondsText()
        {
            return                                                                                       StringTable.StringSlot480();
        }

        /// <summary>
        /// Clears ShouldRespond when the argument is empty or is one of the six interface keywords
        /// that InterfaceRespond also accepts. Any other argument gives StringSlot52 and leaves the
        /// flag unchanged. The argument is not upper-cased here, so it must match the table
        /// spelling exactly.
        /// </summary>
        ProcessResult RespondCheck(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (
                    argument == StringTable.StringSlot10() ||
                    argument == StringTable.StringSlot197() ||
                    argument == StringTable.StringSlot7() ||
                    argument == StringTable.StringSlot8() ||
                    argument == StringTable.StringSlot198() ||
                    argument == StringTable.StringSlot9()
                    )
                {
                    ShouldRespond = false;
                    return                                                                               CreateResult(null, null);
                }
            }
            else
            {
                // With no argument, responding is switched off unconditionally, whatever
                // InterfaceKind is.
                ShouldRespond = false;
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string RespondCheckText()
        {
            return                                                                                       StringTable.StringSlot481();
        }

        /// <summary>
        /// Drives ErrorAwareModel's error state through base.SetErrorState. StringSlot13 or
        /// StringSlot11 sets it, and StringSlot14 or StringSlot12 clears it. Any other keyword
        /// gives StringSlot41 and the state is left alone.
        /// </summary>
        ProcessResult BaseToggle(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot13() || argument == StringTable.StringSlot11())    base.SetErrorState(true);
                else if (argument == StringTable.StringSlot14() || argument == StringTable.StringSlot12()) base.SetErrorState(false);
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string BaseToggleText()
        {
            return                                                                                       StringTable.StringSlot482();
        }

        /// <summary>
        /// Checks a caller-given count against the number of Channels, so an argument is required.
        /// </summary>
        ProcessResult CountMatch(string argument)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                // This is a plain string comparison against the decimal count, so leading zeros, a
                // sign or spaces never match. With seven handlers, "7" matches and "07" does not.
                // A mismatch is not reported as an error: StringSlot483 goes back as the reply
                // text. Channels is counted afresh on every call.
                if (argument != Channels.Count().ToString())
                    return                                                                               CreateResult(StringTable.StringSlot483(), null);
                else
                    return                                                                               CreateResult(null, null);
            }
            // An empty argument is an error here. It is not treated as a query for the count.
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string CountMatchText()
        {
            return                                                                                       StringTable.StringSlot484();
        }

        /// <summary>
        /// Sets SupplyTemperature to a number from 0 to 10 inclusive, with the range checked before
        /// truncation. For example, "2.34567" passes the check, 2.34567 × 1000 = 2345.67, the int
        /// cast gives 2345, and 2.345 is stored. Parsing uses the current culture's separators.
        /// StringSlot24 and StringSlot25 set the bounds 10 and 0 directly.
        /// </summary>
        ProcessResult DoubleSz(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (double.TryParse(argument, out double value))
                {
                    if (value <= 10d && value >= 0d)
                    {
                        // The int cast truncates toward zero rather than rounding, so at most
                        // three decimals are kept. Within the checked range, the product stays far
                        // below int's limit.
                        device.SupplyTemperature = (int)(value * 1000d) / 1000d;
                        return                                                                           CreateResult(null, null);
                    }
                    // A number outside 0 to 10 gives StringSlot87, which is distinct from the
                    // StringSlot41 given for text that is neither a number nor a keyword.
                    return                                                                               CreateResult(null, StringTable.StringSlot87());
                }
                if (argument == StringTable.StringSlot24())                                              device.SupplyTemperature = 10d;
                else if (argument == StringTable.StringSlot25())                                         device.SupplyTemperature = 0d;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string DoubleSzText()
        {
            return                                                                                       StringTable.StringSlot485();
        }

        /// <summary>
        /// Writes the argument into SerialNumber when it exactly matches StringSlot29 or
        /// StringSlot211. The argument is not upper-cased, so the case must match. An empty
        /// argument gives StringSlot52.
        /// </summary>
        ProcessResult TaSetting(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                if (argument == StringTable.StringSlot29() || argument == StringTable.StringSlot211())   device.SerialNumber = argument;
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string TaSettingText()
        {
            return                                                                                       StringTable.StringSlot486();
        }

        /// <summary>
        /// Sets ReturnTemperature to a number from 0.001 to 1, so 0 is refused with StringSlot87
        /// even though it parses. For example, "0.0019" becomes 1.9, the int cast gives 1, and
        /// 0.001 is stored. StringSlot24 sets 1 and StringSlot25 sets 0.001, matching the numeric
        /// bounds.
        /// </summary>
        ProcessResult DoubleTb(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (double.TryParse(argument, out double value))
                {
                    if (value <= 1d && value >= 0.001)
                    {
                        // The same three-decimal truncation as in DoubleSz. Because the lower
                        // bound is 0.001, an accepted input never truncates below 0.001.
                        device.ReturnTemperature = (int)(value * 1000d) / 1000d;
                        return                                                                           CreateResult(null, null);
                    }
                    return                                                                               CreateResult(null, StringTable.StringSlot87());
                }
                if (argument == StringTable.StringSlot24())                                              device.ReturnTemperature = 1d;
                else if (argument == StringTable.StringSlot25())                                         device.ReturnTemperature = 0.001;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string DoubleTbText()
        {
            return                                                                                       StringTable.StringSlot487();
        }

        /// <summary>
        /// Sets the device's IsAlarmed flag. StringSlot13 or StringSlot11 sets it to true, and
        /// StringSlot14 or StringSlot12 sets it to false. Any other argument gives StringSlot41 and
        /// the flag is left unchanged.
        /// </summary>
        ProcessResult TcFlag(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot13() || argument == StringTable.StringSlot11())    device.IsAlarmed = true;
                else if (argument == StringTable.StringSlot14() || argument == StringTable.StringSlot12()) device.IsAlarmed = false;
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string TcFlagText()
        {
            return                                                                                       StringTable.StringSlot488();
        }

        /// <summary>
        /// Checks three keyword pairs in order. Each pair stores the keyword in DisplayLabel and
        /// calls SetLowStage. An unmatched argument returns StringSlot41 before either the label or
        /// the stage is touched.
        /// </summary>
        ProcessResult TdSetting(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot30() || argument == StringTable.StringSlot12())
                {
                    // DisplayLabel receives the upper-cased keyword, so either spelling of a pair
                    // may end up stored. Only the StringSlot30/StringSlot12 pair turns the low
                    // stage on. Both other pairs turn it off. In every case, the stage is the one
                    // chosen by _context.Channels.Code7.
                    device.DisplayLabel = argument;
                    // SetLowStage takes the on or off flag together with the stage code from
                    // _context.Channels.Code7, so the label and the stage are updated in the same
                    // step.
                    device.SetLowStage(true, _context.Channels.Code7);
                }
                else if (argument == StringTable.StringSlot28() || argument == StringTable.StringSlot11())
                {
                    device.DisplayLabel = argument;
                    device.SetLowStage(false, _context.Channels.Code7);
                }
                else if (argument == StringTable.StringSlot216() || argument == StringTable.StringSlot20())
                {
                    device.DisplayLabel = argument;
                    device.SetLowStage(false, _context.Channels.Code7);
                }
                else                                                                                     return CreateResult(null, StringTable.StringSlot41());
                return                                                                                   CreateResult(null, null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string TdSettingText()
        {
            return                                                                                       StringTable.StringSlot489();
        }

        /// <summary>
        /// Writes the upper-cased argument into Manufacturer when it is one of six keywords, which
        /// are split into two groups of three. Any other value gives StringSlot41 and Manufacturer
        /// keeps its previous value. An empty argument gives StringSlot81.
        /// </summary>
        ProcessResult TeSetting(string argument, ChillerSimulator device)
        {
            if (!BaseModel.IsEmpty(argument))
            {
                argument = argument.ToUpper();
                if (argument == StringTable.StringSlot30() || argument == StringTable.StringSlot12() || argument == StringTable.StringSlot14())
                {
                    device.Manufacturer = argument;
                    return                                                                               CreateResult(null, null);
                }
                if (argument == StringTable.StringSlot28() || argument == StringTable.StringSlot11() || argument == StringTable.StringSlot13())
                {
                    device.Manufacturer = argument;
                    return                                                                               CreateResult(null, null);
                }
                return                                                                                   CreateResult(null, StringTable.StringSlot41());
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot81());
        }

        public string TeSettingText()
        {
            return                                                                                       StringTable.StringSlot490();
        }

        /// <summary>
        /// Reads back StatusFlags, which RangeSw limits to 0 to 31.
        /// </summary>
        ProcessResult ValueSw(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(device.StatusFlags.ToString(), null);
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string ValueSwText()
        {
            return                                                                                       StringTable.StringSlot227();
        }

        /// <summary>
        /// Query only. It replies with SelectedMode as ModeName last stored it.
        /// </summary>
        ProcessResult QuerySelectedMode(string argument, ChillerSimulator device)
        {
            if (BaseModel.IsEmpty(argument))
                return                                                                                   CreateResult(SelectedMode, null);
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string SelectedModeText()
        {
            return                                                                                       StringTable.StringSlot491();
        }

        /// <summary>
        /// Query only. It reports IsAltMode as StringSlot190 when the flag is true and
        /// StringSlot189 when it is false. These are the second spellings that FlagToggle accepts,
        /// so the reply can be sent back as a valid FlagToggle argument.
        /// </summary>
        ProcessResult ActiveMode(string argument)
        {
            if (BaseModel.IsEmpty(argument))
            {
                if (IsAltMode)
                    return                                                                               CreateResult(StringTable.StringSlot190(), null);
                else
                    return                                                                               CreateResult(StringTable.StringSlot189(), null);
            }
            return                                                                                       CreateResult(null, StringTable.StringSlot52());
        }

        public string ActiveModeText()
        {
            return                                                                                       StringTable.StringSlot228();
        }
    }
}
