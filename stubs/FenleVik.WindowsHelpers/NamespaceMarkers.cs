// Stand-in for the maker's library: the WPF parts import these namespaces but use no member of
// them; each internal type only makes its namespace exist.
namespace FenleVik.WindowsHelpers.Attributes { internal static class NamespaceMarker { } }
namespace FenleVik.WindowsHelpers.MessageBox { internal static class NamespaceMarker { } }
namespace FenleVik.WindowsHelpers.UiFactory { internal static class NamespaceMarker { } }
namespace FenleVik.Windows.Accessories.SaveFileDialogView { internal static class NamespaceMarker { } }
namespace FenleVik.CrossPlatform { internal static class NamespaceMarker { } }
