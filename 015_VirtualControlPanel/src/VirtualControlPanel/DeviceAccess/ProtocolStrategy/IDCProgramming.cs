using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.DeviceAccess.ProtocolStrategy
{
    /// <summary>
    /// An instrument that implement this interface have the power device related logic in front panel. 
    /// </summary>
	public interface IDCProgramming
	{
        /// <summary>
        /// Sets the custom message.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetCustomMessage(string content, MessageOptions options);
		/// <summary>
		/// get the set custom message.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetCustomMessage(string content, MessageOptions options);

        /// <summary>
        /// Queries the custom message.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool QueryCustomMessage(string content, MessageOptions options);
		/// <summary>
		/// get the query custom message.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetQueryCustomMessage(string content, MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal RCL.
        /// </summary>
        /// <param name="ParameterNR1">Set to an integer representing the Recall setup number.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalRCL(string ParameterNR1, MessageOptions options);
		/// <summary>
		/// get the set GLO Bal RCL.
		/// </summary>
		/// <param name="ParameterNR1">The parameter NR1.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalRCLMessage(string ParameterNR1, MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal RST.
        /// </summary>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalRST(MessageOptions options);
		/// <summary>
		/// get the set GLO Bal RST.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalRSTMessage(MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal sav.
        /// </summary>
        /// <param name="ParameterNR1">The <paramref name="ParameterNR1"/> specifies the SAV setup number, and has a range of 1 to 5.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalSAV(string ParameterNR1, MessageOptions options);
		/// <summary>
		/// get the set GLO Bal sav.
		/// </summary>
		/// <param name="ParameterNR1">The parameter NR1.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalSAVMessage(string ParameterNR1, MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal CURRent.
        /// </summary>
        /// <param name="ParameterNRFPlus">Set to a value in Amps or the optional MIN|MAX|UP|DOWN parameters.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalCURRent(string ParameterNRFPlus, MessageOptions options);
		/// <summary>
		/// get the set GLO Bal CURRent.
		/// </summary>
		/// <param name="ParameterNRFPlus">The parameter NRF plus.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalCURRentMessage(string ParameterNRFPlus, MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal outp ut.
        /// </summary>
        /// <param name="ParameterBool">Turns the output from the power supply on and off.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalOUTPut(string ParameterBool, MessageOptions options);
		/// <summary>
		/// get the set GLO Bal outp ut.
		/// </summary>
		/// <param name="ParameterBool">The parameter bool.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalOUTPutMessage(string ParameterBool, MessageOptions options);

        /// <summary>
        /// Sets the GLO Bal voltage.
        /// </summary>
        /// <param name="ParameterNRFPlus">Set to a value from 0 to the preset voltage rating of the power unit.</param>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetGLOBalVOLTage(string ParameterNRFPlus, MessageOptions options);
		/// <summary>
		/// get the set GLO Bal voltage.
		/// </summary>
		/// <param name="ParameterNRFPlus">The parameter NRF plus.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetGLOBalVOLTageMessage(string ParameterNRFPlus, MessageOptions options);

        /// <summary>
        /// Sets the SYSTem FRST.
        /// </summary>
        /// <param name="ParameterDSC">
        /// disable, unknown and latch set the FRST mode registers to those values.
        /// </param> 
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetSYSTemFRST(string ParameterDSC, MessageOptions options);
		/// <summary>
		/// get the set SYSTem FRST.
		/// </summary>
		/// <param name="ParameterDSC">The parameter DSC.</param>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetSYSTemFRSTMessage(string ParameterDSC, MessageOptions options);

        /// <summary>
        /// Sets the SYSTem ERRor ENABle.
        /// </summary>
        /// <param name="options">The content parser sending message option.</param>
        /// <returns></returns>
		bool SetSYSTemERRorENABle(MessageOptions options);
		/// <summary>
		/// get the set SYSTem ERRor ENABle.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <returns></returns>
		ISendMessage GetSetSYSTemERRorENABleMessage(MessageOptions options);

	}
}
