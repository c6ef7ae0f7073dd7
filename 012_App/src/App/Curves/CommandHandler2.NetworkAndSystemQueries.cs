/*
 * Implements query and set handlers that turn one command argument into a ProcessResult through
 * CreateResult. Each handler is paired with a Get...Text method that returns a fixed string-table
 * entry. Plain queries answer only when IsEmpty reports the argument empty, and otherwise return
 * the StringSlot52 error. Numeric queries also accept the StringSlot24 and StringSlot25 tokens and
 * answer fixed bounds for them. Only ExecuteSetAngleLimit, ExecuteSetName and ExecuteSetHeading
 * write to the device; they require a non-empty argument and give the StringSlot81 error when it
 * is empty. Some answers come from this handler's own state, such as addresses, the interval and
 * start times, and others from the ChillerSimulator passed in.
 */
namespace App.Curves
{
	internal partial class CommandHandler2 : App.Curves.ErrorAwareModel, App.Curves.IFlagStore
	{
		/// <summary>
		/// Returns LocalAddress for any interface kind, without the LAN check that the other
		/// address queries below apply.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryLocalAddress(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				return this.CreateResult(this.LocalAddress, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetLocalAddressText()
		{
			return Localization.StringTable.StringSlot229();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryIpAddress(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Even with an empty argument, only a LAN interface gets IpAddressText; every
				// other interface kind gets the StringSlot200 error.
				if (this.InterfaceKind == VirtualControlPanel.Products.Enums.EInterface.LAN)
				{
					return this.CreateResult(this.IpAddressText, null);
				}
				return this.CreateResult(null, Localization.StringTable.StringSlot200());
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetIpAddressText()
		{
			return Localization.StringTable.StringSlot492();
		}

		public string GetUnimplementedText()
		{
			return Localization.StringTable.StringSlot230();
		}

		/// <summary>
		/// Uses the same LAN gating as QueryIpAddress, answering BoundAddress converted with
		/// ToString.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryRemoteAddress(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				if (this.InterfaceKind == VirtualControlPanel.Products.Enums.EInterface.LAN)
				{
					return this.CreateResult(this.BoundAddress.ToString(), null);
				}
				return this.CreateResult(null, Localization.StringTable.StringSlot200());
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetRemoteAddressText()
		{
			return Localization.StringTable.StringSlot231();
		}

		/// <summary>
		/// Uses the same LAN gating as the address queries, answering RemoteName.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryRemoteName(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				if (this.InterfaceKind == VirtualControlPanel.Products.Enums.EInterface.LAN)
				{
					return this.CreateResult(this.RemoteName, null);
				}
				return this.CreateResult(null, Localization.StringTable.StringSlot200());
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetRemoteNameText()
		{
			return Localization.StringTable.StringSlot256();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryEnabledState(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// SelectModeToken turns the IsActive2 flag into the reply token, so the answer
				// follows that flag at the moment of the query.
				return this.CreateResult(this.SelectModeToken(this.IsActive2), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetEnabledStateText()
		{
			return Localization.StringTable.StringSlot257();
		}

		/// <summary>
		/// Changes no state. An empty argument reports IntervalSeconds rounded to three places, the
		/// two tokens report the fixed bounds 3600 and 1, and any other argument gets the
		/// StringSlot41 error.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryLevel(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				return this.CreateResult(VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(this.IntervalSeconds, 3).ToString(), null);
			}
			// The tokens are compared with exact, case-sensitive ==. This method does not
			// upper-case the argument itself; ErrorClearingProcessor upper-cases it before
			// handlers see it.
			if ((argument == Localization.StringTable.StringSlot24()))
			{
				return this.CreateResult(3600.ToString(), null);
			}
			else if ((argument == Localization.StringTable.StringSlot25()))
			{
				return this.CreateResult(1.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot41());
		}

		public string GetLevelText()
		{
			return Localization.StringTable.StringSlot493();
		}

		/// <summary>
		/// Changes no device state. An empty argument gives a result with neither answer nor error,
		/// and ReturnError is set on it only while the device is powered.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetWithError(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				if (device.IsPowered)
				{
					VirtualControlPanel.Communications.Simulator.Models.ProcessResult result = this.CreateResult(null, null);
					result.ReturnError = true;
					return result;
				}
				return this.CreateResult(null, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetSetWithErrorText()
		{
			return Localization.StringTable.StringSlot494();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QuerySampleCount(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// The answer comes from this handler's IsErrorPending, converted by
				// SelectModeToken, not from a device property.
				return this.CreateResult(this.SelectModeToken(this.IsErrorPending()), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetSampleCountText()
		{
			return Localization.StringTable.StringSlot495();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryServiceName(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				return this.CreateResult(this.ServiceName, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetServiceNameText()
		{
			return Localization.StringTable.StringSlot496();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetOffset(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers device.ModelName and changes nothing on the device.
				return this.CreateResult(device.ModelName, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetOffsetText()
		{
			return Localization.StringTable.StringSlot497();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryFirstValue(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers a fixed string-table entry regardless of handler or device state.
				return this.CreateResult(Localization.StringTable.StringSlot11(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetFirstValueText()
		{
			return Localization.StringTable.StringSlot498();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryNextValue(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers a fixed string-table entry regardless of handler or device state.
				return this.CreateResult(Localization.StringTable.StringSlot499(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetNextValueText()
		{
			return Localization.StringTable.StringSlot500();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryElementCount(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Channels is enumerated again on every call, so the count follows the current
				// handler set.
				return this.CreateResult(System.Linq.Enumerable.Count(this.Channels).ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetElementCountText()
		{
			return Localization.StringTable.StringSlot501();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryElapsedStart(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Reports seconds since StartTime plus a constant 2. For example, a start 10.5 s
				// ago answers 12.5, with the decimal separator taken from the current culture.
				double elapsed = (System.DateTime.Now - this.StartTime).TotalSeconds + 2;
				return this.CreateResult(elapsed.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetElapsedStartText()
		{
			return Localization.StringTable.StringSlot502();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryElapsedSession(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Works like QueryElapsedStart but measures from SessionStart and adds 25, so 10.5
				// s after SessionStart answers 35.5.
				double elapsed = (System.DateTime.Now - this.SessionStart).TotalSeconds + 25;
				return this.CreateResult(elapsed.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot52());
		}

		public string GetElapsedSessionText()
		{
			return Localization.StringTable.StringSlot503();
		}

		/// <summary>
		/// Changes no state. It reports SupplyTemperature rounded to three places, and the tokens
		/// answer the fixed bounds 10 and 0.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetLevel(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				return this.CreateResult(VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(device.SupplyTemperature, 3).ToString(), null);
			}
			if ((argument == Localization.StringTable.StringSlot24()))
			{
				return this.CreateResult(10.ToString(), null);
			}
			else if ((argument == Localization.StringTable.StringSlot25()))
			{
				return this.CreateResult(0.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot41());
		}

		public string GetLevelSettingText()
		{
			return Localization.StringTable.StringSlot504();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetTarget(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers device.SerialNumber and changes nothing on the device.
				return this.CreateResult(device.SerialNumber, null);
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetTargetText()
		{
			return Localization.StringTable.StringSlot505();
		}

		/// <summary>
		/// Changes no state. It reports ReturnTemperature rounded to three places; the tokens
		/// answer 1 and 0.001, and 0.001 is formatted with the current culture's decimal separator.
		/// </summary>
		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetTolerance(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				return this.CreateResult(VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(device.ReturnTemperature, 3).ToString(), null);
			}
			if ((argument == Localization.StringTable.StringSlot24()))
			{
				return this.CreateResult(1.ToString(), null);
			}
			else if ((argument == Localization.StringTable.StringSlot25()))
			{
				return this.CreateResult(0.001.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot41());
		}

		public string GetToleranceText()
		{
			return Localization.StringTable.StringSlot506();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetDelay(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// device.IsAlarmed is converted to the reply token by SelectModeToken.
				return this.CreateResult(this.SelectModeToken(device.IsAlarmed), null);
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetDelayText()
		{
			return Localization.StringTable.StringSlot507();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryMode(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				string label = device.DisplayLabel;
				// Each output token is returned for either of two label values: StringSlot30 or
				// StringSlot12 gives StringSlot30, StringSlot28 or StringSlot11 gives
				// StringSlot28, and StringSlot216 or StringSlot20 gives StringSlot216. Any other
				// label, including null, falls through to the StringSlot163 error.
				if ((label == Localization.StringTable.StringSlot30() || label == Localization.StringTable.StringSlot12()))
				{
					return this.CreateResult(Localization.StringTable.StringSlot30(), null);
				}
				else if ((label == Localization.StringTable.StringSlot28() || label == Localization.StringTable.StringSlot11()))
				{
					return this.CreateResult(Localization.StringTable.StringSlot28(), null);
				}
				else if ((label == Localization.StringTable.StringSlot216() || label == Localization.StringTable.StringSlot20()))
				{
					return this.CreateResult(Localization.StringTable.StringSlot216(), null);
				}
				return this.CreateResult(null, Localization.StringTable.StringSlot163());
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetModeText()
		{
			return Localization.StringTable.StringSlot508();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryPolarity(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				string label = device.Manufacturer;
				// Same normalisation as QueryMode but over device.Manufacturer, with three
				// accepted inputs per output and only two outputs.
				if ((((label == Localization.StringTable.StringSlot30()) || (label == Localization.StringTable.StringSlot12())) || (label == Localization.StringTable.StringSlot14())))
				{
					return this.CreateResult(Localization.StringTable.StringSlot30(), null);
				}
				else if ((((label == Localization.StringTable.StringSlot28()) || (label == Localization.StringTable.StringSlot11())) || (label == Localization.StringTable.StringSlot13())))
				{
					return this.CreateResult(Localization.StringTable.StringSlot28(), null);
				}
				return this.CreateResult(null, Localization.StringTable.StringSlot163());
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetPolarityText()
		{
			return Localization.StringTable.StringSlot509();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryCapability(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers a fixed string-table entry with no state involved.
				return this.CreateResult(Localization.StringTable.StringSlot251(), null);
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetCapabilityText()
		{
			return Localization.StringTable.StringSlot252();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryStatus(string argument)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Answers a fixed string-table entry with no state involved.
				return this.CreateResult(Localization.StringTable.StringSlot253(), null);
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetStatusText()
		{
			return Localization.StringTable.StringSlot510();
		}

		public string GetResetText()
		{
			return Localization.StringTable.StringSlot511();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetAngleLimit(string argument, ChillerSimulator device)
		{
			// A non-empty argument is required here, the reverse of the query handlers; an empty
			// one gets the StringSlot81 error.
			if (!VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Upper-casing lets the token comparisons below match input of either case; it
				// does not change how plain numbers parse.
				argument = argument.ToUpper();
				double parsed;
				// double.TryParse uses the current culture, so the decimal separator it accepts
				// depends on the machine settings.
				if (double.TryParse(argument, out parsed))
				{
					// Scales by 1000 and truncates toward zero. For example, "2.5" stores 2500,
					// "0.0009" stores 0, "10.0005" gives 10000 and is accepted, and "10.01" gives
					// about 10010 and gets the StringSlot87 error.
					int scaled = (int)(parsed * 1000);
					if ((scaled <= 10000 && scaled >= 0))
					{
						device.MinTemperature = scaled;
						return this.CreateResult(null, null);
					}
					return this.CreateResult(null, Localization.StringTable.StringSlot87());
				}
				// Only input that does not parse reaches the tokens. StringSlot24 stores 10000 and
				// StringSlot25 stores 0, the two ends of the numeric range; anything else gets the
				// StringSlot41 error.
				if ((argument == Localization.StringTable.StringSlot24()))
				{
					device.MinTemperature = 10000;
				}
				else if ((argument == Localization.StringTable.StringSlot25()))
				{
					device.MinTemperature = 0;
				}
				else
				{
					return this.CreateResult(null, Localization.StringTable.StringSlot41());
				}
				return this.CreateResult(null, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot81());
		}

		public string GetAngleLimitText()
		{
			return Localization.StringTable.StringSlot512();
		}

		public VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetName(string argument, ChillerSimulator device)
		{
			if (!VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				argument = argument.ToUpper();
				// The argument is upper-cased first, so it can match only if these string-table
				// values are themselves upper case. The stored upper-cased form is what
				// QueryNamedTarget later returns.
				if ((argument == Localization.StringTable.StringSlot35() || argument == Localization.StringTable.StringSlot222()))
				{
					device.FirmwareVersion = argument;
					return this.CreateResult(null, null);
				}
				else
				{
					return this.CreateResult(null, Localization.StringTable.StringSlot41());
				}
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot81());
		}

		public string GetNameText()
		{
			return Localization.StringTable.StringSlot513();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult ExecuteSetHeading(string argument, ChillerSimulator device)
		{
			if (!VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				argument = argument.ToUpper();
				double parsed;
				if (double.TryParse(argument, out parsed))
				{
					// Truncates toward zero to one decimal. For example, 123.47 becomes 123.4,
					// 359.95 becomes 359.9 and is accepted, 360 is rejected with StringSlot87, and
					// -0.05 becomes 0 and is accepted.
					parsed = (int)(parsed * 10) / 10.0;
					if ((parsed <= 359.9 && parsed >= 0))
					{
						device.TargetTemperature = parsed;
						return this.CreateResult(null, null);
					}
					return this.CreateResult(null, Localization.StringTable.StringSlot87());
				}
				// Input that does not parse falls back to the tokens, which store 359 and 0 in
				// TargetTemperature; any other text gets the StringSlot41 error.
				if ((argument == Localization.StringTable.StringSlot24()))
				{
					device.TargetTemperature = 359;
				}
				else if ((argument == Localization.StringTable.StringSlot25()))
				{
					device.TargetTemperature = 0;
				}
				else
				{
					return this.CreateResult(null, Localization.StringTable.StringSlot41());
				}
				return this.CreateResult(null, null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot81());
		}

		public string GetHeadingText()
		{
			return Localization.StringTable.StringSlot514();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryScaledValue(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Reads back the MinTemperature stored by ExecuteSetAngleLimit, divided by 1000
				// before rounding. The tokens answer 10 and 0, which are the setter's limits 10000
				// and 0 divided by 1000.
				return this.CreateResult(VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(device.MinTemperature / 1000, 3).ToString(), null);
			}
			if ((argument == Localization.StringTable.StringSlot24()))
			{
				return this.CreateResult(10.ToString(), null);
			}
			else if ((argument == Localization.StringTable.StringSlot25()))
			{
				return this.CreateResult(0.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot41());
		}

		public string GetScaledValueText()
		{
			return Localization.StringTable.StringSlot515();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryNamedTarget(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Reads back the value stored by ExecuteSetName.
				return this.CreateResult(device.FirmwareVersion, null);
			}
			else
			{
				return this.CreateResult(null, Localization.StringTable.StringSlot52());
			}
		}

		public string GetNamedTargetText()
		{
			return Localization.StringTable.StringSlot516();
		}

		private VirtualControlPanel.Communications.Simulator.Models.ProcessResult QueryHeadingValue(string argument, ChillerSimulator device)
		{
			if (VirtualControlPanel.Communications.Simulator.Models.BaseModel.IsEmpty(argument))
			{
				// Reads back the TargetTemperature written by ExecuteSetHeading; here the tokens
				// answer 359.9 and 0.
				return this.CreateResult(VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(device.TargetTemperature, 3).ToString(), null);
			}
			if ((argument == Localization.StringTable.StringSlot24()))
			{
				return this.CreateResult(359.9.ToString(), null);
			}
			else if ((argument == Localization.StringTable.StringSlot25()))
			{
				return this.CreateResult(0.ToString(), null);
			}
			return this.CreateResult(null, Localization.StringTable.StringSlot41());
		}
		/// <summary>
		/// Singleton holder: the static constructor creates Instance once, and the two instance
		/// methods match the signatures of the two static delegate fields.
		/// </summary>
		[System.Serializable]
		private sealed class DelegateCache
		{
			public static readonly App.Curves.CommandHandler2.DelegateCache Instance;
			public static System.Func<VirtualControlPanel.Communications.Simulator.Models.AC.Wave, string> WaveNameSelector;
			public static System.Func<double, string> RoundedFormatter;
			static DelegateCache()
			{
				App.Curves.CommandHandler2.DelegateCache.Instance = new App.Curves.CommandHandler2.DelegateCache();
			}

			public DelegateCache()
			{
			}

			internal string SelectWaveName(VirtualControlPanel.Communications.Simulator.Models.AC.Wave wave)
			{
				return wave.Name;
			}

			internal string FormatRounded(double value)
			{
				// Rounds to three places and formats with the current culture.
				return VirtualControlPanel.Communications.Simulator.Models.BaseModel.Round(value, 3).ToString();
			}
		}
		/// <summary>
		/// MatchesName uses ordinal ==, so the case and every character must agree, and a null
		/// TargetName matches only waves whose Name is null.
		/// </summary>
		private sealed class WaveNameFilter
		{
			public string TargetName;
			internal bool MatchesName(VirtualControlPanel.Communications.Simulator.Models.AC.Wave wave)
			{
				return wave.Name == this.TargetName;
			}
		}
	}
}
