/*
 * Exposes four public static strings, each set once from its own StringTable cached-text call when
 * the class is first used; they remain writable afterward.
 */
using App.Strings;


namespace App.Setup
{
    internal static class ConfigValues
    {



        #region Custom Actions

        #region SubItem_PostInitialize

        public static string FirstValue =
            StringTable.CachedText0();

        public static string SecondValue =
            StringTable.CachedText1();

        public static string ThirdValue =
            StringTable.CachedText2();

        public static string FourthValue =
            StringTable.CachedText3();

        #endregion
        #endregion
    }
}
