using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace PackageManager.GUI.Properties
{
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)(object)Synchronized((SettingsBase)new Settings());
        public static Settings Default => defaultInstance;
    }
}
