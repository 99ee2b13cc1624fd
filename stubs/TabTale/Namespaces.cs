// Stand-in for publisher SDK namespaces that src/ only imports (each needs one type to exist).
namespace TabTale.AnalyticsSDK { internal static class NamespaceMarker { } }
namespace TabTale.AdRules2 { internal static class NamespaceMarker { } }
namespace TabTale.RealAds2 { internal static class NamespaceMarker { } }
namespace TabTale.Monetization { internal static class NamespaceMarker { } }
namespace TabTale.MultipleOptions { internal static class NamespaceMarker { } }
namespace TabTale.Services { internal static class NamespaceMarker { } }
namespace TabTale.Plugins.Ptg { internal static class NamespaceMarker { } }
namespace com.tabtale.realads { internal static class NamespaceMarker { } }
