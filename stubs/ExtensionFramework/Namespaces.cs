// Stand-in for parts of the extension framework that the extensions only import: these
// namespaces must exist for their using directives; no type of them is called.
namespace REX.Common.Attributes { internal static class NamespaceMarker { } }
namespace REX.Geometry { internal static class NamespaceMarker { } }
namespace REX.Foundation { internal static class NamespaceMarker { } }
namespace REX.Steel.Interface { internal static class NamespaceMarker { } }
