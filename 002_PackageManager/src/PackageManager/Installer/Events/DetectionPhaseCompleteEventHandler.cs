/*
 * Handler signature for the end of detection, given DetectionPhaseComletedEventArgs.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Events
{
    public delegate void DetectionPhaseCompleteEventHandler(DetectionPhaseComletedEventArgs e);
}
