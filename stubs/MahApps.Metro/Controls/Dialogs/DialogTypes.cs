// Stand-in for the MahApps.Metro dialog settings and result types, as the parts use them.
namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Affirmative,
        Negative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";

        public string NegativeButtonText { get; set; } = "Cancel";

        /// <summary>Kept for the callers; the stand-in's dialogs open and close without animation.</summary>
        public bool AnimateShow { get; set; } = true;

        /// <summary>Kept for the callers; the stand-in's dialogs open and close without animation.</summary>
        public bool AnimateHide { get; set; } = true;

        /// <summary>The result when the dialog is closed without a button (Escape or the close box).</summary>
        public MessageDialogResult DialogResultOnCancel { get; set; } = MessageDialogResult.Negative;

        /// <summary>The button that has the focus and answers Enter.</summary>
        public MessageDialogResult DefaultButtonFocus { get; set; } = MessageDialogResult.Affirmative;
    }
}
