namespace PackageManager.Installer.Helpers
{
    using System;

    /// <summary>
    /// Helper class for resolving the operating system architecture.
    /// </summary>
    public static class OSArchitectureResolver
    {
        /// <summary>
        /// Identifies if the OS is x64.
        /// </summary>
        public static readonly bool Isx64OS;

        /// <summary>
        /// Identifies if the OS is x86.
        /// </summary>
        public static readonly bool Isx86OS;

        /// <summary>
        /// x64 OS value.
        /// </summary>
        public const string x64OSSuffix = "64";

        /// <summary>
        /// x86 OS value.
        /// </summary>
        public const string x86OSSuffix = "86";

        /// <summary>
        /// Initializes static members of the <see cref="OSArchitectureResolver"/> class.
        /// Initializes generated OSArchitecture flags.
        /// </summary>
        static OSArchitectureResolver()
        {
            // This reports the operating system's bitness, not the bitness of the current process.
            Isx64OS = Environment.Is64BitOperatingSystem;
            // Both flags are set once at type initialization and are always opposite, so exactly
            // one of them is true.
            Isx86OS = !Environment.Is64BitOperatingSystem;
        }
    }
}
