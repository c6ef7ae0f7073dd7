/*
 * Contract for turning device messages into terminal entries and recognizing special commands. It
 * also holds the display switches for commands, responses and CRLF.
 */
using System.Collections.Generic;
using VirtualControlPanel.CrossPlatform.Models.Terminal;
using VirtualControlPanel.DeviceAccess.PublicMessages;

namespace VirtualControlPanel.CrossPlatform.Services.Terminal;

public interface ITerminalHandler
{
	bool IsSpecialCommand(string command);
	IEnumerable<TerminalEntryModel> ConvertMessageToTerminalEntry(IMessage message);
	void AddSpecialCommand(IEnumerable<IMessage> specialCommands);

	char[] SeparatorUserToChar { get; }
	bool ShowResponsesCheked { get; set; }
	bool ShowCommandsCheked { get; set; }
	bool CanShowCRLF { get; set; }
}
