namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
	using VirtualControlPanel.DeviceAccess.PublicMessages;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	
	/// <summary>
	/// Contract for driving a DC electronic load by remote commands. Nearly every command comes as
	/// a pair. The bool method issues the command directly. The matching Get...Message method
	/// builds an ISendMessage for the caller to send later. An implementation should keep both
	/// members of a pair producing the same command, so a queued message and a direct call have the
	/// same effect on the device.
	/// </summary>
	public interface IDCProgramming : IProgramming
	{
		/// <summary>
		/// No short form
		/// This command sets the standard event status enable register. 
		/// Parameter Bit Weighting Event 
		/// <NRf> 0 Power on 
		/// 1 User request 
		/// 2 Command error 
		/// 3 Execution error 
		/// 4 Device error 
		/// 5 - 
		/// 6 - 
		/// 7 - 
		/// Example: *ESE 255 (255 enables all bits)
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetESE(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Builds the same *ESE command as SetESE without sending it. The argument goes in as a
		/// string, so the caller formats the register value. Example: bits 0 through 7 give
		/// 1+2+4+8+16+32+64+128 = 255, as in the summary above. Bits 0 and 2 alone give 1+4 = 5.
		/// </summary>
		ISendMessage GetSetESEMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// The command OPC enables the "Operation Complete"-flag 
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOPC(MessageOptions options);
		/// <summary>
		/// Builds the operation-complete command without sending it. Unlike SetOPC, options has a
		/// default of null here, so callers may omit it.
		/// </summary>
		ISendMessage GetSetOPCMessage(MessageOptions options = null);

		/// <summary>
		/// The PSC command controls whether the event registers are cleared at power on. The event registers are:
		///the Standard Event register
		///the Operation Condition register
		///the Operation Event register;
		///the Questionable Condition register
		///the Questionable Event register
		///Electronic Load AR Series 27
		///Command PSC<bool> Description 1 Event registers will be not cleared at PowerON
		///0 Event registers will be cleared at PowerON
		///Query PSC? Description
		///Returns the value of the PSC flag 
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetPSC(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Builds the PSC command for later sending. The flag is passed as a string, so "1" and "0"
		/// carry the meanings listed in the SetPSC summary.
		/// </summary>
		ISendMessage GetSetPSCMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Recalls a stored state by location number. The number is passed as a string in NR1 form,
		/// so the caller supplies an integer with no decimal point.
		/// </summary>
		bool SetRCL(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetRCL. The location string goes into the built message as given.
		/// </summary>
		ISendMessage GetSetRCLMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Resets the selected device. Options defaults to null, so a plain call needs no
		/// arguments.
		/// </summary>
		bool SetRST(MessageOptions options = null);
		/// <summary>
		/// Message form of SetRST, for queuing a reset behind other commands.
		/// </summary>
		ISendMessage GetSetRSTMessage(MessageOptions options = null);
		/// <summary>
		/// Saves the current state to a location number given as an NR1 string. A later SetRCL with
		/// the same number refers to the same location.
		/// </summary>
		bool SetSAV(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSAV. The location string goes into the built message as given.
		/// </summary>
		ISendMessage GetSetSAVMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Sets the service request enable register. The bit meanings are listed in the QuerySRE
		/// summary below. Example: enabling only bit 4 (message available) and bit 5 (standard
		/// event) gives 16+32 = 48.
		/// </summary>
		bool SetSRE(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSRE, taking the same register value string.
		/// </summary>
		ISendMessage GetSetSREMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Triggers the defined device.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetTRG(MessageOptions options = null);
		/// <summary>
		/// Message form of SetTRG, for placing a trigger after setup commands in one queued batch.
		/// </summary>
		ISendMessage GetSetTRGMessage(MessageOptions options = null);
		/// <summary>
		/// Wait-to-continue command. Options defaults to null.
		/// </summary>
		bool SetWAI(MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAI. Queuing it between two messages keeps the order those messages
		/// take effect.
		/// </summary>
		ISendMessage GetSetWAIMessage(MessageOptions options = null);
		/// <summary>
		/// Abort command. It takes no parameter.
		/// </summary>
		bool SetABORT(MessageOptions options = null);
		/// <summary>
		/// Message form of SetABORT.
		/// </summary>
		ISendMessage GetSetABORTMessage(MessageOptions options = null);
		/// <summary>
		/// Clears status. The QuerySTATusOPERation and QuerySTATusQUEStionable summaries name *CLS
		/// as one of the two ways an event register bit returns to 0.
		/// </summary>
		bool SetCLS(MessageOptions options = null);
		/// <summary>
		/// Message form of SetCLS.
		/// </summary>
		ISendMessage GetSetCLSMessage(MessageOptions options = null);
		/// <summary>
		/// Reads back the standard event status enable register set by SetESE. Options has no
		/// default on this query, so callers must pass it, even if only as null.
		/// </summary>
		bool QueryESE(MessageOptions options);
		/// <summary>
		/// Message form of QueryESE. Options has no default here either.
		/// </summary>
		ISendMessage GetQueryESEMessage(MessageOptions options);
		/// <summary>
		/// Reads the standard event status register itself, as opposed to the enable mask that
		/// QueryESE reads.
		/// </summary>
		bool QueryESR(MessageOptions options);
		/// <summary>
		/// Message form of QueryESR.
		/// </summary>
		ISendMessage GetQueryESRMessage(MessageOptions options);
		/// <summary>
		/// The command OPC queries the state of the OPC flag. [1]
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOPC(MessageOptions options);
		/// <summary>
		/// Message form of QueryOPC. Options must be passed explicitly.
		/// </summary>
		ISendMessage GetQueryOPCMessage(MessageOptions options);
		/// <summary>
		/// reads back which hardware options were built into the device. 
		/// Each option is returned as a quoted string, separated by commas, only if that option was installed. If there are no hardware options installed a quoted empty string ” is returned.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOPT(MessageOptions options);
		/// <summary>
		/// Message form of QueryOPT. A reply of an empty quoted string means no options, as
		/// described above. It does not mean the query failed.
		/// </summary>
		ISendMessage GetQueryOPTMessage(MessageOptions options);

		/// <summary>
		/// Electronic Load AR Series 25
		/// The PSC command controls whether the event registers are cleared at power on. The event registers are:
		///the Standard Event register
		///the Operation Condition register
		///the Operation Event register;
		///the Questionable Condition register
		///the Questionable Event register
		///Command PSC<bool> Description 1 Event registers will be not cleared at PowerON
		///0 Event registers will be cleared at PowerON
		///Query PSC? Description
		///Returns the value of the PSC flag
		///Example: PSC 1 (Enables power on clear)
		///Example: PSC? Returns 0|1
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryPSC(MessageOptions options);
		/// <summary>
		/// Message form of QueryPSC. The reply is 0 or 1, as in the summary above.
		/// </summary>
		ISendMessage GetQueryPSCMessage(MessageOptions options);
		/// <summary>
		/// No short form
		/// Individual bits of the enable register are masked.
		/// This command sets the standard event status enable register. 
		/// The contents of the register will be retained when the unit is switched off.
		/// Parameter Bit Weighting Event 
		/// <NRf> 0 Not used 
		/// 1 SRQ event enabled 
		/// 2 Error queue not empty 
		/// 3 Questionable Status Event register 
		/// 4 Message available 
		/// 5 Standard Event register 
		/// 6 Not used 
		/// 7 Operation Condition register summary 
		/// Example: *SRE 0 (no events are enabled)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySRE(MessageOptions options);
		/// <summary>
		/// Message form of QuerySRE. The reply uses the same bit weights listed above. Example: a
		/// reply of 48 means bits 4 and 5.
		/// </summary>
		ISendMessage GetQuerySREMessage(MessageOptions options);
		/// <summary>
		/// Reads the status byte. Options must be passed explicitly.
		/// </summary>
		bool QuerySTB(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTB.
		/// </summary>
		ISendMessage GetQuerySTBMessage(MessageOptions options);
		/// <summary>
		/// Self-test query.
		/// </summary>
		bool QueryTST(MessageOptions options);
		/// <summary>
		/// Message form of QueryTST.
		/// </summary>
		ISendMessage GetQueryTSTMessage(MessageOptions options);
		/// <summary>
		/// Initiate command. The continuous-trigger setting controlled by SetINITIateCONTinuous
		/// governs how it takes effect.
		/// </summary>
		bool SetINITIate(MessageOptions options = null);
		/// <summary>
		/// Message form of SetINITIate.
		/// </summary>
		ISendMessage GetSetINITIateMessage(MessageOptions options = null);
		/// <summary>
		/// This command enables or disables the continuous triggering of device.
		/// When CONTinuous is set to 0 (OFF), operation is changed from continuous to triggered 
		/// and a *TRG command is not needed to trigger any changes from INITiate, DISPLay, 
		/// SYSTem or OUTPut commands.
		/// Parameter Description
		///1 Continuous mode enabled (ON) 
		///0 Continuous mode disabled (OFF)
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetINITIateCONTinuous(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetINITIateCONTinuous. The flag is a string, so "1" and "0" map to ON
		/// and OFF as listed above.
		/// </summary>
		ISendMessage GetSetINITIateCONTinuousMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command enables or disables the flashing display on the screen.
		/// Parameter Description
		///1 Sets the display to flash
		///0 Sets the display to normal
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetDISPlayFLASh(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetDISPlayFLASh.
		/// </summary>
		ISendMessage GetSetDISPlayFLAShMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command prints the string parameter to the display area (unless DISP is set to OFF).
		/// Example: DISPlay:TEXT 'DISPLAY ME!’
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetDISPlayTEST(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetDISPlayTEST. The parameter is named like a flag, but the summary
		/// above describes it as the text to print.
		/// </summary>
		ISendMessage GetSetDISPlayTESTMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// The DISPlay:TEXT:STATe command turns the display text on and off.
		/// This command is completely independent of the DISPlay command. 
		/// This command can be used for example to suppress the text while the device is locked in local mode 
		/// while the device is either communicating over the remote interface.
		/// Parameter Description
		///1 Text displayed when display turned off
		///0 Text not displayed when display turned off
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetDISPlaySTATe(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetDISPlaySTATe.
		/// </summary>
		ISendMessage GetSetDISPlaySTATeMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command queries whether the triggering system of the device is continuous or not.
		/// Parameter Description
		/// 1 or ON The device is continued to trigger all INIT:IMM conditions
		/// 0 or OFF The device is not being continuously triggered
		/// Example: INITiate:CONTinuous? 
		/// Response: 1| 0
		/// (Returns whether the device is continuously triggered)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryINITIateCONTinuous(MessageOptions options);
		/// <summary>
		/// Message form of QueryINITIateCONTinuous. The reply is 1 or 0.
		/// </summary>
		ISendMessage GetQueryINITIateCONTinuousMessage(MessageOptions options);
		/// <summary>
		/// This command query whether the display is on or off.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryDISPlaySTATe(MessageOptions options);
		/// <summary>
		/// Message form of QueryDISPlaySTATe.
		/// </summary>
		ISendMessage GetQueryDISPlaySTATeMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether the display is set to flash or not.
		/// Example: DISPlay:FLASh? 
		/// Response: 1| 0
		/// (Returns whether the display is set to flash)
		/// Parameter Description
		///1 Display is set to flash 
		///0 Display is set to normal
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryDISPlayFLASh(MessageOptions options);
		/// <summary>
		/// Message form of QueryDISPlayFLASh. The reply is 1 or 0.
		/// </summary>
		ISendMessage GetQueryDISPlayFLAShMessage(MessageOptions options);
		/// <summary>
		/// This command selects the channel to be controlled in the remote command. The channel number
		/// is mostly related to the hardware position in the mainframe.
		/// Parameter Description
		///1 Mount 1 Channel-No selected
		///2 Mount 2 Channel-No selected
		///3 Mount 3 Channel-No selected
		///4 Mount 4 Channel-No selected
		///5 Mount 5 Channel-No selected
		///6 Mount 6 Channel-No selected
		///7 Mount 7 Channel-No selected
		///8 Mount 8 Channel-No selected
		///9 Mount 9 Channel-No selected
		///10 Mount 10 Channel-No selected
		///Query INSTrument:COUPle? Response
		///Electronic Load AR Series 35
		///Returns the channel currently selected
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetINSTrumentCOUPle(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetINSTrumentCOUPle. The channel is passed as a string. The summary
		/// above lists 1 through 10.
		/// </summary>
		ISendMessage GetSetINSTrumentCOUPleMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// No short form
		/// This command recalls the stored state file from set memory location to all devices.
		/// Global parameters are parameters, which are common to all electronic loads in a system. These are:
		/// CURR
		/// VOLT
		/// OUTP MODE
		/// OUTP ENAP
		/// CURR SAVE
		/// Parameter Description 
		/// <NR1> Setting storage location to store file. Locations 1-5.
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalRCL(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalRCL. The location string should fall in 1 to 5, per the summary
		/// above. The command applies to all devices, not just the selected one.
		/// </summary>
		ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// No Short form
		/// This command restores the factory settings of all devices.
		/// Global parameters are parameters, which are common to all electronic loads in a system. These are:
		/// CURR
		/// VOLT
		/// OUTP MODE
		/// OUTP ENAP
		/// CURR SAVE
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalRST(MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalRST. It affects every device, unlike SetRST.
		/// </summary>
		ISendMessage GetSetGLOBalRSTMessage(MessageOptions options = null);
		/// <summary>
		/// No Short form
		/// This command stores the device state to all devices.
		/// Global parameters are parameters, which are common to all electronic loads in a system. These are:
		/// CURR
		/// VOLT
		/// OUTP MODE
		/// OUTP ENAP
		/// CURR SAVE
		/// Parameter Description 
		/// <NR1> Setting storage location to store file. Locations 1-5.
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalSAV(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalSAV. It uses the same 1 to 5 location range as SetGLOBalRCL, so
		/// a save then a recall with one number restores the same state.
		/// </summary>
		ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// The command globally programs the current value for all devices.
		/// The maximum allowable value is model and range dependent. The unit has a current rating based 
		/// on the current range which is a function of the voltage rating of the unit.
		/// Global parameters are parameters, which are common to all electronic loads in a system. 
		/// These are:
		/// • CURR
		/// • VOLT
		/// • OUTP MODE
		/// • OUTP ENAP
		/// • CURR SAVE
		/// Parameter Description 
		/// <NRf+> Setting for all devices, unit is A.
		/// </summary>
		/// <param name="ParameterNRFPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalCURRent. The value is in amps and applies to all devices. The
		/// device's maximum depends on model and range.
		/// </summary>
		ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options = null);
		/// <summary>
		/// This command globally controls the output state of all devices.
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalOUTPut. It switches the output of every device at once.
		/// </summary>
		ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage level of all devices.
		/// The maximum allowable value is model and range dependent.
		/// Global parameters are parameters, which are common to all electronic loads in a system. 
		/// These are:
		/// • CURR
		/// • VOLT
		/// • OUTP MODE
		/// • OUTP ENAP
		/// • CURR SAVE
		/// Parameter Description 
		/// <NRf+> Setting for all devices, unit is V.
		/// </summary>
		/// <param name="ParameterNRFPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetGLOBalVOLTage. The value is in volts and applies to all devices.
		/// </summary>
		ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 37
		/// This command reads back the device current measurement.
		/// Example: MEASure:CURRent? (Query units DC Load current)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryMEASureCURRent(MessageOptions options);
		/// <summary>
		/// Message form of QueryMEASureCURRent. This reads a measured value, not the programmed
		/// level that QueryCURRent returns.
		/// </summary>
		ISendMessage GetQueryMEASureCURRentMessage(MessageOptions options);
		/// <summary>
		/// This command reads back the device voltage measurement.
		/// Example: MEASure:VOLTage? (query unit's DC voltage)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryMEASureVOLTage(MessageOptions options);
		/// <summary>
		/// Message form of QueryMEASureVOLTage. It is a measurement, unlike QueryVOLTage.
		/// </summary>
		ISendMessage GetQueryMEASureVOLTageMessage(MessageOptions options);
		/// <summary>
		/// This command reads back the device power measurement.
		/// Example: MEASure:POWer? (unit's DC Power measurement)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryMEASurePOWer(MessageOptions options);
		/// <summary>
		/// Message form of QueryMEASurePOWer. The SetPOWerSTATe summary says power measurement can
		/// be disabled.
		/// </summary>
		ISendMessage GetQueryMEASurePOWerMessage(MessageOptions options);
		/// <summary>
		/// This command sets the ON/OFF state of the output of the DC Loads.
		/// Parameter Description 
		///1 Enables the output
		///0 Disables the output
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutENA(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutENA. "1" enables the output and "0" disables it.
		/// </summary>
		ISendMessage GetSetOUTPutENAMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command determines if the output stage is used as an input sink when OFF.
		/// Parameter Description 
		/// 1 to use the output stage as an input sink when off
		/// 0 to not use the output stage as an input sink when off
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutILC(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutILC.
		/// </summary>
		ISendMessage GetSetOUTPutILCMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command sets the polarity of the state of the device when it is enabled.
		/// Parameter Description
		///0 load on low TTL state 
		///1 load on high TTL state
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutENAPOLarity(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutENAPOLarity. "0" means load on a low TTL state and "1" means
		/// load on a high TTL state.
		/// </summary>
		ISendMessage GetSetOUTPutENAPOLarityMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command selects whether the device power-off. 
		/// This is done because the device power-off state determines whether 
		/// the unit pulls or sinks current when power is turned off.
		/// Parameter Description
		///OFF Device power-off is off, unit sinks current when off
		///RST device power-off equal to the state defined by *RST
		///UNSAFE device power- off equal to the last programmed state
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutPON(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutPON. The parameter is one of the discrete words OFF, RST or
		/// UNSAFE listed above, not a number.
		/// </summary>
		ISendMessage GetSetOUTPutPONMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command clears the over voltage, over dissipation, over temperature, and foldback protection.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutPROTectionCLEar(MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutPROTectionCLEar. It takes no parameter.
		/// </summary>
		ISendMessage GetSetOUTPutPROTectionCLEarMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets the load when the unit is in regulated to be turned off under current fold back. 
		/// If set to OFF the unit does not turn off, the regulated mode change to current-limited.
		/// Parameter Description
		/// 1 or ON The foldback function is turned ON
		/// 0 or OFF The foldback function does not be activated
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutPROTectionFOLDback(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutPROTectionFOLDback.
		/// </summary>
		ISendMessage GetSetOUTPutPROTectionFOLDbackMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 39
		/// This command sets the time which the load can be in foldback without entering a foldback tripped state.
		/// The total load shutdown time is the foldback delay plus 10 msec.
		/// Parameter Description 
		/// <NRf+> Delay time in seconds.
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOUTPutPROTectionFOLDbackDELay(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutPROTectionFOLDbackDELay. The delay is in seconds. Example: a
		/// delay of 0.5 s gives a total shutdown time of 0.5 + 0.010 = 0.51 s.
		/// </summary>
		ISendMessage GetSetOUTPutPROTectionFOLDbackDELayMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Sets relay 1 from a flag string.
		/// </summary>
		bool SetOUTPutRELay1(string Parameterbool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutRELay1.
		/// </summary>
		ISendMessage GetSetOUTPutRELay1Message(string Parameterbool, MessageOptions options = null);
		/// <summary>
		/// Sets relay 2 from a flag string. It is independent of relay 1.
		/// </summary>
		bool SetOUTPutRELay2(string Parameterbool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutRELay2.
		/// </summary>
		ISendMessage GetSetOUTPutRELay2Message(string Parameterbool, MessageOptions options = null);
		/// <summary>
		/// Sets the TTL trigger mode from a discrete word passed as a string.
		/// </summary>
		bool SetOUTPutTTLTrgMODE(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetOUTPutTTLTrgMODE.
		/// </summary>
		ISendMessage GetSetOUTPutTTLTrgMODEMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Reads the output mode. Options must be passed explicitly.
		/// </summary>
		bool QueryOUTPutMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutMODE.
		/// </summary>
		ISendMessage GetQueryOUTPutMODEMessage(MessageOptions options);
		/// <summary>
		/// This command queries the state of the output.
		/// TTL commands ‘ON’ and ‘OFF’ maybe used to control this parameter in addition to the front panel
		/// key.
		/// Example: OUTPut:ENABle? (terminal state query)
		/// Response: 1| 0
		/// Normal response, the state does not care in TTL pin.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOUTPutENA(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutENA. The reply is 1 or 0.
		/// </summary>
		ISendMessage GetQueryOUTPutENAMessage(MessageOptions options);
		/// <summary>
		/// Reads back the polarity set by SetOUTPutENAPOLarity.
		/// </summary>
		bool QueryOUTPutENAPOLarity(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutENAPOLarity.
		/// </summary>
		ISendMessage GetQueryOUTPutENAPOLarityMessage(MessageOptions options);
		/// <summary>
		/// Reads back the setting made by SetOUTPutILC.
		/// </summary>
		bool QueryOUTPutILC(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutILC.
		/// </summary>
		ISendMessage GetQueryOUTPutILCMessage(MessageOptions options);
		/// <summary>
		/// Reads back the power-on state word set by SetOUTPutPON.
		/// </summary>
		bool QueryOUTPutPON(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutPON.
		/// </summary>
		ISendMessage GetQueryOUTPutPONMessage(MessageOptions options);
		/// <summary>
		/// This command queries the fold back over voltage delay time which the load can be in  foldback without entring a fold back tripped state.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOUTPutPROTectionFOLDbackDELay(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutPROTectionFOLDbackDELay. The reply is in seconds.
		/// </summary>
		ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMessage(MessageOptions options);
		/// <summary>
		/// This command queries the maximum fold back over voltage delay available time which the load can 
		/// be in foldback without entering a foldback tripped state.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOUTPutPROTectionFOLDbackDELayMAX(MessageOptions options);
		/// <summary>
		/// Message form of the maximum foldback delay query. Values sent with
		/// SetOUTPutPROTectionFOLDbackDELay should not exceed this reply.
		/// </summary>
		ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the minimum fold back over voltage delay available time which the load can
		/// be in foldback without entering a foldback tripped state.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOUTPutPROTectionFOLDbackDELayMIN(MessageOptions options);
		/// <summary>
		/// Message form of the minimum foldback delay query. Together with the maximum it gives the
		/// accepted range.
		/// </summary>
		ISendMessage GetQueryOUTPutPROTectionFOLDbackDELayMINMessage(MessageOptions options);
		/// <summary>
		/// Reads relay 1 state.
		/// </summary>
		bool QueryOUTPutRELay1(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutRELay1.
		/// </summary>
		ISendMessage GetQueryOUTPutRELay1Message(MessageOptions options);
		/// <summary>
		/// Reads relay 2 state.
		/// </summary>
		bool QueryOUTPutRELay2(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutRELay2.
		/// </summary>
		ISendMessage GetQueryOUTPutRELay2Message(MessageOptions options);
		/// <summary>
		/// Reads back the TTL trigger mode.
		/// </summary>
		bool QueryOUTPutTTLTrgMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutTTLTrgMODE.
		/// </summary>
		ISendMessage GetQueryOUTPutTTLTrgMODEMessage(MessageOptions options);
		/// <summary>
		/// This command programs the under voltage level protection which will cause the device to fault for specific models.
		/// Parameter Description 
		/// <NRf+> Deciding when the devices under voltage level is going to protect
		/// Example: VOLTage:PROTection:LOWLEVel 10.2 (under voltage level setting is 10.2V)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTagePROTectionLOWLEVel(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTagePROTectionLOWLEVel. The level is in volts. Example: "10.2"
		/// gives 10.2 V.
		/// </summary>
		ISendMessage GetSetVOLTagePROTectionLOWLEVelMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs the over voltage protection level which will cause the device to fault.
		/// Parameter Description 
		/// <NRf+> Deciding when the devices over voltage level is going to protect
		/// Example: VOLTage:PROTection:LEVel 12.3 (over voltage level setting is 12.3)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTagePROTectionLEVel(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTagePROTectionLEVel. The level is in volts.
		/// QueryVOLTagePROTectionLEVelMIN and QueryVOLTagePROTectionLEVelMAX give the accepted
		/// bounds.
		/// </summary>
		ISendMessage GetSetVOLTagePROTectionLEVelMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage level of the DC Load.
		/// The maximum allowable value is model and range dependent.
		/// Parameter Description 
		/// <NRf+> Setting for the DC Load, unit is V.
		/// Example: VOLTage 85, Load no 5
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTage. The value is in volts and applies to the selected load.
		/// </summary>
		ISendMessage GetSetVOLTageMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 41
		/// This command programs the current level of the DC Load.
		/// The maximum allowable value is model and range dependent.
		/// Parameter Description 
		///<NRf+> Setting for the DC Load, unit is A.
		///Example: CURRent 4.653, Load no. 5
		///Query CURRent? [MIN |MAX]
		///Description
		///Returns the programmed value, minimum/maximum value.
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRent(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRent. The value is in amps. QueryCURRentMIN and QueryCURRentMAX
		/// give the bounds.
		/// </summary>
		ISendMessage GetSetCURRentMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs the power level of the unit.
		/// The maximum allowable value is model and range dependent.
		/// Parameter Description   
		/// <NRf+> Setting for the unit, unit is set by selecting another base. The unit is
		/// W.(base is W)
		/// Example: Source:Power:CONST 252; (power setting for unit is 252W)
		/// Query Source:Power:CONST? [MIN |MAX]
		/// Description
		/// Returns the programmed value, minimum/maximum value.
		/// Example: Source:Power:CONST 252; Source:Power:CONST?; Response: 252.000 (Returns 
		/// the programmed power value)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetPOWer(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetPOWer. The value is in watts. Example: "252" reads back as 252.000.
		/// </summary>
		ISendMessage GetSetPOWerMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs in either voltage or current mode the operational mode to
		/// be controlled by an external signal.
		/// Parameter Description   
		/// <NRf+> Setting external DC Load operational mode
		/// 0 Current control mode is invalid
		/// 1 Current control mode is valid 
		/// Example: Source:CURRent:EXTernal:LIMIt 1; (current control mode is invalid)
		/// Query Source:CURRent:EXTernal:LIMit?
		/// Query parameter for Load operational mode
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentEXTernalLIMit(string ParameterBool, MessageOptions options);
		/// <summary>
		/// Message form of SetCURRentEXTernalLIMit. Here options defaults to null, although it has
		/// no default on SetCURRentEXTernalLIMit.
		/// </summary>
		ISendMessage GetSetCURRentEXTernalLIMitMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command programs the current change slew rate for the rapidly descending-edged section of the arbitrary waveform and list mode. 
		/// The slew rate is the additional time required per the programmed current transition. This value gets overwritten if SLEW:DOWN is executed.
		///Parameter   Description   
		/// <NRf+> Delay for the current change rate for descending-edge section
		/// Example: CURRent:SLEWDOWN 0.000008 (current change per S)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentSLEWDOWN(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRentSLEWDOWN.
		/// </summary>
		ISendMessage GetSetCURRentSLEWDOWNMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs the current change slew rate for the rapidly ascending-edged section of 
		/// the arbitrary waveform and list mode.
		/// The slew rate is the additional time required per the programmed current transition. 
		/// If the slew rates is set to the maximum, then the slew rate is extremely fast.
		/// Parameter   Description   
		///<NRf+> Delay for the current change rate for ascending-edge section
		///Example: CURRent:SLEWUP 0.000008 (current change per S)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentSLEWUP(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRentSLEWUP.
		/// </summary>
		ISendMessage GetSetCURRentSLEWUPMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command specifies the constant current mode of operation for the DC Load.
		/// Parameter Description   
		/// FIXed Constant current operation
		/// LIST List DC Load current operation
		/// WAVE Arbitrary waveform operation
		/// STEP Current stepwise changing operation
		/// Example: CURRent:MODE FIX, DC Load is constant current operation
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentMODE(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRentMODE. The word is one of FIXed, LIST, WAVE or STEP. LIST and
		/// WAVE make use of the list and waveform data set further below.
		/// </summary>
		ISendMessage GetSetCURRentMODEMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage change slew rate for the rapidly descending-edged section of 
		/// the arbitrary waveform and list mode. 
		/// The slew rate is the additional time required per the programmed voltage transition. 
		/// This value gets overwritten if SLEW:DOWN is executed. This setting applies to Sequence (List) 
		/// and Wave mode operation.
		/// Parameter   
		/// <NRf+> Delay for the voltage change rate for descending-edge section
		/// Example: VOLTage:SLEWDOWN 0.000008 (unit is V per S)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTageSLEWDOWN(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTageSLEWDOWN.
		/// </summary>
		ISendMessage GetSetVOLTageSLEWDOWNMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage change slew rate of the rapidly ascending-edged section of the 
		/// arbitrary waveform and list mode.
		/// The slew rate is the additional time required per the programmed voltage transition. 
		/// If the slew rates is set to the maximum, then the slew rate is extremely fast.
		/// This setting applies to Sequence (List) and Wave mode operation.
		/// Parameter   
		/// <NRf+> Delay for the ascending-edge section
		/// Example: VOLTage:SLEWUP 0.000008 (unit is V per S)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTageSLEWUP(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTageSLEWUP.
		/// </summary>
		ISendMessage GetSetVOLTageSLEWUPMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command specifies the constant voltage mode of operation.
		/// Parameter   Description  
		/// FIXed Constant voltage operation (single setting)
		/// LIST List voltage operation (multi settings)
		/// WAVE Arbitrary waveform operation (multi settings)
		/// STEP Voltage stepwise changing operation (single setting)
		/// Example: VOLTage:MODE FIXed, DC Load is constant voltage operation
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTageMODE(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTageMODE. It uses the same four words as SetCURRentMODE.
		/// </summary>
		ISendMessage GetSetVOLTageMODEMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 43
		/// This command sets the time which the under voltage must be exceeded before the under voltage protection trips.
		/// Parameter  
		/// <NRf+>   Inhibit time in seconds.
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTagePROTectionLOWDELay(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTagePROTectionLOWDELay. The time is in seconds.
		/// </summary>
		ISendMessage GetSetVOLTagePROTectionLOWDELayMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command enables or disables power measurement and power limit functions of the DC Load.
		/// Parameter  Description  
		///1 or ON The power measurement and power limit functions are enabled.
		///0 or OFF The power measurement and power limit functions are disabled.
		/// Example: Source:Power:State 1; (enabling the power measurement and power limit function)
		/// Query Source:Power:State?
		/// Query parameter for setting
		///</summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetPOWerSTATe(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetPOWerSTATe. Turning it off also disables the power limit function,
		/// per the summary above.
		/// </summary>
		ISendMessage GetSetPOWerSTATeMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command programs in either constant current mode or constant voltage mode the current transient mode (LIST, STEP, WAVE)to be controlled by 
		///an external signal.
		///Parameter  Description  
		///1 or ON The transient mode selected action is controlled by an external signal.
		///0 or OFF The transient mode selected action is not controlled(Default) by an external signal.
		///Example: Source:CURRent:EXTernal:MODE 1; (Action in current transient mode) ( controlled by an external signal.)
		///Query Source:Current:EXTernal:MODE?
		///Query parameter for setting.
		///</summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentEXTernalMODE(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRentEXTernalMODE.
		/// </summary>
		ISendMessage GetSetCURRentEXTernalMODEMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command programs in either constant current mode or constant voltage mode the voltage transient 
		///mode (LIST, STEP, WAVE) to be controlled by an external signal.
		///Parameter  Description  
		///1 or ON The transient mode selected action is controlled by an external signal.
		///0 or OFF The transient mode selected action is not controlled(Default) by an external signal.
		///Example: Source:VOLTage:EXTernal:MODE 1; (Action in the transient mode) ( controlled by an external signal.)
		///Query Source:VOLTage:EXTernal:MODE?
		///Query parameter for setting.
		///</summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTageEXTernalMODE(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTageEXTernalMODE.
		/// </summary>
		ISendMessage GetSetVOLTageEXTernalMODEMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command enables or disables the under voltage feature of the load.
		/// Parameter  Description  
		///1 or ON The open load, regulated operation when input voltage exceeds the under voltage level is just A.
		///0 or OFF There is no open load, regulated operation when input voltage exceeds the under voltage level is just B.
		/// Example: VOLTage:PROTection:LOWSTATe 1; (Load actions when input voltage exceeds the under voltage level is A)
		/// Query VOLTage:PROTection:LOWSTATe?
		/// Query parameter for setting
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTagePROTectionLOWSTATe(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTagePROTectionLOWSTATe.
		/// </summary>
		ISendMessage GetSetVOLTagePROTectionLOWSTATeMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command queries the programmed value for over voltage protection (ovp) level. 
		/// Example: VOLTage:PROTection:LEVel:MAX? - Returns maximum value that can be set for ovp.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLEVel(MessageOptions options);
		/// <summary>
		/// Message form of the over voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLEVelMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for over voltage protection (ovp) level.
		/// Example: VOLTage:PROTection:LEVel:MAX? - Returns maximum value that can be set for ovp.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLEVelMAX(MessageOptions options);
		/// <summary>
		/// Message form of the maximum over voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLEVelMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for over voltage protection (ovp) level.
		/// Example: VOLTage:PROTection:LEVel:MIN? - Returns minimum value that can be set for ovp.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLEVelMIN(MessageOptions options);
		/// <summary>
		/// Message form of the minimum over voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLEVelMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for under voltage protection (uvp) level.
		/// Example: VOLTage:PROTection:LOWLEVel:MIN? - Returns minimum value that can be set for UVP
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWLEVel(MessageOptions options);
		/// <summary>
		/// Message form of the under voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWLEVelMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for under voltage protection (uvp) level.
		/// Example: VOLTage:PROTection:LOWLEVel:MAX? - Returns maximum value that can be set for UVP
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWLEVelMAX(MessageOptions options);
		/// <summary>
		/// Message form of the maximum under voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWLEVelMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for under voltage protection (uvp) level.
		/// Example: VOLTage:PROTection:LOWLEVel:MIN? - Returns minimum value that can be set for UVP
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWLEVelMIN(MessageOptions options);
		/// <summary>
		/// Message form of the minimum under voltage level query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWLEVelMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant current mode of LOAD.
		/// Example: CURRent?   - Returns the programmed current value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRent(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRent. It returns the programmed value, not a measurement.
		/// </summary>
		ISendMessage GetQueryCURRentMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant current mode of LOAD.
		/// Example: CURRent:MAX?   - Returns the programmed current maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentMAX.
		/// </summary>
		ISendMessage GetQueryCURRentMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant current mode of LOAD.
		/// Example: CURRent:MIN?   - Returns the programmed current minimum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentMIN.
		/// </summary>
		ISendMessage GetQueryCURRentMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant current mode of LOAD.
		/// Example: VOLTage?   - Returns the programmed voltage value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTage(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTage. It returns the programmed voltage.
		/// </summary>
		ISendMessage GetQueryVOLTageMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant voltage mode of LOAD.
		/// Example: VOLTage:MAX?   - Returns the programmed voltage maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageMAX.
		/// </summary>
		ISendMessage GetQueryVOLTageMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant voltage mode of LOAD.
		/// Example: VOLEtage:MIN?   - Returns the programmed voltage minimum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageMIN.
		/// </summary>
		ISendMessage GetQueryVOLTageMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant power mode of LOAD.
		/// Example: Source:POWer:CONStant?    - Returns the programmed power value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryPOWer(MessageOptions options);
		/// <summary>
		/// Message form of QueryPOWer.
		/// </summary>
		ISendMessage GetQueryPOWerMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant power mode of LOAD.
		/// Example: Source:POWer:CONStant:MAX?  - Returns the programmed power maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryPOWerMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryPOWerMAX.
		/// </summary>
		ISendMessage GetQueryPOWerMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant power mode of LOAD.
		/// Example: Source:POWer:CONStant:MIN?  - Returns the programmed power minimum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryPOWerMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryPOWerMIN.
		/// </summary>
		ISendMessage GetQueryPOWerMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the device's setting of whether or not the constant current mode of operation is controlled by an external 		/// signal.
		/// Example: Source:CURRent:EXTernal:LIMIt?  - Returns whether the software limit is enabled or not (load operation mode)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentEXTernalLIMit(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentEXTernalLIMit.
		/// </summary>
		ISendMessage GetQueryCURRentEXTernalLIMitMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for slew rate decrease in constant current mode of operation.
		/// Example: Source:CURRent:SLEWDOWN?  - Returns the current change rate per second for the descending-edge section
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentSLEWDOWN(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentSLEWDOWN.
		/// </summary>
		ISendMessage GetQueryCURRentSLEWDOWNMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for slew rate increase in constant current mode of operation.
		/// Example: Source:CURRent:SLEWUP?	   - Returns the current change rate per second for the ascending-edge section
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentSLEWUP(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentSLEWUP.
		/// </summary>
		ISendMessage GetQueryCURRentSLEWUPMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed constant current mode of operation
		/// DScrete 
		///Query CURRent:MODE?   Query parameter for setting
		///Example: Current:MODE?
		///Return value
		///FIXed Constant current operation
		///LIST List DC Load current operation
		///WAVE Arbitrary waveform operation
		///STEP Current stepwise changing operation 
		///</summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentMODE. The reply is one of the four mode words.
		/// </summary>
		ISendMessage GetQueryCURRentMODEMessage(MessageOptions options);
		/// <summary>
		/// This command programs the voltage change slew rate for the rapidly descending-edged section of the 
		/// arbitrary waveform and list mode.
		/// ‘DESC
		///Parameter   Description 
		///<NRF+> Delay for the descending-edge section
		///Example: Source:Voltage:SLEWDOWN 0.10000 (Programming 0.10000 is for example, whose unit is V/s)
		///Query Source:Voltage:SLEWDOWN?
		///Query parameter for setting.
		///Return value
		///Returns the voltage slew rate change in volts per second.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageSLEWDOWN(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageSLEWDOWN. The reply is in volts per second.
		/// </summary>
		ISendMessage GetQueryVOLTageSLEWDOWNMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for slew rate increase in constant voltage mode of operation.
		/// Example: Source:VOLTage:SLEWUP?  - Returns the current change rate per second for the ascending-edge section
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageSLEWUP(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageSLEWUP.
		/// </summary>
		ISendMessage GetQueryVOLTageSLEWUPMessage(MessageOptions options);
		/// <summary>
		/// This command programs the voltage change slew rate for the rapidly ascending-edged section of the 
		/// arbitraryvoltage mode.
		/// Example: Source:VOLTage:MODE?
		/// Query parameter for setting.
		/// Return value
		/// FIXed Constant voltage operation (single setting)
		/// LIST List voltage operation (multi settings)
		/// WAVE Arbitrary waveform operation (multi settings)
		/// STEP Voltage stepwise changing operation (single setting)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageMODE.
		/// </summary>
		ISendMessage GetQueryVOLTageMODEMessage(MessageOptions options);
		/// <summary>
		/// This command queries the inhibit time which the under voltage must be exceeded before the 
		/// under voltage protection trips.
		/// Example: Source:Voltage:PROTection:LOWDELay?
		/// Return value
		/// Returns the inhibit time in seconds and the under voltage protection
		/// will trips when the voltage falls below the setting over this value.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWDELay(MessageOptions options);
		/// <summary>
		/// Message form of the under voltage inhibit time query. The reply is in seconds.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWDELayMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for set maximum inhibit time of the under voltage protection.
		///Example: Source:Voltage:PROTection:LOWDELay? MAX
		///Return value
		///Returns the inhibit time in seconds and the under voltage protection 
		///will trips when the voltage falls below the setting over this value.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWDELayMAX(MessageOptions options);
		/// <summary>
		/// Message form of the maximum inhibit time query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWDELayMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value for set minimum inhibit time of the under voltage 
		/// protection.
		/// Example: Source:Voltage:PROTection:LOWDELay? MIN
		/// Return value
		/// Returns the inhibit time in seconds and the under voltage protection will trips when the voltage 
		/// falls below the setting over this value.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWDELayMIN(MessageOptions options);
		/// <summary>
		/// Message form of the minimum inhibit time query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWDELayMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether the power measurement and power limit functions are enabled or disabled.
		/// Example: Source:Power:State?  - Returns whether the power function is enabled or not
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryPOWerSTATe(MessageOptions options);
		/// <summary>
		/// Message form of QueryPOWerSTATe.
		/// </summary>
		ISendMessage GetQueryPOWerSTATeMessage(MessageOptions options);
		/// <summary>
		/// This command queries the device's setting of whether or not the constant current mode of operation 
		/// is controlled by an external signal.
		/// Example: Source:CURRent:EXTernal:MODE?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentEXTernalMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentEXTernalMODE.
		/// </summary>
		ISendMessage GetQueryCURRentEXTernalMODEMessage(MessageOptions options);
		/// <summary>
		/// This command queries the device's setting of whether or not the constant voltage mode of operation is 
		/// controlled by an external signal.
		/// Example: Source:VOLTage:EXTernal:MODE? - Returns whether the external control function is enabled or not
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageEXTernalMODE(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageEXTernalMODE.
		/// </summary>
		ISendMessage GetQueryVOLTageEXTernalMODEMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether under voltage function is turned on or off.
		///  Example: VOLTage:PROTection:LOWSTATe? - Returns whether the under voltage function on or off
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionLOWSTATe(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTagePROTectionLOWSTATe.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionLOWSTATeMessage(MessageOptions options);
		/// <summary>
		/// This command programs the waveform repeat counter.
		/// Parameter  
		///<NR1> =
		///0 There isn’t any repetition for waveform (default)
		///1 ~ 65535, There is repetition for waveform (times)
		///Example: Source:Waveform:COUNter 0, There isn’t any repetition for waveform
		///Source:Waveform:COUNter 3, There is 3 times repetition for waveform
		///</summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVECOUNter(string ParameterNR1, MessageOptions options);
		/// <summary>
		/// Message form of SetWAVECOUNter. The count is 0 to 65535, the full range of an unsigned
		/// 16-bit value. 0 means no repetition. Here options defaults to null, although it has no
		/// default on SetWAVECOUNter.
		/// </summary>
		ISendMessage GetSetWAVECOUNterMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command programs the sequence repeat counter.
		/// Parameter  
		///<NR1> =
		///0 There isn’t any repetition for sequence (Default)
		///1 ~ 65535, There is repetition for sequence (times)
		///Example: Source:Sequence:COUNter 0, There isn’t any repetition for sequence
		///Source:Sequence:COUNter 3, There is 3 times repetition for sequence
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTCOUNter(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTCOUNter. It uses the same 0 to 65535 range as the waveform
		/// counter.
		/// </summary>
		ISendMessage GetSetLISTCOUNterMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command programs the step repeat counter.
		/// Parameter  
		///<NR1> =
		///0 There isn’t any repetition for sequence (Default)
		///1 ~ 65535, There is repetition for sequence (times)
		///Example: Source:Step:COUNter 0, There isn’t any repetition for step
		///Source:Step:COUNter 3, There is 3 times repetition for step
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCOUNter(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCOUNter, the step repeat counter. It uses the same 0 to 65535 range.
		/// </summary>
		ISendMessage GetSetCOUNterMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command programs the current levels of each step of the sequence.
		/// Parameter  
		///<NRf+> Unit:A
		///Example: Source:List:CURRent 0.01
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTCURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTCURRent. Each string is one step level in amps. The whole
		/// sequence is passed in one call, not one step per call.
		/// </summary>
		ISendMessage GetSetLISTCURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// This command causes the data from the device to be uploaded to the device.
		/// Example: SOURce:List:CURRent:DWELL?
		/// Response: 1, 2, 3, 4, .... 40, 50, 60, ... 220 
		/// ' Response Description
		/// Returns TIME value currently stored in the device.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetUploadLISTCURRent(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadLISTCURRent. It takes no data of its own.
		/// </summary>
		ISendMessage GetSetUploadLISTCURRentMessage(MessageOptions options = null);
		/// <summary>
		/// This command programs the delay time of each step of the sequence.
		/// Parameter  
		///<NRf+> Unit:S
		///Example: Source:List:DWELL?
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTDWELL(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTDWELL. Each string is one step time in seconds. It is meant to
		/// line up step for step with the current or voltage list.
		/// </summary>
		ISendMessage GetSetLISTDWELLMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Upload counterpart for the dwell list. Like the other upload commands, it takes no data.
		/// </summary>
		bool SetUploadLISTDWELL(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadLISTDWELL.
		/// </summary>
		ISendMessage GetSetUploadLISTDWELLMessage(MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage levels of each step of the sequence.
		/// Parameter  
		///<NRf+> Unit:V
		///Example: Source:List:VOLTage (voltage levels setting of each step of the sequence)
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTVOLTage. Each string is one step level in volts.
		/// </summary>
		ISendMessage GetSetLISTVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// This command causes the data from the device to be uploaded to the device.
		/// Example: SOURce:List:VOLTage:DWELL?
		/// Response: 1, 2, 3, 4, .... 40, 50, 60, ... 220 
		/// ' Response Description
		/// Returns TIME value currently stored in the device.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetUploadLISTVOLTage(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadLISTVOLTage.
		/// </summary>
		ISendMessage GetSetUploadLISTVOLTageMessage(MessageOptions options = null);
		/// <summary>
		/// This command selects the channel to be controlled in the remote command.
		/// The channel number is mostly related to the hardware position in the mainframe.
		/// Parameter  
		///<NR1> =
		///0 No Load
		///1~9 Unit number
		///Example: LOAD 1
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLOAD(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLOAD. "0" selects no load, and 1 to 9 select a unit.
		/// </summary>
		ISendMessage GetSetLOADMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command selects a load for the sequence.
		/// Parameter  
		///<NR1> =
		///0 No Load
		///1~9 Unit number
		///Example: Source:List:LOAD 1
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTLOAD(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTLOAD. It uses the same 0 to 9 range as SetLOAD.
		/// </summary>
		ISendMessage GetSetLISTLOADMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command selects a load for the waveform.
		/// Parameter  
		///<NR1> =
		///0 No Load
		///1~9 Unit number
		///Example: Source:Waveform:LOAD 1
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVELOAD(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVELOAD. It uses the same 0 to 9 range.
		/// </summary>
		ISendMessage GetSetWAVELOADMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 45
		/// This command determines whether the sequence steps are performed manually or automatically.
		///Parameter  
		///AUTO The list step is autonomously advanced to the next step
		///MANUal The load must be manually stepped through the list using the step key(default)
		///Example: Source:List:STEP AUTO
		//// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSTEP(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSTEP. The word is AUTO or MANUal.
		/// </summary>
		ISendMessage GetSetSTEPMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command determines whether the waveform step are performed manually or automatically.
		/// Parameter  
		///AUTO The waveform step is autonomously advanced to the next step(default)
		///MANUal The load must be manually stepped through the waveform using the step key
		///Example: Source:Waveform:STEP AUTO  
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVESTEP(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVESTEP. The summary above gives AUTO as its default, while the list
		/// counterpart defaults to MANUal.
		/// </summary>
		ISendMessage GetSetWAVESTEPMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command determines whether the sequence steps are performed manually or automatically.
		/// Parameter  
		///AUTO The list step is autonomously advanced to the next step(Default)
		///MANUal The load must be manually stepped through the list using the step key
		///Example: Source:List:STEP AUTO
		///Return Value
		///AUTO
		///The load automatically triggers on the dwell times for the voltage of the constant voltage mode.
		///MANUal
		///The load does not automatically trigger on the dwell times for the voltage 
		///of the constant voltage mode.
		///Query STEP?
		///Query parameter for setting.
		///Return Value
		///AUTO The list step is autonomously advanced to the next step (Default)
		///MANUal The load must be manually stepped through the list using the step key
		///Example: Source:List:STEP?
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetLISTSTEP(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTSTEP.
		/// </summary>
		ISendMessage GetSetLISTSTEPMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command determines whether the STORe:SENSe voltage or current is recorded 
		/// for each step of the sequence.When it is enabled the device stores the measured unit voltage or unit current 
		/// into the memory along with the index for each step.
		/// Parameter  
		///1 or ON Enables storing the measured values in memory for each step.
		///0 or OFF Don’t enables storing the measured values in memory for each step.
		/// Example: Source:List:STORe OFF
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSTORe(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSTORe. The parameter is typed as NR1, but the summary above shows ON
		/// and OFF as the values.
		/// </summary>
		ISendMessage GetSetSTOReMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Waveform counterpart of SetSTORe for storing measured values per point.
		/// </summary>
		bool SetWAVESTORe(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVESTORe.
		/// </summary>
		ISendMessage GetSetWAVESTOReMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// List counterpart of SetSTORe.
		/// </summary>
		bool SetLISTSTORe(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetLISTSTORe.
		/// </summary>
		ISendMessage GetSetLISTSTOReMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command programs the current level waveform points. 
		/// Up to a maximum number of 512 points can be programmed.
		/// Additional points will be truncated.
		/// Parameter  
		///<NRf+> Unit:A
		//// Example : Sourec:current:wave,0.01,0.05,0.04,0.025
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVECURRent(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVECURRent. Each string is one point in amps. Past 512 points, the
		/// device truncates the extra points, so a 600-entry list keeps only its first 512.
		/// </summary>
		ISendMessage  GetSetWAVECURRentMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Upload counterpart for the waveform current points.
		/// </summary>
		bool SetUploadWAVECURRent(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadWAVECURRent.
		/// </summary>
		ISendMessage GetSetUploadWAVECURRentMessage(MessageOptions options = null);
		/// <summary>
		/// This command programs the current level waveform points. 
		/// Parameter  
		///<NRf+> Unit:sec
		//// Example : Sourec:current:wave,0.5,,1,0.5,,2
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVETIME(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVETIME. Each string is one point time in seconds.
		/// </summary>
		ISendMessage GetSetWAVETIMEMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Upload counterpart for the waveform times.
		/// </summary>
		bool SetUploadWAVETIME(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadWAVETIME.
		/// </summary>
		ISendMessage GetSetUploadWAVETIMEMessage(MessageOptions options = null);
		/// <summary>
		/// This command programs the voltage level waveform points.
		/// Parameter  
		///<NRf+> Unit:V
		//// Example : Sourec:VOLT:wave,40,45,20
		/// </summary>
		/// <param name="ParameterNRfPlusList"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetWAVEVOLTage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Message form of SetWAVEVOLTage. Each string is one point in volts.
		/// </summary>
		ISendMessage GetSetWAVEVOLTageMessage(IEnumerable<string> ParameterNRfPlusList, MessageOptions options = null);
		/// <summary>
		/// Upload counterpart for the waveform voltage points.
		/// </summary>
		bool SetUploadWAVEVOLTage(MessageOptions options = null);
		/// <summary>
		/// Message form of SetUploadWAVEVOLTage.
		/// </summary>
		ISendMessage GetSetUploadWAVEVOLTageMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets the number of points to be used in the waveform when a list is downloaded.
		/// Parameter  
		///<NR1> =
		///2 ~ 512, the desired number of the waveform points (default 2) 
		//// Example : Source:Waveform:NumberOfThePoints 0
		//// Source:Sequence:NumberOfThePoints 3
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetNumberOfThePoints(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetNumberOfThePoints. The accepted range is 2 to 512, so "0" in the
		/// summary example falls outside it.
		/// </summary>
		ISendMessage GetSetNumberOfThePointsMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command queries the waveform repeat counter.
		/// Parameter  
		///<NR1> =
		///0 There isn’t any repetition for waveform (default)
		///1~65535, There is repetition for waveform (times)
		//// Example : Source:Waveform:COUNter?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryWAVECOUNter(MessageOptions options);
		/// <summary>
		/// Message form of QueryWAVECOUNter.
		/// </summary>
		ISendMessage GetQueryWAVECOUNterMessage(MessageOptions options);
		/// <summary>
		/// This command queries the squence repeat counter.
		/// Parameter  
		///<NR1> =
		///0~65535, There is repetition for sequence (times)
		//// Example : Source:Sequence:COUNter?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryLISTCOUNter(MessageOptions options);
		/// <summary>
		/// Message form of QueryLISTCOUNter.
		/// </summary>
		ISendMessage GetQueryLISTCOUNterMessage(MessageOptions options);

		/// <summary>
		/// Reads the step repeat counter set by SetCOUNter. Options must be passed explicitly.
		/// </summary>
		bool QueryCOUNter(MessageOptions options);
		/// <summary>
		/// Message form of QueryCOUNter.
		/// </summary>
		ISendMessage GetQueryCOUNterMessage(MessageOptions options);
		/// <summary>
		/// This command queries the current levels of each step of the sequence. 
		/// Parameter  
		///<NRf+> Unit:A
		//// Example : Source:List:CURRent?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryLISTCURRent(MessageOptions options);
		/// <summary>
		/// Message form of QueryLISTCURRent.
		/// </summary>
		ISendMessage GetQueryLISTCURRentMessage(MessageOptions options);
		/// <summary>
		/// This command queries the delay time of each step of the sequence. 
		/// Parameter  
		///<NRf+> Unit:S
		//// Example : Source:List:DWELL?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryLISTDWELL(MessageOptions options);
		/// <summary>
		/// Message form of QueryLISTDWELL.
		/// </summary>
		ISendMessage GetQueryLISTDWELLMessage(MessageOptions options);
		/// <summary>
		/// This command queries the voltage levels of each step of the sequence. 
		/// Parameter  
		///<NRf+> Unit:V
		//// Example : Source:List:CURRent?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryLISTVOLTage(MessageOptions options);
		/// <summary>
		/// Message form of QueryLISTVOLTage. The reply is in volts.
		/// </summary>
		ISendMessage GetQueryLISTVOLTageMessage(MessageOptions options);
		/// <summary>
		/// This command queries the channel to be controlled in the remote command.
		/// The channel number is mostly related to the hardware position in the mainframe.
		/// Parameter  
		///<NR1> =
		///0 No Load
		///1~9 Unit number
		////Example: LOAD?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryLOAD(MessageOptions options);
		/// <summary>
		/// Message form of QueryLOAD. A reply of 0 means no load is selected.
		/// </summary>
		ISendMessage GetQueryLOADMessage(MessageOptions options);
		/// <summary>
		/// Reads back the list step mode word, AUTO or MANUal.
		/// </summary>
		bool QueryLISTSTEP(MessageOptions options);
		/// <summary>
		/// Message form of QueryLISTSTEP.
		/// </summary>
		ISendMessage GetQueryLISTSTEPMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether the sequence steps are performed manually or automatically.
		/// Paramter
		///AUTO - The waveform step is autonomously advanced to the next step(Default)
		///MANUal - The load must be manually stepped through the waveform using the step key
		/// Source:Waveform:STEP?
		/// Query parameter for setting.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryWAVESTEP(MessageOptions options);
		/// <summary>
		/// Message form of QueryWAVESTEP.
		/// </summary>
		ISendMessage GetQueryWAVESTEPMessage(MessageOptions options);
		/// <summary>
		/// Reads back the step mode set by SetSTEP.
		/// </summary>
		bool QuerySTEP(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTEP.
		/// </summary>
		ISendMessage GetQuerySTEPMessage(MessageOptions options);
		/// <summary>
		/// Reads back the waveform point times.
		/// </summary>
		bool QueryWAVETIME(MessageOptions options);
		/// <summary>
		/// Message form of QueryWAVETIME.
		/// </summary>
		ISendMessage GetQueryWAVETIMEMessage(MessageOptions options);
		/// <summary>
		/// Reads back the waveform current points.
		/// </summary>
		bool QueryWAVECURRent(MessageOptions options);
		/// <summary>
		/// Message form of QueryWAVECURRent.
		/// </summary>
		ISendMessage GetQueryWAVECURRentMessage(MessageOptions options);
		/// <summary>
		/// Reads back the waveform voltage points.
		/// </summary>
		bool QueryWAVEVOLTage(MessageOptions options);
		/// <summary>
		/// Message form of QueryWAVEVOLTage.
		/// </summary>
		ISendMessage GetQueryWAVEVOLTageMessage(MessageOptions options);
		/// <summary>
		/// Electronic Load AR Series 65
		/// This command queries the number of points to be used in the waveform when a list is downloaded.
		/// Parameter
		///<NR1 >
		///2~ 512, the desired number of the waveform points (default 2)
		//// Example : Source:Waveform:NumberOfThePoints?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryNumberOfThePoints(MessageOptions options);
		/// <summary>
		/// Message form of QueryNumberOfThePoints. The reply falls in 2 to 512.
		/// </summary>
		ISendMessage GetQueryNumberOfThePointsMessage(MessageOptions options);
		/// <summary>
		/// This command sets the value of the Operation register Status Enable register.
		/// Parameter  
		///<NR1 >
		//// Example : STATus:OPERation:ENABle 32767
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSTATusOPERationENABle(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSTATusOPERationENABle. Example: 32767 is 2^15 - 1, which sets bits 0
		/// through 14.
		/// </summary>
		ISendMessage GetSetSTATusOPERationENABleMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command sets the value of the Questionable register Status Enable register.
		/// Parameter  
		///<NR1 >
		/// Example : STATus:QUEStionable:ENABle 32767
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSTATusQUEStionableENABle(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSTATusQUEStionableENABle. It takes the same 15-bit mask form, with
		/// 32767 enabling every bit from 0 to 14.
		/// </summary>
		ISendMessage GetSetSTATusQUEStionableENABleMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command queries the OPERATion Event register of the current Operation event.
		/// Once the Event register bit is set to 1 by one or more Operation conditions,
		/// It remains at the 1 state until the register is cleared (by *CLS) or queried by STATus:
		/// OPERation? When queried, the register is cleared down to only the current state of the 
		/// Operation conditions.
		/// Example : STATus:OPERation?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTATusOPERation(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTATusOPERation. Sending it clears the event register down to the
		/// current conditions, so a second read can differ from the first.
		/// </summary>
		ISendMessage GetQuerySTATusOPERationMessage(MessageOptions options);
		/// <summary>
		/// This command queries the value of the OPERation Condition register of the current Operation 
		/// condition.
		/// The condition register is continually updated; it is not cleared once it is queried.
		/// Example : STATus:OPERation:CONDition?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTATusOPERationCONDition(MessageOptions options);
		/// <summary>
		/// Message form of the condition query. Unlike the event query, reading it does not clear
		/// anything.
		/// </summary>
		ISendMessage GetQuerySTATusOPERationCONDitionMessage(MessageOptions options);
		/// <summary>
		/// This command queries the value of the Operation Status Enable register.
		/// Example : STATus:OPERation:ENABle ?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTATusOPERationENABle(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTATusOPERationENABle.
		/// </summary>
		ISendMessage GetQuerySTATusOPERationENABleMessage(MessageOptions options);
		/// <summary>
		/// This command queries the QUEStionable Event register of the current Questionable event.
		/// Once the Event register bit is set to 1 by one or more Questionable conditions,
		/// it remains at the 1 state until the register is cleared (by *CLS) or queried by
		/// STATus:QUEStionable? When queried, the register is cleared down to only the current states
		/// of the Questionable conditions.
		/// Example : STATus:QUEStionable?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTATusQUEStionable(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTATusQUEStionable. It has the same clear-on-read behavior as the
		/// operation event query.
		/// </summary>
		ISendMessage GetQuerySTATusQUEStionableMessage(MessageOptions options);
		/// <summary>
		/// This command queries the Questionable Condition register of the current Questionable condition.
		/// The condition register is continually updated; it is not cleared once it is queried.
		/// Example : STATus:QUEStionable? :CONDition?
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTATusQUEStionableCONDition(MessageOptions options);
		/// <summary>
		/// Message form of the questionable condition query. It does not clear on read.
		/// </summary>
		ISendMessage GetQuerySTATusQUEStionableCONDitionMessage(MessageOptions options);
		/// <summary>
		/// Reads back the mask set by SetSTATusQUEStionableENABle.
		/// </summary>
		bool QuerySTATusQUEStionableENABle(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTATusQUEStionableENABle.
		/// </summary>
		ISendMessage GetQuerySTATusQUEStionableENABleMessage(MessageOptions options);
		/// <summary>
		/// No short form
		/// This command sets load the remote control state.
		/// LOCal – Local control (all keys and knobs controlled)
		/// REMote – Remote control enabled (all keys disabled)
		/// RWLock – Remote control enabled (all keys disabled except [LOCAL])
		/// Example: SYST:LOC
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemREMote(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemREMote. The word is LOCal, REMote or RWLock. REMote disables
		/// every key, including LOCAL, while RWLock leaves LOCAL active.
		/// </summary>
		ISendMessage GetSetSYSTemREMoteMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets the communication address for the currently selected RS232,
		/// RS485 or PARALLEL interface.
		/// Parameter –1-31
		/// </summary>
		/// <param name="ParameterNR1"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemADDRess(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemADDRess. The address is 1 to 31 and applies to the interface
		/// currently selected.
		/// </summary>
		ISendMessage GetSetSYSTemADDRessMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// This command set whether the communication boardcast mode is enabled or disabled.
		/// Parameter - 0 | 1
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemBOOL(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemBOOL. Per the summary above, this flag controls broadcast mode.
		/// </summary>
		ISendMessage GetSetSYSTemBOOLMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets the data rate for the currently selected RS232 interface
		/// Parameter - 4800 | 9600 | 19200 | 38400 | 57600 | 115200
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemBAUDrate(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemBAUDrate. The value must be one of the six listed rates, from
		/// 4800 to 115200.
		/// </summary>
		ISendMessage GetSetSYSTemBAUDrateMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets the interface that is to be used to accept external commands and queries.
		/// Parameter - AUTO | RS232 | RS485 | LAN | PARallel. AUTO means the last detected interface.
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemINTerface(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemINTerface.
		/// </summary>
		ISendMessage GetSetSYSTemINTerfaceMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command enable whether Ethernet interface.
		/// Parameter – 0|1
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemLANIDLED(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemLANIDLED.
		/// </summary>
		ISendMessage GetSetSYSTemLANIDLEDMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command sets the IP address for the instrument.
		/// The client has the ability to change the IP address. After change, the new address is stored and when the client is restarted,
		/// the new IP address is the default.
		/// Parameter –‘xxx. xxx. xxx. xxx”
		/// Example: Syst:LAN:IP
		/// </summary>
		/// <param name="ParameterSRD"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemLANIP(string ParameterSRD, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemLANIP. The address is passed as a quoted string in dotted form.
		/// </summary>
		ISendMessage GetSetSYSTemLANIPMessage(string ParameterSRD, MessageOptions options = null);
		/// <summary>
		/// This command reset the Ethernet to set from DHCP to STATIC.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemLANRESet(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemLANRESet.
		/// </summary>
		ISendMessage GetSetSYSTemLANRESetMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets the error queue reply from which interface.
		/// Parameter
		///0 Error queue reply to be broadcasted to all interfaces.
		///1 Error queue reply to be echoed to the interface that sent the command, default.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemERRorENABle(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemERRorENABle. It takes no value argument, although the summary
		/// lists 0 and 1.
		/// </summary>
		ISendMessage GetSetSYSTemERRorENABleMessage(MessageOptions options = null);
		/// <summary>
		/// This command establishes an interrupted interface for Parallel bus interface mode.
		/// Example: Syst:PAR:ACK
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemPARallelACKNowledge(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemPARallelACKNowledge.
		/// </summary>
		ISendMessage GetSetSYSTemPARallelACKNowledgeMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets the power-on state of the loading. 
		/// Parameter –1|0
		/// Note that Syst:PRELoad and Syst:PSInk will not be enabled at the same time.
		/// Example: Syst:PRELoad 1
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemPRELoad(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemPRELoad. It should not be enabled together with SetSYSTemPSINk.
		/// </summary>
		ISendMessage GetSetSYSTemPRELoadMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command sets the power supply on/off waiting time. After TTL on-off ends
		/// the waiting time, the delay timing begins.
		/// Parameter  
		/// <NR3> Unit:ms
		/// Example: Syst:PSOKDELay 2000 (The default delay time is 2s)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemPSOKDELay(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemPSOKDELay. The unit is milliseconds. Example: "2000" is 2 s.
		/// </summary>
		ISendMessage GetSetSYSTemPSOKDELayMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command sets whether the load is turned on when power is on.
		/// Parameter
		///0 Power-on sink load disabled
		///1 Power-on sink load enable
		/// Example: Syst:RIN (The default of Rin state is 1)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemRIN(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemRIN.
		/// </summary>
		ISendMessage GetSetSYSTemRINMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command sets the power-on state of the loading. 
		/// Parameter–1|0
		/// Note that Syst:PRELoad and Syst:PSInk will not be enabled at the same time.
		/// Example: Syst:RIN:STATe 1 (Enables the Program Spin of Power On)
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemRINSTATe(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemRINSTATe. It carries the same exclusion with PSInk as PRELoad.
		/// </summary>
		ISendMessage GetSetSYSTemRINSTATeMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Electronic Load AR Series 71
		/// This command sets the mode of voltage acquisition. When this command is set to internal, the internal sense
		/// channel is used for voltage measurements. When set to external, an external sense input is used for 
		/// voltage acquisition. Using external sense eliminates measurement errors due to wiring losses. When using
		/// external sense, be certain that positive and negative input lines are properly configured on the load and /or in
		/// the connection interface.
		/// Parameter–INT|AUTO|EXT This command sets the mode of voltage acquisition.
		/// INT -- Sensing mode will be held in internal until set to external or auto by front panel or remote command.
		/// AUTO-- External sense will be automatically selected after power is off on or on.
		/// EXT -- External sense will be held until set to internal or auto by front panel or remote command.
		/// Example: Syst:SENSe EXT Selects External Sensing Mode.
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemSENSe(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemSENSe. The word is INT, AUTO or EXT.
		/// </summary>
		ISendMessage GetSetSYSTemSENSeMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets the slew rate waits the current relative earth.
		/// Parameter
		///FAST Turn on the full speed mode of the machine, the mode is not adjustable, but the load will be up 
		///and down falsely high impulse.
		///MED Slower than FAST mode, but with no overshoot.
		///SLOW Low slew-rate, the lowest overshoot in machine refrain. (Default)
		///Example: Syst:SLEW MED Slew-rate is medium
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemSLEW(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemSLEW. The word is FAST, MED or SLOW, and SLOW is the default.
		/// </summary>
		ISendMessage GetSetSYSTemSLEWMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// No short form
		/// This command triggers the specified device to change on its trigger-initiated voltage, current, waveform and/or sequence conditions.
		/// Example: TRIGger  (Triggers the device which it is downloaded as specified by Syst:SEL)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetTRIGger(MessageOptions options = null);
		/// <summary>
		/// Message form of SetTRIGger.
		/// </summary>
		ISendMessage GetSetTRIGgerMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets adjustable delay that the specified device will wait after receiving the trigger,
		/// before executing the trigger.
		/// Parameter
		/// <NRf+> Unit:S
		///Example: TRIGger:DELay 0.0005 (Triggers the delay time is 0.0005 and second)
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetTRIGgerDELay(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetTRIGgerDELay. The delay is in seconds. Example: "0.0005" is 0.5 ms.
		/// </summary>
		ISendMessage GetSetTRIGgerDELayMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command sets which interface the specified device will pay attention to for triggers. 
		/// To trigger the specified device, the programmed trigger source should first be defined. 
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetTRIGgerSOURce(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetTRIGgerSOURce. Per the summary above, the source should be set before
		/// triggering.
		/// </summary>
		ISendMessage GetSetTRIGgerSOURceMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets the functions of the front TRIGGER SYSTEM connector.
		/// Parameter for setting
		///TRIGOUT Produce pulse signal
		///TRIGIN Receive pulse signal
		/// </summary>
		/// <param name="options"></param>
		/// <param name="ParameterDSC"></param>
		/// <returns></returns>
		bool SetSYSTemFRST(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemFRST. The word is TRIGOUT or TRIGIN.
		/// </summary>
		ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// No short form
		/// Set the UI language of the device.
		///English(US) - English(US)
		///中文 - Chinese
		///相关命令
		///SYSTem:LANGuage?
		///Example: SYST:LANG 中文
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemLANGuage(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemLANGuage. It takes no language argument.
		/// </summary>
		ISendMessage GetSetSYSTemLANGuageMessage(MessageOptions options = null);
		/// <summary>
		/// This command sets the range.
		/// Parameter
		///HIGH Voltage and current will be programmed in HIGH Range
		///LOW Voltage and current will be programmed in LOW Range
		/// Example: NRF+
		/// </summary>
		/// <param name="ParameterDSC"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemRANGe(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemRANGe. The word is HIGH or LOW. Limits read through the MIN and
		/// MAX queries depend on this range.
		/// </summary>
		ISendMessage GetSetSYSTemRANGeMessage(string ParameterDSC, MessageOptions options = null);
		/// <summary>
		/// This command sets watchdog enable/disable.
		/// Parameter
		///0 Disable the communication watchdog
		///1 Enable the communication watchdog
		/// Syst:WATCHdog:TIMe – This command sets the communication time.
		/// Parameter
		/// 5 – 600 Time to trip (Watchdog time) in seconds
		/// Example: Syst:WATCHdog 1
		/// Syst:WATCHdog:TIMe 200
		/// This command sets the communications watchdog time minimum value. 
		/// When a watchdog is minimum value executed the communications watchdog is
		/// toggled. Time to trip (watchdog time) is a minimum value of 5 seconds.
		/// Parameter
		///5 - Time to trip (watchdog time) in seconds.
		/// Example: Syst:WATCHdog:MIN
		/// This command sets the communications watchdog time to its maximum value. 
		/// When a watchdog is maximum value executed the communications watchdog is
		/// toggled. Time to trip (watchdog time) is a maximum value of 600 seconds.
		/// Parameter
		///600 - Time to trip (watchdog time) in seconds.
		/// Example: Syst:WATCHdog:MAX
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemWATCHdog(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemWATCHdog.
		/// </summary>
		ISendMessage GetSetSYSTemWATCHdogMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// This command sets the load operation of limiting.
		/// Parameter–1|0
		/// Example: Syst: PSINk 1 (Enables the program spin of power on)
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSYSTemPSINk(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemPSINk. It should not be enabled together with PRELoad.
		/// </summary>
		ISendMessage GetSetSYSTemPSINkMessage(string ParameterBool, MessageOptions options = null);

		/// <summary>
		/// Sets the watchdog trip time in seconds as an NR1 string. The accepted range is 5 to 600,
		/// as given in the SetSYSTemWATCHdog summary.
		/// </summary>
		bool SetSYSTemWATCHdogTIMe(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemWATCHdogTIMe.
		/// </summary>
		ISendMessage GetSetSYSTemWATCHdogTIMeMessage(string ParameterNR1, MessageOptions options = null);
		/// <summary>
		/// Sets the watchdog time to its minimum of 5 s.
		/// </summary>
		bool SetSYSTemWATCHdogMIN(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemWATCHdogMIN.
		/// </summary>
		ISendMessage GetSetSYSTemWATCHdogMINMessage(MessageOptions options = null);
		/// <summary>
		/// Sets the watchdog time to its maximum of 600 s.
		/// </summary>
		bool SetSYSTemWATCHdogMAX(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSYSTemWATCHdogMAX.
		/// </summary>
		ISendMessage GetSetSYSTemWATCHdogMAXMessage(MessageOptions options = null);
		/// <summary>
		/// Reads back the remote state word set by SetSYSTemREMote.
		/// </summary>
		bool QuerySYSTemREMote(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemREMote.
		/// </summary>
		ISendMessage GetQuerySYSTemREMoteMessage(MessageOptions options);
		/// <summary>
		/// This command queries communication address for the currently selected RS232,
		/// RS485 or PARALLEL interface.
		/// 
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemADDRess(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemADDRess.
		/// </summary>
		ISendMessage GetQuerySYSTemADDRessMessage(MessageOptions options);
		/// <summary>
		/// Reads back whether bocdcast mode is enabled or disabled.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemBOOL(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemBOOL.
		/// </summary>
		ISendMessage GetQuerySYSTemBOOLMessage(MessageOptions options);
		/// <summary>
		/// This command queries the interface that is to be used to accept external commands and queries.
		/// Parameter - AUTO | RS232 | RS485 | LAN | PARallel. AUTO means the last detected interface.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemINTerface(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemINTerface.
		/// </summary>
		ISendMessage GetQuerySYSTemINTerfaceMessage(MessageOptions options);
		/// <summary>
		/// This command queries the date rate for the currently selected RS232 interface
		/// Parameter - 4800 | 9600 | 19200 | 38400 | 57600 | 115200
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemBAUDrate(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemBAUDrate.
		/// </summary>
		ISendMessage GetQuerySYSTemBAUDrateMessage(MessageOptions options);
		/// <summary>
		/// Reads the LAN host setting.
		/// </summary>
		bool QuerySYSTemLANHOST(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemLANHOST.
		/// </summary>
		ISendMessage GetQuerySYSTemLANHOSTMessage(MessageOptions options);
		/// <summary>
		/// This command queries the IP address for the instrument.
		/// The client has the ability to change the IP address. After change, the new address is stored 
		/// and when the client is restarted, the new IP address is the default
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemLANIP(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemLANIP.
		/// </summary>
		ISendMessage GetQuerySYSTemLANIPMessage(MessageOptions options);
		/// <summary>
		/// Reads the LAN MAC address.
		/// </summary>
		bool QuerySYSTemLANMAC(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemLANMAC.
		/// </summary>
		ISendMessage GetQuerySYSTemLANMACMessage(MessageOptions options);
		/// <summary>
		/// This command queries the UI language of the device.
		/// English(US) - English(US)
		/// 中文 - Chinese
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemLANGuage(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemLANGuage.
		/// </summary>
		ISendMessage GetQuerySYSTemLANGuageMessage(MessageOptions options);
		/// <summary>
		/// Reads the firmware identification.
		/// </summary>
		bool QuerySYSTemFIRMware(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemFIRMware.
		/// </summary>
		ISendMessage GetQuerySYSTemFIRMwareMessage(MessageOptions options);
		/// <summary>
		/// This command query whether the front panel is locked or unlock.
		/// Parameter
		///0 The front panel is unlocked 
		///1 The front panel is locked
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPANelLOCK(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPANelLOCK. The reply is 0 for unlocked and 1 for locked.
		/// </summary>
		ISendMessage GetQuerySYSTemPANelLOCKMessage(MessageOptions options);
		/// <summary>
		/// This command queries the power on time
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPONTIME(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPONTIME.
		/// </summary>
		ISendMessage GetQuerySYSTemPONTIMEMessage(MessageOptions options);
		/// <summary>
		/// This command queries the time on AC power
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPONTIMEAC(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPONTIMEAC.
		/// </summary>
		ISendMessage GetQuerySYSTemPONTIMEACMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether the power-on state of the loading.
		/// Parameter – 1|0
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPRELoad(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPRELoad.
		/// </summary>
		ISendMessage GetQuerySYSTemPRELoadMessage(MessageOptions options);
		/// <summary>
		/// This command queries the power supply on/off waiting time.
		/// Parameter – unit:mS
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPSOKDELay(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPSOKDELay. The reply is in milliseconds.
		/// </summary>
		ISendMessage GetQuerySYSTemPSOKDELayMessage(MessageOptions options);
		/// <summary>
		/// Reads the maximum power supply waiting time.
		/// </summary>
		bool QuerySYSTemPSOKDELayMAX(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPSOKDELayMAX.
		/// </summary>
		ISendMessage GetQuerySYSTemPSOKDELayMAXMessage(MessageOptions options);
		/// <summary>
		/// Reads the minimum power supply waiting time.
		/// </summary>
		bool QuerySYSTemPSOKDELayMIN(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPSOKDELayMIN.
		/// </summary>
		ISendMessage GetQuerySYSTemPSOKDELayMINMessage(MessageOptions options);
		/// <summary>
		/// Electronic Load AR Series 73
		/// This command sets whether the load is turned on when power is on.
		/// Parameter
		/// 0 Power-on sink load disabled
		/// 1 Power-on sink load enable
		/// Example: Syst:RIN (The default of Rin state is ON(1))
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemRIN(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemRIN.
		/// </summary>
		ISendMessage GetQuerySYSTemRINMessage(MessageOptions options);
		/// <summary>
		/// Reads the maximum RIN value.
		/// </summary>
		bool QuerySYSTemRINMAX(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemRINMAX.
		/// </summary>
		ISendMessage GetQuerySYSTemRINMAXMessage(MessageOptions options);
		/// <summary>
		/// Reads the minimum RIN value.
		/// </summary>
		bool QuerySYSTemRINMIN(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemRINMIN.
		/// </summary>
		ISendMessage GetQuerySYSTemRINMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the power on state of the loading.
		/// Parameter – 1|0
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemRINSTATe(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemRINSTATe.
		/// </summary>
		ISendMessage GetQuerySYSTemRINSTATeMessage(MessageOptions options);
		/// <summary>
		/// This command queries the voltage sensing terminal (Internal/External)
		/// INT -- Sensing mode ; AUTO-- External sense ; & EXT -- External sense.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemSENSe(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemSENSe.
		/// </summary>
		ISendMessage GetQuerySYSTemSENSeMessage(MessageOptions options);
		/// <summary>
		/// This command queries the slew rate waits the current relative earth.
		/// Parameter - FAST/MED/SLOW
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemSLEW(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemSLEW.
		/// </summary>
		ISendMessage GetQuerySYSTemSLEWMessage(MessageOptions options);
		/// <summary>
		/// Reads the device temperature.
		/// </summary>
		bool QuerySYSTemTEMPerature(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemTEMPerature.
		/// </summary>
		ISendMessage GetQuerySYSTemTEMPeratureMessage(MessageOptions options);

		/// <summary>
		/// Version query. The name is spelled SYSTEm and it must be used as written.
		/// </summary>
		bool QuerySYSTEmVERSion(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTEmVERSion.
		/// </summary>
		ISendMessage GetQuerySYSTEmVERSionMessage(MessageOptions options);
		/// <summary>
		/// This command queries the adjustable delay that the specified device will wait after receiving the trigger,
		/// before executing the trigger.
		/// Parameter - unite:mS
		/// Triggers the delay time is 0.0005 seconds
		/// Example: TRIG:DEL 0.0005
		/// Return Value
		/// Returns the current programmed value of the trigger delay.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryTRIGgerDELay(MessageOptions options);
		/// <summary>
		/// Message form of QueryTRIGgerDELay.
		/// </summary>
		ISendMessage GetQueryTRIGgerDELayMessage(MessageOptions options);
		/// <summary>
		/// Reads the maximum trigger delay.
		/// </summary>
		bool QueryTRIGgerDELayMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryTRIGgerDELayMAX.
		/// </summary>
		ISendMessage GetQueryTRIGgerDELayMAXMessage(MessageOptions options);
		/// <summary>
		/// Reads the minimum trigger delay.
		/// </summary>
		bool QueryTRIGgerDELayMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryTRIGgerDELayMIN.
		/// </summary>
		ISendMessage GetQueryTRIGgerDELayMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries which interface the specified device will pay attention to for triggers.
		/// To trigger the specified device, the programmed trigger source should first be defined.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryTRIGgerSOURce(MessageOptions options);
		/// <summary>
		/// Message form of QueryTRIGgerSOURce.
		/// </summary>
		ISendMessage GetQueryTRIGgerSOURceMessage(MessageOptions options);
		/// <summary>
		/// This command queries with the date~年.月.日
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemDATE(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemDATE.
		/// </summary>
		ISendMessage GetQuerySYSTemDATEMessage(MessageOptions options);
		/// <summary>
		/// Query Syst:PARallel?
		/// Read the parallel bus setting
		/// Example: Syst:PARallel? (Read the parallel bus setting)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPARallel(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPARallel.
		/// </summary>
		ISendMessage GetQuerySYSTemPARallelMessage(MessageOptions options);
		/// <summary>
		/// This command queries the load operation result.
		/// Parameter–1|0
		/// Example: Syst: RANGe? (read the load operation result)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemRANGe(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemRANGe.
		/// </summary>
		ISendMessage GetQuerySYSTemRANGeMessage(MessageOptions options);
		/// <summary>
		/// This command queries the power on and off programs Sink.
		/// Parameter–1|0
		/// Syst: PSINk 1 (read the power on and off programs Sink)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemPSINk(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemPSINk.
		/// </summary>
		ISendMessage GetQuerySYSTemPSINkMessage(MessageOptions options);
		/// <summary>
		/// This command queries whether connection watchdog switch.
		/// Parameter – 0 | 1 Returns the Watchdog time negative setting
		/// Syst:WATCHdog:TIMe? - This command queries the communication time.
		/// Return Value
		/// Returns the watchdog communication time.
		/// This command queries the communications watchdog time minimum value.
		/// Syst:WATCHdog:TIMe? MIN - This command queries the communication watchdog time minimum value.
		/// Return Value
		/// Returns the watchdog trip time minimum value
		/// This command queries the communications watchdog time maximum value.
		/// Syst:WATCHdog:TIMe? MAX - This command queries the communication watchdog time maximum value.
		/// Return Value
		/// Returns the watchdog trip time maximum value
		/// Example: Syst:WATCHdog? - Returns whether the communications watchdog is enabled or disabled 
		/// 1 = Enabled, 0 = Disabled.
		/// Syst:WATCHdog:TIMe? - Returns the watchdog communications time
		/// Syst:WATCHdog:TIMe? MIN - Returns the watchdog trip time minimum value
		/// Syst:WATCHdog:TIMe? MAX - Returns the watchdog trip time maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySYSTemWATCHdog(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemWATCHdog. The reply is 1 for enabled and 0 for disabled.
		/// </summary>
		ISendMessage GetQuerySYSTemWATCHdogMessage(MessageOptions options);

		/// <summary>
		/// Reads the watchdog trip time, which falls in 5 to 600 s.
		/// </summary>
		bool QuerySYSTemWATCHdogTIMe(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemWATCHdogTIMe.
		/// </summary>
		ISendMessage GetQuerySYSTemWATCHdogTIMeMessage(MessageOptions options);
		/// <summary>
		/// Reads the minimum watchdog time, which is 5 s.
		/// </summary>
		bool QuerySYSTemWATCHdogTIMeMIN(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemWATCHdogTIMeMIN.
		/// </summary>
		ISendMessage GetQuerySYSTemWATCHdogTIMeMINMessage(MessageOptions options);
		/// <summary>
		/// Reads the maximum watchdog time, which is 600 s.
		/// </summary>
		bool QuerySYSTemWATCHdogTIMeMAX(MessageOptions options);
		/// <summary>
		/// Message form of QuerySYSTemWATCHdogTIMeMAX.
		/// </summary>
		ISendMessage GetQuerySYSTemWATCHdogTIMeMAXMessage(MessageOptions options);
		/// <summary>
		/// The command resets load protective measures. Be careful.
		/// Example: *FBDRst
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetFBDRST(MessageOptions options = null);
		/// <summary>
		/// Message form of SetFBDRST. Per the summary above, it resets protective measures.
		/// </summary>
		ISendMessage GetSetFBDRSTMessage(MessageOptions options = null);
		/// <summary>
		/// This command enables the following command to apply to all the load modules device.
		/// Example: REPEAT:CURR 0.02, 0.01, 1
		/// This command means that adjust load the operating current to 0.02A through the command “CURR 0.02”
		/// won't work. The setting takes effect only when all the loads are ordered in turn. It is same as to the
		/// command of load voltage “VOLT 80, 60, 40, 20”.
		/// When the command sequence is too long to execute successfully, divide commands into several
		/// combinations codes before executing.
		/// Example:
		/// CURR:PROT:STAT 1
		/// VOLT:PROT:STAT 1
		/// OUTP:PON UNSAFE
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetRepeat(MessageOptions options = null);
		/// <summary>
		/// Message form of SetRepeat. It takes no command list, so the commands that follow it
		/// carry the per-load values.
		/// </summary>
		ISendMessage GetSetRepeatMessage(MessageOptions options = null);
		/// <summary>
		/// This command switchs whether to operate overheat protection.
		/// Example: SOP 1
		/// </summary>
		/// <param name="ParameterBool"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSOP(string ParameterBool, MessageOptions options = null);
		/// <summary>
		/// Message form of SetSOP.
		/// </summary>
		ISendMessage GetSetSOPMessage(string ParameterBool, MessageOptions options = null);
		/// <summary>
		///  This command clears the current over temperature tripped condition.
		/// Example: *OVM
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetOVM(MessageOptions options = null);
		/// <summary>
		/// Message form of SetOVM.
		/// </summary>
		ISendMessage GetSetOVMMessage(MessageOptions options = null);
		/// <summary>
		/// This command queries the running time of load. 
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QuerySTT(MessageOptions options);
		/// <summary>
		/// Message form of QuerySTT.
		/// </summary>
		ISendMessage GetQuerySTTMessage(MessageOptions options);
		/// <summary>
		/// DVC query. Options must be passed explicitly.
		/// </summary>
		bool QueryDVC(MessageOptions options);
		/// <summary>
		/// Message form of QueryDVC.
		/// </summary>
		ISendMessage GetQueryDVCMessage(MessageOptions options);
		/// <summary>
		/// SN query.
		/// </summary>
		bool QuerySN(MessageOptions options);
		/// <summary>
		/// Message form of QuerySN.
		/// </summary>
		ISendMessage GetQuerySNMessage(MessageOptions options);
		/// <summary>
		/// MDAV query.
		/// </summary>
		bool QueryMDAV(MessageOptions options);
		/// <summary>
		/// Message form of QueryMDAV.
		/// </summary>
		ISendMessage GetQueryMDAVMessage(MessageOptions options);
		/// <summary>
		/// REV query.
		/// </summary>
		bool QueryREV(MessageOptions options);
		/// <summary>
		/// Message form of QueryREV.
		/// </summary>
		ISendMessage GetQueryREVMessage(MessageOptions options);
		/// <summary>
		/// Reads back the setting made by SetSOP.
		/// </summary>
		bool QuerySOP(MessageOptions options);
		/// <summary>
		/// Message form of QuerySOP.
		/// </summary>
		ISendMessage GetQuerySOPMessage(MessageOptions options);
		/// <summary>
		/// This command is used as a pass through command to send G-command to the load.
		/// </summary>
		/// <param name="GENCommand"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetDIAGnosticCOMMunicatePASSthrough(string GENCommand, MessageOptions options = null);
		/// <summary>
		/// Message form of the pass-through command. The command string goes into the built message
		/// as given.
		/// </summary>
		ISendMessage GetSetDIAGnosticCOMMunicatePASSthroughMessage(string GENCommand, MessageOptions options = null);
		/// <summary>
		/// This command clears the device protection, display on and enable status.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetSTATusPRESet(MessageOptions options = null);
		/// <summary>
		/// Message form of SetSTATusPRESet.
		/// </summary>
		ISendMessage GetSetSTATusPRESetMessage(MessageOptions options = null);
		/// <summary>
		/// This command reads back whether the device is in OVP protection mode or not.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTagePROTectionTRIPped(MessageOptions options);
		/// <summary>
		/// Message form of the OVP tripped query.
		/// </summary>
		ISendMessage GetQueryVOLTagePROTectionTRIPpedMessage(MessageOptions options);
		/// <summary>
		/// This command reads back whether the device is in OCP protection mode or not.
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentPROTectionTRIPped(MessageOptions options);
		/// <summary>
		/// Message form of the OCP tripped query.
		/// </summary>
		ISendMessage GetQueryCURRentPROTectionTRIPpedMessage(MessageOptions options);
		/// <summary>
		/// read back the protection function of the device whether is on or not.
		/// Example: OUTPut:PROTection:FOLDback? (query the protection function whether is on or not, 0 off 1 on)
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryOUTPutPROTectionFOLDback(MessageOptions options);
		/// <summary>
		/// Message form of QueryOUTPutPROTectionFOLDback. The reply is 0 for off and 1 for on.
		/// </summary>
		ISendMessage GetQueryOUTPutPROTectionFOLDbackMessage(MessageOptions options);
		/// <summary>
		/// This command programs the voltage level of the trigger.
		/// The maximum allowable value is model and range dependent.
		/// Parameter
		///<NRf+> Setting for all devices, unit is V.
		/// Example: VOLTage:TRIGgered 85
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetVOLTageTRIGgered(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetVOLTageTRIGgered. The level is in volts.
		/// </summary>
		ISendMessage GetSetVOLTageTRIGgeredMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		///Electronic Load AR Series 75
		///This command programs the current level of the trigger.
		///Parameter
		///<NRf+> Setting for the DC Load, unit is A.
		///Example: CURRent:TRIGgered 4.653
		/// </summary>
		/// <param name="ParameterNRfPlus"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool SetCURRentTRIGgered(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// Message form of SetCURRentTRIGgered. The level is in amps.
		/// </summary>
		ISendMessage GetSetCURRentTRIGgeredMessage(string ParameterNRfPlus, MessageOptions options = null);
		/// <summary>
		/// This command queries the programmed value of constant voltage mode of trigger.
		/// Example: VOLt:TRIGgered?
		/// Return value
		/// Returns the programmed voltage value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageTRIGgered(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageTRIGgered.
		/// </summary>
		ISendMessage GetQueryVOLTageTRIGgeredMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed maximum range of trigger.
		/// Example: VOLT:TRIG:MAX?
		/// Return value
		/// Returns the programmed voltage maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageTRIGgeredMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageTRIGgeredMAX.
		/// </summary>
		ISendMessage GetQueryVOLTageTRIGgeredMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed minimum range of trigger.
		/// Example: VOLT:TRIG:MIN?
		/// Return value
		/// Returns the programmed voltage minimum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryVOLTageTRIGgeredMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryVOLTageTRIGgeredMIN.
		/// </summary>
		ISendMessage GetQueryVOLTageTRIGgeredMINMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed value of constant current mode of trigger.
		/// Example: CURRent:TRIggered?
		/// Return value
		/// Returns the programmed current value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentTRIGgered(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentTRIGgered.
		/// </summary>
		ISendMessage GetQueryCURRentTRIGgeredMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed maximum range of trigger.
		/// Example: CURRent:TRIG:MAX?
		/// Return value
		/// Returns the programmed current maximum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentTRIGgeredMAX(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentTRIGgeredMAX.
		/// </summary>
		ISendMessage GetQueryCURRentTRIGgeredMAXMessage(MessageOptions options);
		/// <summary>
		/// This command queries the programmed minimum range of trigger.
		/// Example: CURRent:TRIG:MIN?
		/// Return value
		/// Returns the programmed current mINimum value
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		bool QueryCURRentTRIGgeredMIN(MessageOptions options);
		/// <summary>
		/// Message form of QueryCURRentTRIGgeredMIN.
		/// </summary>
		ISendMessage GetQueryCURRentTRIGgeredMINMessage(MessageOptions options);
	}
}
