/*
 * Exposes one block of channel settings for a ChillerSimulator as command handlers. Each handler
 * takes a parameter string and the simulator and builds a ProcessResult with CreateResult. The
 * first argument of CreateResult carries a reply and the second an error string. Most read
 * handlers answer only when the parameter is empty, turning one simulator property into text.
 * Write handlers need a non-empty parameter, upper-case it, and accept either a number in range or
 * StringSlot24 or StringSlot25, which write the top and bottom of the range. An accepted write
 * calls one simulator setter and returns CreateResult(null, null), while unmatched text gives
 * StringSlot41. The public GetCaption methods take no input and return StringTable slots whose
 * numbers increase down the file. The handlers keep no state of their own; ApplyModeValueAq reads
 * the class's IsAltMode and ApplyDecimalRangeValueBK reads MaxAveragingWindow().
 */
using System;
using Localization;
using VirtualControlPanel.Communications.Simulator.Models;

namespace App.Curves
{
  internal partial class CommandHandler2 : ErrorAwareModel, IFlagStore
  {
    /// <summary>
    /// Read-only handler for simulator.IsLocked, which goes through SelectModeToken when the
    /// parameter is empty. Any parameter text, even one that looks like a valid value, is refused
    /// with StringSlot52, the refusal most read handlers here share.
    /// </summary>
    private ProcessResult ApplyTargetValueAO(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsLocked), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    /// <summary>
    /// Like every caption getter in this file, this returns a StringTable slot directly, with no
    /// argument and no check, so the text depends only on what StringTable holds.
    /// </summary>
    public string GetCaptionBe()
    {
      return StringTable.StringSlot367();
    }

    /// <summary>
    /// Reports simulator.AlarmCode exactly as the simulator holds it, with no rounding or mapping,
    /// when the parameter is empty; any parameter gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAo(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.AlarmCode, null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBF()
    {
      return StringTable.StringSlot368();
    }

    /// <summary>
    /// Maps simulator.IsAutoMode directly to StringSlot11 for true and StringSlot12 for false
    /// instead of calling SelectModeToken, so this reply does not vary with whatever
    /// SelectModeToken picks. The same two slots are the true and false tokens that
    /// ApplyFlagValueBH, ApplyFlagValueBi and ApplyFlagValueBk accept on writes.
    /// </summary>
    private ProcessResult ApplyTargetValueAP(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.IsAutoMode ? StringTable.StringSlot11() : StringTable.StringSlot12(), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBf()
    {
      return StringTable.StringSlot369();
    }

    /// <summary>
    /// Read-only report of simulator.IsLinked through SelectModeToken; a non-empty parameter gives
    /// StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAp(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsLinked), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBG()
    {
      return StringTable.StringSlot370();
    }

    /// <summary>
    /// Read-only report of simulator.IsRecording through SelectModeToken; a non-empty parameter
    /// gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAQ(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsRecording), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBg()
    {
      return StringTable.StringSlot371();
    }

    /// <summary>
    /// The reply for simulator.IsDirty depends on the class's IsAltMode flag as well as on the
    /// simulator. When IsAltMode is set, the flag goes through SelectModeToken like the other
    /// boolean reads. When it is clear, true gives StringSlot97 and false gives StringSlot98. So
    /// the same simulator state can give different text if IsAltMode changes between two calls.
    /// </summary>
    private ProcessResult ApplyModeValueAq(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        if (IsAltMode)
        {
          return CreateResult(SelectModeToken(simulator.IsDirty), null);
        }
        else
        {
          if (simulator.IsDirty)
          {
            return CreateResult(StringTable.StringSlot97(), null);
          }
          else
          {
            return CreateResult(StringTable.StringSlot98(), null);
          }
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBH()
    {
      return StringTable.StringSlot372();
    }

    /// <summary>
    /// Same StringSlot11 and StringSlot12 mapping as ApplyTargetValueAP, applied to
    /// simulator.IsSimulated.
    /// </summary>
    private ProcessResult ApplyTargetValueAR(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.IsSimulated ? StringTable.StringSlot11() : StringTable.StringSlot12(), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBh()
    {
      return StringTable.StringSlot373();
    }

    /// <summary>
    /// Read-only report of simulator.IsConnected through SelectModeToken; a non-empty parameter
    /// gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAr(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsConnected), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBI()
    {
      return StringTable.StringSlot374();
    }

    /// <summary>
    /// Read-only report of simulator.IsBypassed through SelectModeToken; a non-empty parameter
    /// gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAS(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsBypassed), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBi()
    {
      return StringTable.StringSlot375();
    }

    /// <summary>
    /// Same StringSlot11 and StringSlot12 mapping as ApplyTargetValueAP, applied to
    /// simulator.IsMaintenance.
    /// </summary>
    private ProcessResult ApplyTargetValueAs(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.IsMaintenance ? StringTable.StringSlot11() : StringTable.StringSlot12(), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBJ()
    {
      return StringTable.StringSlot376();
    }

    /// <summary>
    /// Returns simulator.Title unchanged when the parameter is empty; any parameter gives
    /// StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAT(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.Title, null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBj()
    {
      return StringTable.StringSlot377();
    }

    /// <summary>
    /// Reports simulator.Remark, which may hold either a number or one of two fixed texts. With a
    /// parameter, StringSlot24 and StringSlot25 report 359.9 and 0, the same ends that
    /// ApplyAngleValueBE enforces on writes, and other text gives StringSlot41. Unlike the other
    /// range reads, the parameter is not upper-cased here, so only the exact spelling of the slot
    /// matches.
    /// </summary>
    private ProcessResult ApplyRangeValueAt(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        double value;
        // double.TryParse with no culture argument uses the current culture, so the decimal
        // separator Remark must use depends on the thread culture. A Remark that parses is passed
        // through BaseModel.Round(value, 1) and its ToString.
        if (double.TryParse(simulator.Remark, out value))
        {
          return CreateResult(BaseModel.Round(value, 1).ToString(), null);
        }
        // A Remark that does not parse is echoed only when it equals StringSlot345 or
        // StringSlot14.
        if (simulator.Remark == StringTable.StringSlot345() || simulator.Remark == StringTable.StringSlot14())
        {
          return CreateResult(simulator.Remark, null);
        }
      }
      else
      {
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(359.9.ToString(), null);
        }
        if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(0d.ToString(), null);
        }
        return CreateResult(null, StringTable.StringSlot41());
      }
      // Reached only with an empty parameter when Remark neither parses nor equals either accepted
      // slot.
      return CreateResult(null, StringTable.StringSlot52());
    }

    public string GetCaptionBK()
    {
      return StringTable.StringSlot378();
    }

    private ProcessResult ApplyTargetValueAU(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsWarning), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBk()
    {
      return StringTable.StringSlot379();
    }

    /// <summary>
    /// Reports simulator.RetryCount as plain digits from ToString when the parameter is empty; any
    /// parameter gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAu(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.RetryCount.ToString(), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBL()
    {
      return StringTable.StringSlot380();
    }

    /// <summary>
    /// Same StringSlot11 and StringSlot12 mapping as ApplyTargetValueAP, applied to
    /// simulator.IsFault.
    /// </summary>
    private ProcessResult ApplyTargetValueAV(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.IsFault ? StringTable.StringSlot11() : StringTable.StringSlot12(), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBl()
    {
      return StringTable.StringSlot381();
    }

    /// <summary>
    /// Ignores both arguments and throws a plain Exception on every call, so no ProcessResult comes
    /// back from it and the exception goes to whoever invoked it.
    /// </summary>
    private ProcessResult ThrowNotSupportedAv(string parameter, ChillerSimulator simulator)
    {
      throw new Exception();
    }

    public string GetCaptionBM()
    {
      return StringTable.StringSlot382();
    }

    /// <summary>
    /// Normalises simulator.FaultText through three pairs of slots, where either member of a pair
    /// is reported as the pair's second slot. For example, a FaultText equal to StringSlot12 is
    /// reported as StringSlot14, and one equal to StringSlot11 as StringSlot103. FaultText outside
    /// all three pairs gives StringSlot41. Unlike most reads here, a non-empty parameter gives
    /// StringSlot81 rather than StringSlot52.
    /// </summary>
    private ProcessResult ApplySelectionValueAW(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        string text = simulator.FaultText;
        if (text == StringTable.StringSlot12() || text == StringTable.StringSlot14())
        {
          return CreateResult(StringTable.StringSlot14(), null);
        }
        else if (text == StringTable.StringSlot11() || text == StringTable.StringSlot103())
        {
          return CreateResult(StringTable.StringSlot103(), null);
        }
        else if (text == StringTable.StringSlot20() || text == StringTable.StringSlot23())
        {
          return CreateResult(StringTable.StringSlot23(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBm()
    {
      return StringTable.StringSlot383();
    }

    /// <summary>
    /// Reports simulator.Pressure through BaseModel.Round with one decimal. With a parameter,
    /// StringSlot24 reports 25.5 and StringSlot25 reports 0.1 as the ends of this value's range,
    /// and other text gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyRoundedValueAw(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(BaseModel.Round(simulator.Pressure, 1).ToString(), null);
      }
      else
      {
        // ToUpper with no argument uses the current culture, so the token comparisons below ignore
        // the case the caller typed.
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(25.5.ToString(), null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(0.1.ToString(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
    }

    public string GetCaptionBN()
    {
      return StringTable.StringSlot384();
    }

    /// <summary>
    /// Read-only report of simulator.IsAvailable through SelectModeToken; a non-empty parameter
    /// gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAX(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsAvailable), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBn()
    {
      return StringTable.StringSlot385();
    }

    /// <summary>
    /// Reports simulator.Priority, but treats int.MaxValue as a marker rather than a number. For
    /// example, 2147483647 is reported as StringSlot123, while 5 is reported as "5".
    /// </summary>
    private ProcessResult ApplyCountValueAx(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        if (simulator.Priority == int.MaxValue)
        {
          return CreateResult(StringTable.StringSlot123(), null);
        }
        else
        {
          return CreateResult(simulator.Priority.ToString(), null);
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBO()
    {
      return StringTable.StringSlot386();
    }

    /// <summary>
    /// Reports simulator.Humidity through BaseModel.Round with three decimals. With an upper-cased
    /// parameter, StringSlot24 reports 1 and StringSlot25 reports 0 as the range ends, and other
    /// text gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyRoundedValueAY(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(BaseModel.Round(simulator.Humidity, 3).ToString(), null);
      }
      else
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(1d.ToString(), null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(0d.ToString(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
    }

    public string GetCaptionBo()
    {
      return StringTable.StringSlot387();
    }

    /// <summary>
    /// Reports simulator.Stage as digits. With an upper-cased parameter, StringSlot24 reports 9999
    /// and StringSlot25 reports 1 as the range ends, and other text gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyLimitValueAy(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.Stage.ToString(), null);
      }
      else
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(9999.ToString(), null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(1.ToString(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
    }

    public string GetCaptionBP()
    {
      return StringTable.StringSlot388();
    }

    /// <summary>
    /// Read-only report of simulator.IsCalibrated through SelectModeToken; a non-empty parameter
    /// gives StringSlot52.
    /// </summary>
    private ProcessResult ApplyTargetValueAZ(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(SelectModeToken(simulator.IsCalibrated), null);
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBp()
    {
      return StringTable.StringSlot389();
    }

    /// <summary>
    /// Same int.MaxValue rule as ApplyCountValueAx, applied to simulator.TimerTicks: that value is
    /// reported as StringSlot123, and any other value as its digits.
    /// </summary>
    private ProcessResult ApplyCountValueAz(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        if (simulator.TimerTicks == int.MaxValue)
        {
          return CreateResult(StringTable.StringSlot123(), null);
        }
        else
        {
          return CreateResult(simulator.TimerTicks.ToString(), null);
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot52());
      }
    }

    public string GetCaptionBQ()
    {
      return StringTable.StringSlot390();
    }

    /// <summary>
    /// Reports simulator.Flow through BaseModel.Round with three decimals. With an upper-cased
    /// parameter, the range tokens report 1 and 0, and other text gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyRoundedValueBA(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(BaseModel.Round(simulator.Flow, 3).ToString(), null);
      }
      else
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(1d.ToString(), null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(0d.ToString(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
    }

    public string GetCaptionBq()
    {
      return StringTable.StringSlot391();
    }

    /// <summary>
    /// Reports simulator.Sequence as digits. With an upper-cased parameter, the range tokens report
    /// 9999 and 1, and other text gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyLimitValueBa(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        return CreateResult(simulator.Sequence.ToString(), null);
      }
      else
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot24())
        {
          return CreateResult(9999.ToString(), null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          return CreateResult(1.ToString(), null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
    }

    public string GetCaptionBR()
    {
      return StringTable.StringSlot392();
    }

    /// <summary>
    /// Normalises simulator.Notes through four pairs of slots, where either member of a pair is
    /// reported as the pair's second slot. For example, Notes equal to StringSlot45 is reported as
    /// StringSlot364. Notes outside all four pairs and any non-empty parameter both reach the same
    /// StringSlot52 return at the end.
    /// </summary>
    private ProcessResult ApplySelectionValueBB(string parameter, ChillerSimulator simulator)
    {
      if (BaseModel.IsEmpty(parameter))
      {
        string text = simulator.Notes;
        if (text == StringTable.StringSlot14() || text == StringTable.StringSlot12())
        {
          return CreateResult(StringTable.StringSlot14(), null);
        }
        if (text == StringTable.StringSlot11() || text == StringTable.StringSlot362())
        {
          return CreateResult(StringTable.StringSlot362(), null);
        }
        if (text == StringTable.StringSlot20() || text == StringTable.StringSlot363())
        {
          return CreateResult(StringTable.StringSlot363(), null);
        }
        if (text == StringTable.StringSlot45() || text == StringTable.StringSlot364())
        {
          return CreateResult(StringTable.StringSlot364(), null);
        }
      }
      return CreateResult(null, StringTable.StringSlot52());
    }

    public string GetCaptionBr()
    {
      return StringTable.StringSlot393();
    }

    /// <summary>
    /// Writes humidity, with the range taken from simulator.GetMinCapacity() and GetMaxCapacity()
    /// on each call, both ends inclusive. The number is parsed before the tokens are checked, so
    /// text that parses is never compared with StringSlot24 or StringSlot25. For example, with
    /// bounds 0 and 100, "50" calls ApplyHumidity(50) and "150" gives StringSlot87.
    /// </summary>
    private ProcessResult ApplyNumericValueBb(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value))
        {
          if (value >= simulator.GetMinCapacity() && value <= simulator.GetMaxCapacity())
          {
            simulator.ApplyHumidity(value);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.ApplyHumidity(simulator.GetMaxCapacity());
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.ApplyHumidity(simulator.GetMinCapacity());
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
        // Every accepted branch falls through to this single success result; the rejecting
        // branches have already returned.
        return CreateResult(null, null);
      }
      // Empty parameter: writes need a value, so this handler gives StringSlot81.
      return CreateResult(null, StringTable.StringSlot81());
    }

    public string GetCaptionBS()
    {
      return StringTable.StringSlot394();
    }

    /// <summary>
    /// Accepts two pairs of tokens. StringSlot12 or StringSlot103 passes the upper-cased parameter
    /// itself to SetControlMode, so the simulator receives whichever of the two spellings was sent.
    /// StringSlot11 or StringSlot395 does not touch the control mode and instead calls SetCapacity
    /// with GetMaxCapacity(). Anything else gives StringSlot41, and an empty parameter gives
    /// StringSlot81.
    /// </summary>
    private ProcessResult ApplyCommandValueBC(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot12() || parameter == StringTable.StringSlot103())
        {
          simulator.SetControlMode(parameter);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot11() || parameter == StringTable.StringSlot395())
        {
          simulator.SetCapacity(simulator.GetMaxCapacity());
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBs()
    {
      return StringTable.StringSlot396();
    }

    /// <summary>
    /// Writes the start delay as a whole number from 0 to 10000, both inclusive. The range test
    /// sits in the same condition as the parse, so an out-of-range number such as 20000 falls on to
    /// the token checks and ends at StringSlot41 rather than a range error. A fraction such as 2.5
    /// fails int.TryParse and ends the same way.
    /// </summary>
    private ProcessResult ApplyIntegerValueBc(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value) && value <= 10000 && value >= 0)
        {
          simulator.SetStartDelay(value);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetStartDelay(10000);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetStartDelay(0);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBT()
    {
      return StringTable.StringSlot397();
    }

    /// <summary>
    /// Same rules as ApplyIntegerValueBc, applied through SetStopDelay: 0 to 10000 inclusive,
    /// StringSlot24 writes 10000, StringSlot25 writes 0, and anything else gives StringSlot41.
    /// </summary>
    private ProcessResult ApplyIntegerValueBD(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value) && value <= 10000 && value >= 0)
        {
          simulator.SetStopDelay(value);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetStopDelay(10000);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetStopDelay(0);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBt()
    {
      return StringTable.StringSlot398();
    }

    /// <summary>
    /// Each accepted token pair calls exactly one request method with true. StringSlot12 or
    /// StringSlot399 calls RequestStart, StringSlot11 or StringSlot400 calls RequestStop, and
    /// StringSlot20 or StringSlot401 calls RequestReset. This handler never passes false to any of
    /// them.
    /// </summary>
    private ProcessResult ApplyFlagValueBd(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot12() || parameter == StringTable.StringSlot399())
        {
          simulator.RequestStart(true);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot11() || parameter == StringTable.StringSlot400())
        {
          simulator.RequestStop(true);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot20() || parameter == StringTable.StringSlot401())
        {
          simulator.RequestReset(true);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBU()
    {
      return StringTable.StringSlot402();
    }

    /// <summary>
    /// Writes the angle, accepting doubles from 0 to 359.9 inclusive. The range is tested on the
    /// number as typed, so 359.95 is refused even though truncating it would give 359.9. Refused
    /// numbers end at StringSlot41 because the test shares its condition with the parse.
    /// </summary>
    private ProcessResult ApplyAngleValueBE(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value) && value <= 359.9 && value >= 0d)
        {
          // Multiplying by ten, casting to int and dividing by ten truncates toward zero to one
          // decimal without rounding. For example, 123.456 becomes 1234.56, is cast to 1234, and
          // ends as 123.4.
          simulator.SetAngle((int)(value * 10d) / 10d);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetAngle(359.9);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetAngle(0d);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBu()
    {
      return StringTable.StringSlot403();
    }

    /// <summary>
    /// Writes the ramp rate, accepting doubles from 0 to 5 inclusive. An accepted value is
    /// truncated to one decimal as in ApplyAngleValueBE, so 4.99 becomes 49.9, then 49, then 4.9.
    /// Numbers outside the range end at StringSlot41, and the tokens write exactly 5 and 0.
    /// </summary>
    private ProcessResult ApplyFractionValueBe(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value) && value <= 5d && value >= 0d)
        {
          simulator.SetRampRate((int)(value * 10d) / 10d);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetRampRate(5d);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetRampRate(0d);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBV()
    {
      return StringTable.StringSlot404();
    }

    /// <summary>
    /// Accepts four pairs of tokens and hands the upper-cased parameter itself to SetSelection, so
    /// the simulator sees whichever spelling of a pair arrived. For example, StringSlot12 is passed
    /// on as StringSlot12's text, not as StringSlot283. Only unmatched text returns early with
    /// StringSlot41; the matched branches share the success return below.
    /// </summary>
    private ProcessResult ApplySelectionValueBF(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot283() || parameter == StringTable.StringSlot12())
        {
          simulator.SetSelection(parameter);
        }
        else if (parameter == StringTable.StringSlot284() || parameter == StringTable.StringSlot11())
        {
          simulator.SetSelection(parameter);
        }
        else if (parameter == StringTable.StringSlot285() || parameter == StringTable.StringSlot20())
        {
          simulator.SetSelection(parameter);
        }
        else if (parameter == StringTable.StringSlot18() || parameter == StringTable.StringSlot45())
        {
          simulator.SetSelection(parameter);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
        return CreateResult(null, null);
      }
      return CreateResult(null, StringTable.StringSlot81());
    }

    public string GetCaptionBv()
    {
      return StringTable.StringSlot405();
    }

    /// <summary>
    /// Works the same way as ApplySelectionValueBF with three pairs of tokens, passing the received
    /// spelling to SetSource.
    /// </summary>
    private ProcessResult ApplySelectionValueBf(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot144() || parameter == StringTable.StringSlot12())
        {
          simulator.SetSource(parameter);
        }
        else if (parameter == StringTable.StringSlot38() || parameter == StringTable.StringSlot11())
        {
          simulator.SetSource(parameter);
        }
        else if (parameter == StringTable.StringSlot39() || parameter == StringTable.StringSlot20())
        {
          simulator.SetSource(parameter);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
        return CreateResult(null, null);
      }
      return CreateResult(null, StringTable.StringSlot81());
    }

    public string GetCaptionBW()
    {
      return StringTable.StringSlot406();
    }

    /// <summary>
    /// A parsed number is written with SetPressure only when simulator.CanLower(value) accepts it.
    /// A refused number is not reported as out of range; it falls on to the token checks and ends
    /// at StringSlot41. StringSlot24 writes GetCeiling() and StringSlot25 writes GetFloor(), both
    /// read from the simulator on each call.
    /// </summary>
    private ProcessResult ApplyNumericValueBG(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value) && simulator.CanLower(value))
        {
          simulator.SetPressure(value);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetPressure(simulator.GetCeiling());
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetPressure(simulator.GetFloor());
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBw()
    {
      return StringTable.StringSlot407();
    }

    /// <summary>
    /// Same shape as ApplyNumericValueBG, but for temperature: simulator.CanRaise decides whether a
    /// parsed number is accepted, and the tokens write GetUpperBound() and GetLowerBound().
    /// </summary>
    private ProcessResult ApplyNumericValueBg(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value) && simulator.CanRaise(value))
        {
          simulator.SetTemperature(value);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetTemperature(simulator.GetUpperBound());
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetTemperature(simulator.GetLowerBound());
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBX()
    {
      return StringTable.StringSlot408();
    }

    /// <summary>
    /// StringSlot12 or StringSlot14 turns auto-restart off, and StringSlot11 or StringSlot13 turns
    /// it on. ApplyFlagValueBi and ApplyFlagValueBk use these same pairs for their own flags.
    /// </summary>
    private ProcessResult ApplyFlagValueBH(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot12() || parameter == StringTable.StringSlot14())
        {
          simulator.SetAutoRestart(false);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot11() || parameter == StringTable.StringSlot13())
        {
          simulator.SetAutoRestart(true);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBx()
    {
      return StringTable.StringSlot409();
    }

    /// <summary>
    /// Parses with int.TryParse and then applies the inclusive test 0.0001 to 999.99, so a typed
    /// value is written only when it is a whole number from 1 to 999. For example, 0 and 1000 give
    /// StringSlot87, while 2.5 fails the parse and ends at StringSlot41. StringSlot24 writes 999.99
    /// and StringSlot25 writes 0.0001.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBh(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetProportionalGain((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetProportionalGain(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetProportionalGain(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBY()
    {
      return StringTable.StringSlot410();
    }

    /// <summary>
    /// Same parsing and range rules as ApplyIntegerRangeValueBh, with the result written through
    /// SetIntegralTime.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBI(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetIntegralTime((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetIntegralTime(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetIntegralTime(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBy()
    {
      return StringTable.StringSlot411();
    }

    /// <summary>
    /// Sets the logging flag with the same off and on token pairs as ApplyFlagValueBH.
    /// </summary>
    private ProcessResult ApplyFlagValueBi(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot12() || parameter == StringTable.StringSlot14())
        {
          simulator.SetLoggingEnabled(false);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot11() || parameter == StringTable.StringSlot13())
        {
          simulator.SetLoggingEnabled(true);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBZ()
    {
      return StringTable.StringSlot412();
    }

    /// <summary>
    /// Same parsing and range rules as ApplyIntegerRangeValueBh, with the result written through
    /// SetDerivativeTime.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBJ(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetDerivativeTime((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetDerivativeTime(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetDerivativeTime(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionBz()
    {
      return StringTable.StringSlot413();
    }

    /// <summary>
    /// Same parsing and range rules as ApplyIntegerRangeValueBh, with the result written through
    /// SetDeadband.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBj(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetDeadband((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetDeadband(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetDeadband(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionbA()
    {
      return StringTable.StringSlot414();
    }

    /// <summary>
    /// Writes the averaging window from a double, and MaxAveragingWindow() is called again on each
    /// use rather than stored. An accepted number is truncated to one decimal before
    /// SetAveragingWindow, so 12.37 becomes 123.7, then 123, then 12.3.
    /// </summary>
    private ProcessResult ApplyDecimalRangeValueBK(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        double value;
        if (double.TryParse(parameter, out value))
        {
          // The upper bound comes from MaxAveragingWindow(), the lower bound is 1, and both ends are inclusive.
          // A parsed number outside them gives StringSlot87.
          if (value <= MaxAveragingWindow() && value >= 1d)
          {
            simulator.SetAveragingWindow((int)(value * 10d) / 10d);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          // The token writes MaxAveragingWindow() as returned, without the one-decimal truncation
          // applied to typed numbers.
          simulator.SetAveragingWindow(MaxAveragingWindow());
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetAveragingWindow(1d);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionba()
    {
      return StringTable.StringSlot415();
    }

    /// <summary>
    /// Sets the remote-enabled flag with the same off and on token pairs as ApplyFlagValueBH.
    /// </summary>
    private ProcessResult ApplyFlagValueBk(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        if (parameter == StringTable.StringSlot12() || parameter == StringTable.StringSlot14())
        {
          simulator.SetRemoteEnabled(false);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot11() || parameter == StringTable.StringSlot13())
        {
          simulator.SetRemoteEnabled(true);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionbB()
    {
      return StringTable.StringSlot416();
    }

    /// <summary>
    /// Same parsing and range rules as ApplyIntegerRangeValueBh, with the result written through
    /// SetHysteresis.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBL(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetHysteresis((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetHysteresis(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetHysteresis(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionbb()
    {
      return StringTable.StringSlot417();
    }

    /// <summary>
    /// Same parsing and range rules as ApplyIntegerRangeValueBh, with the result written through
    /// SetFilterTime. An empty parameter gives StringSlot81, as in every write handler here.
    /// </summary>
    private ProcessResult ApplyIntegerRangeValueBl(string parameter, ChillerSimulator simulator)
    {
      if (!BaseModel.IsEmpty(parameter))
      {
        parameter = parameter.ToUpper();
        int value;
        if (int.TryParse(parameter, out value))
        {
          if (value <= 999.99 && value >= 0.0001)
          {
            simulator.SetFilterTime((double)value);
            return CreateResult(null, null);
          }
          else
          {
            return CreateResult(null, StringTable.StringSlot87());
          }
        }
        else if (parameter == StringTable.StringSlot24())
        {
          simulator.SetFilterTime(999.99);
          return CreateResult(null, null);
        }
        else if (parameter == StringTable.StringSlot25())
        {
          simulator.SetFilterTime(0.0001);
          return CreateResult(null, null);
        }
        else
        {
          return CreateResult(null, StringTable.StringSlot41());
        }
      }
      else
      {
        return CreateResult(null, StringTable.StringSlot81());
      }
    }

    public string GetCaptionbC()
    {
      return StringTable.StringSlot418();
    }
  }
}
