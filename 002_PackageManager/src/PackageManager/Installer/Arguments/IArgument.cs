/*
 * Startup flags for the bundle. Option is nullable, so callers must handle null as well as None.
 */
using PackageManager.Installer.Enums;

namespace PackageManager.Installer.Arguments
{

    public interface IArgument
    {
        bool IsSplashScreenMode { get; }
        bool IsReset { get; }
        EInstallationOption? Option { get; }
        bool SilentMode { get; }
        EActionMode ActionMode { get; }
    }
}
