/*
 * Declares user dialogs: error notices in blocking and awaitable forms, a titled message, and
 * yes/no or custom-labelled prompts whose Task<bool> carries the user's answer.
 */
using System.Threading.Tasks;

namespace VirtualControlPanel.CrossPlatform.AbstractInterfaces {
	public interface IDialoger {

		void NotifyErrorMessage ( string ContentMessage );

		Task NotifyErrorMessageAsync ( string ContentMessage );

		void NotifyMessage ( string Title, string ContentMessage );

		Task<bool> NotifyDialogMessageYesNo ( string DialogTitle, string ContentMessage );

		Task<bool> NotifyDialogMessageCustom ( string DialogTitle, string ContentMessage, string AffirmativeString, string NegativeString );
	}
}
