// Placeholder for the splash screen's hidden-string table (Localization.StringTable), whose texts
// are not in the repo: every accessor returns its own name.
namespace Localization
{
    internal static class StringTable
    {
        public static string GetString1() => nameof(GetString1);

        public static string GetString3() => nameof(GetString3);

        public static string GetString4() => nameof(GetString4);

        public static string GetString5() => nameof(GetString5);

        public static string GetString6() => nameof(GetString6);

        public static string GetString7() => nameof(GetString7);
    }
}
