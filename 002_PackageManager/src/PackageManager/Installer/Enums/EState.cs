/*
 * Bundle-level installed state, reported through IDetector.State.
 */
namespace PackageManager.Installer.Enums
{
    public enum EState
    {
        Installed,
        LowerInstalled,
        HigherInstalled,
        NotPresented,
        None,
    }
}
