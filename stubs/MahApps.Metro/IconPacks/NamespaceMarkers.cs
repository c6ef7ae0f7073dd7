// Stand-in for MahApps.Metro.IconPacks: 004's TabsProvider imports these per-pack namespaces but
// uses no member of them; each internal type only makes its namespace exist.
namespace MahApps.Metro.IconPacks.BoxIcons { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.FeatherIcons { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.FontAwesome { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.ForkAwesome { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.Material { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.MaterialDesign { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.Octicons { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.Unicons { internal static class NamespaceMarker { } }
namespace MahApps.Metro.IconPacks.VaadinIcons { internal static class NamespaceMarker { } }
